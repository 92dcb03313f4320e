using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Outputs anything written to a <see cref="System.IO.StreamWriter"/> via the .Log functions provided by Unity.
/// </summary>
public class UnityLogWriter : StreamWriter
{
    private readonly Action<string> logger;
    private string buffer = "";

    public UnityLogWriter(Action<string> logger, Stream s) : base(s)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public override void Write(string value)
    {
        // Text still goes to the underlying stream as well.
        base.Write(value);

        buffer += value;

        // Only complete lines reach the logger. For example, "a\nb" logs "a" and keeps "b" until
        // the next newline.
        var lines = buffer.Split('\n');

        // Last item is the current line buffer
        for (int i = 0; i < lines.Length; i++)
        {
            if (i == lines.Length - 1) buffer = lines[i];
            else logger(lines[i]);
        }
    }
}
