/*
 * Sends messages at each level to a single BepInEx log source named "MagicRevamp", passing every
 * call straight through to it.
 */
using BepInEx.Logging;

namespace MagicRevamp.Functions;

public static class Logging
{
    private static readonly ManualLogSource MRLogger = Logger.CreateLogSource("MagicRevamp");

    public static void LogDebug(string debug)
    {
        MRLogger.LogDebug(debug);
    }

    public static void LogInfo(string info)
    {
        MRLogger.LogInfo(info);
    }

    public static void LogWarning(string warning)
    {
        MRLogger.LogWarning(warning);
    }

    public static void LogError(string error)
    {
        MRLogger.LogError(error);
    }
}
