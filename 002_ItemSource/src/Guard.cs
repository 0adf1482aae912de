using System.Diagnostics;

/// <summary>
/// Debug-time checks of states that must not occur.
/// </summary>
internal static class Guard
{
    [Conditional("DEBUG")]
    public static void Assert(bool condition)
    {
        Debug.Assert(condition);
    }

    /// <summary>
    /// Reports a state that must not be reached; message says which.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Assert(string message)
    {
        Debug.Fail(message);
    }
}
