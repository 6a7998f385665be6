/*
 * Registers, on the server only, two routed RPC handlers when ZoneSystem starts, and sends the
 * reports they receive out to webhooks. Each handler reads two strings from the incoming package,
 * looks up the sending peer, and builds one request body per configured webhook link from the
 * string constants, escaping user text with FilterSpecialChars first. The report handler then
 * tells the sender why and disconnects them; the chat handler only posts. With no links
 * configured, both handlers log the same fields as warnings instead. RequestFilter applies only
 * the first two replacements of FilterSpecialChars.
 */
using HarmonyLib;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using ZalleVan;

namespace Patches;

/// <summary>
/// This class contains all webhook related patches and methods.
/// </summary>
[HarmonyPatch]
// ReSharper disable once UnusedType.Global
// ReSharper disable once UnusedMember.Global
// ReSharper disable once ClassNeverInstantiated.Global
public abstract class RalriNix
{
    #region Webhook patch that uses a list of webhooks at game start
    
    /// <summary>
    /// This method patches ZoneSystem.Start on server and registers webhook RPCs.
    /// </summary>
    [HarmonyPatch(typeof(ZoneSystem), nameof(ZoneSystem.Start))]
    private static void Prefix()
    {
#pragma warning disable CS0162 // Unreachable code detected
        // Clients return here, so the handlers below exist only on the server; the registration
        // has to run before any client sends these RPCs.
        if (!ZNet.m_isServer) return;
        ZRoutedRpc.instance.Register<ZPackage>(ZalleVan.ZalleVan.Strings.SendMessageRpc, AlnoRex_SendMessage);
        ZRoutedRpc.instance.Register<ZPackage>(ZalleVan.ZalleVan.Strings.SendChatMessageRpc, AlnoRex_SendChatMessage);
#pragma warning restore CS0162 // Unreachable code detected
    }
    
    /// <summary>
    /// This method is used to send banning webhooks to all registered links and disconnect the reported player.
    /// </summary>
    /// <param name="sender">Who sent the message.</param>
    /// <param name="pkg">The content itself.</param>
    private static void AlnoRex_SendMessage(long sender, ZPackage pkg)
    {
#pragma warning disable CS0162 // Unreachable code detected
        // The read order must match the order the sender wrote the package in: extra info first,
        // then reason. Swapping them would put each value in the other's field.
        var extraInfo = pkg.ReadString();
        var reason = pkg.ReadString();
        var peer = ZNet.instance.GetPeer(sender);
        if (ZalleVan.ZalleVan.WebhookLink != null)
        {
            // This branch is reached only with at least one link; a null or empty list falls
            // through to the warning log at the end.
            if (ZalleVan.ZalleVan.WebhookLink.Any() && ZalleVan.ZalleVan.WebhookLink.Count > 0)
            {
                #region This is the webhook Embed
                // Select is lazy, so each WebRequest is created, from the trimmed link, only as
                // MoveNext reaches it. A link WebRequest.Create rejects throws out of the loop,
                // and neither the remaining links nor the disconnect step below are reached.
                var enumerator = ZalleVan.ZalleVan.WebhookLink.Select(link => WebRequest.Create(link.Trim())).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;
                        current.Method = ZalleVan.ZalleVan.Strings.RequestMethod;
                        current.ContentType = ZalleVan.ZalleVan.Strings.RequestContentType;
                        // The loop does not wait on the task, so all requests go out in parallel
                        // and the method continues before any of them finish. Each continuation
                        // captures its own loop-local request.
                        _ = current.GetRequestStreamAsync().ContinueWith(t =>
                        {
                            using (var sw = new StreamWriter(t.Result))
                            {
                                // Player name, reason, server name and extra info pass through
                                // FilterSpecialChars before being joined with the constant labels.
                                // The host name is inserted as returned by the socket.
                                var message = ZalleVan.ZalleVan.Strings.EmbedStart +
                                              FilterSpecialChars(peer.m_playerName) + ZalleVan.ZalleVan.Strings.EmbedReasonLabel + FilterSpecialChars(reason) + ZalleVan.ZalleVan.Strings.InfoSeparator + peer.m_rpc.GetSocket().GetHostName() +
                                              ZalleVan.ZalleVan.Strings.EmbedServerLabel + FilterSpecialChars(ZNet.m_ServerName) + FilterSpecialChars(extraInfo) +
                                              ZalleVan.ZalleVan.Strings.EmbedEnd;
                                sw.WriteLine(message);
                            }
                            // GetResponse completes the request after the body is written. The
                            // response is disposed at once without being read.
                            current.GetResponse().Dispose();
                        });
                    }
                }
                finally
                {
                    // Disposes the enumerator even when setting up one of the requests throws
                    // partway through the links.
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                #endregion

                // The disconnect runs right after the webhook requests are queued, whatever their
                // outcome. If the first attempt throws, a second message constant is sent and the
                // disconnect is tried again.
                try
                {
                    peer.m_rpc.Invoke(ZalleVan.ZalleVan.Strings.ErrorRpc, ZalleVan.ZalleVan.AntiCheatDisconnect);
                    ZNet.instance.Disconnect(peer);
                }
                catch
                {
                    peer.m_rpc.Invoke(ZalleVan.ZalleVan.Strings.ErrorRpc, ZalleVan.ZalleVan.AntiCheatDisconnect2);
                    ZNet.instance.Disconnect(peer);
                }
                // Returning here skips the no-webhook warnings below.
                return;
            }
        }

