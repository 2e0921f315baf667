using UnityEngine;

/// <summary>
/// The game's log: Info goes to Debug.Log, Error to Debug.LogError.
/// </summary>
public static class Log
{
    public static void Info(string _msg)
    {
        Debug.Log(_msg);
    }

    public static void Error(string _msg)
    {
        Debug.LogError(_msg);
    }
}
