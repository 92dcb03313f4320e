using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the stand-in afresh and keeps what the game logs.
public abstract class GameTest
{
    protected readonly List<string> logs = new List<string>(), errors = new List<string>();

    protected GameTest()
    {
        // Unlike Unity's main thread, a test's thread is one of the pool's, and the frames block it:
        // give the pool room, so that Task.Delay's timers fire on time.
        ThreadPool.SetMinThreads(8, 8);
        Engine.Reset();
        // Subscribed after Reset, which clears all listeners, so the lists hold this test's
        // messages only.
        Application.logMessageReceived += (text, stackTrace, type) => (type == LogType.Error ? errors : logs).Add(text);
    }

    // The release server, on this machine: answers every request with status and body.
    protected static HttpListener Serve(byte[] body, out string url, int status = 200)
    {
        // Port 0 lets the system pick a free port. The probe is stopped so that the server can
        // take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(async () =>
        {
            while (server.IsListening)
            {
                HttpListenerContext context = await server.GetContextAsync();
                context.Response.StatusCode = status;
                // Every path gets the same status and body.
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        });
        return server;
    }
}
