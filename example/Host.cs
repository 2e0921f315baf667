// The example host: plays Unity's part for one scene. It builds the scene named on the command line, then
// runs one frame for each line of standard input (the tokens that Engine.Frame takes) and prints the
// frame's log lines and the scene's state.
using System;
using UnityEngine;

public static class Host
{
    public static int Main(string[] _args)
    {
        Func<string> state = _args.Length > 0 ? Scenes.Build(_args) : null;
        if (state == null)
        {
            Console.Error.WriteLine("unknown scene: " + string.Join(" ", _args));
            return 1;
        }

        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Engine.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Console.WriteLine(state());
        }
        return 0;
    }
}