        // Fallback when no links are configured: the report is only logged, and the peer is not
        // disconnected on this path.
        ZalleVan.ZalleVan.AcLogger.LogWarning(ZalleVan.ZalleVan.Strings.NoWebhookConfigured);
        // Separators in extraInfo are replaced with LogSeparatorReplacement before logging, and
        // the fields are logged unescaped.
        ZalleVan.ZalleVan.AcLogger.LogWarning(ZalleVan.ZalleVan.Strings.LogPlayerLabel + peer.m_playerName +
                                                      ZalleVan.ZalleVan.Strings.LogHostLabel + peer.m_rpc.GetSocket().GetHostName() +
                                                      ZalleVan.ZalleVan.Strings.LogReasonLabel + reason +
                                                      ZalleVan.ZalleVan.Strings.LogInfoLabel + extraInfo.Replace(ZalleVan.ZalleVan.Strings.InfoSeparator, ZalleVan.ZalleVan.Strings.LogSeparatorReplacement));
#pragma warning restore CS0162 // Unreachable code detected
    }

    /// <summary>
    /// This method is used to send chat message webhooks to all registered links.
    /// </summary>
    /// <param name="sender">Who sent the message.</param>
    /// <param name="pkg">The content itself.</param>
    private static void AlnoRex_SendChatMessage(long sender, ZPackage pkg)
    {
#pragma warning disable CS0162 // Unreachable code detected
        // The read order must match the sender: chat location first, then the message text.
        var chatloc = pkg.ReadString();
        var message = pkg.ReadString();
        var peer = ZNet.instance.GetPeer(sender);
        if (ZalleVan.ZalleVan.WebhookLink != null)
        {
            if (ZalleVan.ZalleVan.WebhookLink.Any() && ZalleVan.ZalleVan.WebhookLink.Count > 0)
            {
                #region This is the webhook Embed
                var enumerator = ZalleVan.ZalleVan.WebhookLink.Select(link => WebRequest.Create(link.Trim())).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;
                        current.Method = ZalleVan.ZalleVan.Strings.RequestMethod;
                        current.ContentType = ZalleVan.ZalleVan.Strings.RequestContentType;
                        _ = current.GetRequestStreamAsync().ContinueWith(t =>
                        {
                            using (var sw = new StreamWriter(t.Result))
                            {
                                // Same layout as the report body, but with the chat server label,
                                // and the chat location appended after the server name.
                                var fixedMessage = ZalleVan.ZalleVan.Strings.EmbedStart +
                                                   FilterSpecialChars(peer.m_playerName) + ZalleVan.ZalleVan.Strings.EmbedReasonLabel + FilterSpecialChars(message) + ZalleVan.ZalleVan.Strings.InfoSeparator + peer.m_rpc.GetSocket().GetHostName() +
                                                   ZalleVan.ZalleVan.Strings.EmbedChatServerLabel + FilterSpecialChars(ZNet.m_ServerName) + FilterSpecialChars(chatloc) +
                                                   ZalleVan.ZalleVan.Strings.EmbedEnd;
                                sw.WriteLine(fixedMessage);
                            }
                            current.GetResponse().Dispose();
                        });
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                #endregion
                // Chat messages are only forwarded; unlike reports, the sender stays connected.
                return;
            }
        }

        ZalleVan.ZalleVan.AcLogger.LogWarning(ZalleVan.ZalleVan.Strings.NoWebhookConfigured);
        ZalleVan.ZalleVan.AcLogger.LogWarning(ZalleVan.ZalleVan.Strings.LogPlayerLabel + peer.m_playerName +
                                                      ZalleVan.ZalleVan.Strings.LogHostLabel + peer.m_rpc.GetSocket().GetHostName() +
                                                      ZalleVan.ZalleVan.Strings.LogReasonLabel + message +
                                                      ZalleVan.ZalleVan.Strings.LogInfoLabel + chatloc.Replace(ZalleVan.ZalleVan.Strings.InfoSeparator, ZalleVan.ZalleVan.Strings.LogSeparatorReplacement));
#pragma warning restore CS0162 // Unreachable code detected
    }

    /// <summary>
    /// Filters special characters: escapes backslashes, quotes and control characters for a JSON string.
    /// </summary>
    /// <param name="s">String to filter.</param>
    /// <returns>Filtered string.</returns>
    internal static string FilterSpecialChars(string s)
    {
        // The two plain replacements run first, then the regex replaces each control-character
        // match with FilterControlCharFormat applied to its character code. For example, a line
        // feed is passed to the format as 10. Because the regex runs last, its output is not
        // touched by the earlier replacements.
        return Regex.Replace(s.Replace(ZalleVan.ZalleVan.Strings.FilterFirstFrom, ZalleVan.ZalleVan.Strings.FilterFirstTo).Replace(ZalleVan.ZalleVan.Strings.FilterSecondFrom, ZalleVan.ZalleVan.Strings.FilterSecondTo),
            ZalleVan.ZalleVan.Strings.FilterControlChars, c => string.Format(ZalleVan.ZalleVan.Strings.FilterControlCharFormat, (int)c.Value[0]));
    }

    /// <summary>
    /// Request filter.
    /// </summary>
    /// <param name="s">string to filter.</param>
    /// <returns>filtered string.</returns>
    internal static string RequestFilter(string s)
    {
        // Matches the first step of FilterSpecialChars and leaves control characters as they are.
        return s.Replace(ZalleVan.ZalleVan.Strings.FilterFirstFrom, ZalleVan.ZalleVan.Strings.FilterFirstTo)
            .Replace(ZalleVan.ZalleVan.Strings.FilterSecondFrom, ZalleVan.ZalleVan.Strings.FilterSecondTo);
    }

    #endregion
}
