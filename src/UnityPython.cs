using System.IO;
using System.Collections.Generic;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using UnityEngine;

using System.Reflection;
using System;
using System.Linq;
using System.Text;

/// <summary>
/// Enables integration with Iron Python within Unity.
/// </summary>
public static class UnityPython
{

    /// <summary>
    /// Gets a PythonEngine configured to use Unity loggers.
    /// </summary>
    public static ScriptEngine CreateEngine(IDictionary<string, object> options = null)
    {
        var engine = Python.CreateEngine(options);
        var stdStream = new MemoryStream();
        var stdLogger = new UnityLogWriter(Debug.Log, stdStream);
        // Python stdout goes through LogStream into a writer that sends each complete line to
        // Debug.Log.
        engine.Runtime.IO.SetOutput(new LogStream(stdLogger), stdLogger);

        var errStream = new MemoryStream();
        var errLogger = new UnityLogWriter(Debug.LogError, errStream);
        // Python stderr lines go to Debug.LogError instead.
        engine.Runtime.IO.SetErrorOutput(new LogStream(errLogger), errLogger);

        // Add all assemblies relating to Unity Engine so that methods can be accessed
        foreach (Assembly loadedAssembly in GetAssembliesInNamespace("UnityEngine"))
        {
            engine.Runtime.LoadAssembly(loadedAssembly);
        }

        return engine;
    }

    /// <summary>
    /// Returns each distinct assembly that defines at least one type whose namespace starts with
    /// the prefix. This calls GetTypes on every loaded assembly.
    /// </summary>
    private static IEnumerable<Assembly> GetAssembliesInNamespace(string prefix)
    {
        return AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(t => t.GetTypes())
            .Where(t => t.Namespace != null && t.Namespace.StartsWith(prefix))
            .Select(t => t.Assembly)
            .Distinct();
    }

    /// <summary>
    /// IronPython writes sys.stdout and sys.stderr as bytes to the stream: hands them on to the writer.
    /// </summary>
    private class LogStream : MemoryStream
    {
        private readonly TextWriter writer;

        public LogStream(TextWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// The bytes are decoded as UTF-8 and handed straight to the writer. This stream's own
        /// buffer is never filled.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            writer.Write(Encoding.UTF8.GetString(buffer, offset, count));
        }
    }
}
