using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Frames
{
    /// <summary>
    /// Runs one frame for each line of tokens, as the example host does, and returns the scene's state
    /// after the last.
    /// </summary>
    public static string Run(Func<string> _state, params string[] _lines)
    {
        foreach (string line in _lines)
        {
            Engine.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        return _state();
    }
}
