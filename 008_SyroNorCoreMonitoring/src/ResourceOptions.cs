/*
 * Works out which session a UNC-style path belongs to, giving a UserInformation or null. The path
 * yields a server and a share name. Connections, sessions and shares for that server are then
 * fetched and pruned against one another until a set of the expected size remains: shares by name
 * and local path, connections by the surviving share's path, and sessions by the connections'
 * names. Among several sessions the lowest syncObjectHandle wins, with a tie-break against the
 * name taken from SymbolOptions. WriteDiagnostics dumps the same lists to debug output in DEBUG
 * builds.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using SyroNor.Core.Plugin;
using SyroNor.Utility;
using StoreStream;

namespace SyroNor.Core.Monitoring
{
    internal static class ResourceOptions
    {
        /// <summary>
        /// Returns at the first match of the expected size. Reaching the end without one, or any
        /// exception, gives null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "If this fails for any reason it must still return an object with no values.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "Complex things will be complex...")]
        internal static UserInformation ExtractActivator(string path)
        {
            string uncPath = path;
            string separator = Path.DirectorySeparatorChar.ToString();

            // Only paths that begin with two directory separators go on. On Windows "\\srv\data"
            // passes, while "C:\data" returns null at once.
            if (!uncPath.StartsWith(separator + Path.DirectorySeparatorChar,
                                    (StringComparison)FunctionManager.ExtractActivator(3276)))
            {
                return null;
            }

            try
            {
                List<DatabaseStack> shares = null;
                List<FileOptions> connections = null;
                List<OutlineTable> sessions = null;

                // Server and share name are read from fixed positions in the split path. A path
                // too short for those indexes throws IndexOutOfRangeException and ends in the
                // catch below.
                string[] parts =
                    uncPath.Split(new[] {Path.DirectorySeparatorChar},
                                  (StringSplitOptions)FunctionManager.ExtractActivator(3288));
                string server = parts[FunctionManager.ExtractActivator(3292)];
                string shareName = parts[FunctionManager.ExtractActivator(3296)];

                // Connections are looked up by the full path first. Only if none match is the
                // lookup widened to every connection to the server.
                DeploymentContext.ExtractActivator(null, uncPath, out connections);
                if (connections.Count == 0)
                {
                    DeploymentContext.ExtractActivator(server, null, out connections);
                }
                Drive.ExtractActivator(server, null, out sessions);
                ConfigContext.ExtractActivator(server, out shares);

                // A connection count equal to this value settles the answer from the first
                // connection, skipping the share and session matching.
                if (connections.Count == FunctionManager.ExtractActivator(3300))
                {
                    FileOptions firstConnection = connections[FunctionManager.ExtractActivator(3304)];
                    return StoreSerializer.ExtractActivator(firstConnection.cf, PathOptions.idDisposed);
                }

                // Keeps only shares of that name that have a nonzero type flag and whose local
                // path some connection uses, narrowing toward the one share the path
                // refers to.
                shares.RemoveAll(share => !(
                                 string.Equals(share.idDisposed, shareName,
                                               (StringComparison)FunctionManager.ExtractActivator(4088))
                                 && share.previousCancel != 0
                                 && connections.Any(connection =>
                                                     string.Equals(
                                                         DiskSet.ExtractActivator(connection.ce,
                                                                                  new[] {(char) FunctionManager.ExtractActivator(4132)}),
                                                         share.bx,
                                                         (StringComparison)FunctionManager.ExtractActivator(4136)))));

                // Once the shares are pruned to the expected count, connections are cut to those
                // under that share's local path. Sessions are then cut to those whose rootLock
                // names a remaining connection's cf.
                if (shares.Count == FunctionManager.ExtractActivator(3308))
                {
                    connections.RemoveAll(connection =>
                                          !connection.ce.StartsWith(
                                              DiskSet.ExtractActivator(shares[FunctionManager.ExtractActivator(4100)].bx,
                                                                       new[] {Path.DirectorySeparatorChar}),
                                              (StringComparison)FunctionManager.ExtractActivator(4112)));

                    sessions.RemoveAll(session =>
                                       !connections.Any(connection =>
                                                        string.Equals(connection.cf, session.rootLock,
                                                                      (StringComparison)FunctionManager.ExtractActivator(4140))));

                    // A session count equal to this value is taken as the answer, built from its
                    // rootLock and the StubSerializer result for its idDisposed.
                    if (sessions.Count == FunctionManager.ExtractActivator(3312))
                    {
                        return StoreSerializer.ExtractActivator(sessions[FunctionManager.ExtractActivator(3316)].rootLock,
                                                                StubSerializer.ExtractActivator(
                                                                    sessions[FunctionManager.ExtractActivator(3320)].idDisposed));
                    }
                    if (sessions.Count > FunctionManager.ExtractActivator(3324))
                    {
                        // lowestId is the smallest syncObjectHandle: for handles 9, 5 and 7 it is
                        // 5. The candidates start as the sessions with handle 5, passed through
                        // DistinctBy keyed on rootLock.
                        uint lowestId = sessions.OrderBy(session => session.syncObjectHandle).First().syncObjectHandle;
                        List<OutlineTable> candidates =
                            CompareHelper.DistinctBy(sessions.Where(session => session.syncObjectHandle == lowestId),
                                                     session => session.rootLock).ToList();

                        if (sessions.Count > FunctionManager.ExtractActivator(3328))
                        {
                            // The tie-break applies only when some candidate's rootLock equals the
                            // last piece of the SymbolOptions string, split on the character from
                            // FunctionManager.
                            if (candidates.Any(candidate =>
                                               string.Equals(candidate.rootLock,
                                                             SymbolOptions.ExtractActivator()
                                                                          .Split(new[] {(char) FunctionManager.ExtractActivator(3376)})
                                                                          .Last(),
                                                             (StringComparison)FunctionManager.ExtractActivator(3380))))
                            {
                                if (candidates.Count > FunctionManager.ExtractActivator(3332))
                                {
                                    // Drops candidates with that name whose handle exceeds the
                                    // value from FunctionManager.ExtractActivator(3400).
                                    candidates.RemoveAll(candidate =>
                                                         string.Equals(candidate.rootLock,
                                                                       SymbolOptions.ExtractActivator()
                                                                                    .Split(new[] {(char) FunctionManager.ExtractActivator(3392)})
                                                                                    .Last(),
                                                                       (StringComparison)FunctionManager.ExtractActivator(3396))
                                                         && candidate.syncObjectHandle > (uint) FunctionManager.ExtractActivator(3400));
                                }
                                else
                                {
                                    // Otherwise finds the next-lowest handle above lowestId,
                                    // capped by a FunctionManager value. If SelectionDictionary
                                    // rejects that session's rootLock, every session with that
                                    // handle becomes a candidate, without the DistinctBy step.
                                    OutlineTable earliest =
                                        sessions.Where(session => session.syncObjectHandle > lowestId
                                                                  && session.syncObjectHandle <= (uint) FunctionManager.ExtractActivator(4144))
                                                .OrderBy(session => session.syncObjectHandle)
                                                .FirstOrDefault();
                                    if (!SelectionDictionary.ExtractActivator(earliest.rootLock))
                                    {
                                        candidates = sessions.Where(session => session.syncObjectHandle == earliest.syncObjectHandle).ToList();
                                    }
                                }
                            }
                        }
                        // Only a candidate set of the expected size yields a result. Any other
                        // count falls through to the null at the end.
                        if (candidates.Count == FunctionManager.ExtractActivator(3336))
                        {
                            OutlineTable bestSession = candidates.First();
                            return StoreSerializer.ExtractActivator(bestSession.rootLock, StubSerializer.ExtractActivator(bestSession.idDisposed));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged through PcitureSet before null is returned, so callers
                // see only the missing result.
                PcitureSet.ExtractActivator(ex, NetworkSettings.ExtractActivator(14495), ServerTable.ExtractActivator(FunctionManager.ExtractActivator(3340)));

                return null;
            }

            // Reached when no branch found a match of the expected size.
            return null;
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from builds without the DEBUG symbol.
        /// The body writes a header, the server and share, the SymbolOptions string, one line per
        /// share, connection and session, and a footer through Debug.WriteLine.
        /// </summary>
        [Conditional("DEBUG")]
        private static void WriteDiagnostics(string server, string shareName, IEnumerable<DatabaseStack> shares,
                                             IEnumerable<FileOptions> connections, IEnumerable<OutlineTable> sessions)
        {
            var builder = new StringBuilder();
            PageSettings.ExtractActivator(builder, NetworkSettings.ExtractActivator(14558));
            builder.AppendFormat(NetworkSettings.ExtractActivator(14617), server, shareName).AppendLine();
            builder.AppendFormat(NetworkSettings.ExtractActivator(14686), SymbolOptions.ExtractActivator()).AppendLine();
            foreach (DatabaseStack share in shares)
            {
                builder.AppendFormat(NetworkSettings.ExtractActivator(14727), share.idDisposed, share.bx, share.previousCancel).AppendLine();
            }
            foreach (FileOptions connection in connections)
            {
                builder.AppendFormat(NetworkSettings.ExtractActivator(14812), connection.idDisposed, connection.ce, connection.cf).AppendLine();
            }
            foreach (OutlineTable session in sessions)
            {
                // Session lines show the StubSerializer form of idDisposed beside the raw value,
                // along with rootLock, cb and syncObjectHandle.
                builder.AppendFormat(ServerResolver.ExtractActivator(), NetworkSettings.ExtractActivator(14873),
                                     StubSerializer.ExtractActivator(session.idDisposed), session.idDisposed,
                                     session.rootLock, session.cb, session.syncObjectHandle).AppendLine();
            }
            PageSettings.ExtractActivator(builder, NetworkSettings.ExtractActivator(15013));
            Debug.WriteLine(builder.ToString());
        }
    }
}
