/*
 * Sends error and server-log messages to the plug-in's shared AcLogger, at error and info levels.
 */
namespace Patches;

internal static class Log
{
    internal static void LogError(string message) => ZalleVan.ZalleVan.AcLogger.LogError(message);
}

internal static class ServerLog
{
    internal static void Log(string message) => ZalleVan.ZalleVan.AcLogger.LogInfo(message);
}
