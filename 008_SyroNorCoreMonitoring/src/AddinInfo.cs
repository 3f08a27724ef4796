/*
 * Works out which user or users a path on a network share is tied to. It checks the path against
 * composed prefix text, splits it into server and share, and looks up three lists: binds by path
 * (or by server as a fallback), sessions by server and queues by server. It then filters each list
 * against the share and the other lists, and narrows the sessions by optionsPosition and by the
 * current account. The result is always a Plugin.UserInformation built by
 * AspectConverter.FindConfig, except for null when the path check fails. Any exception is logged
 * and turned into a result built from a resource string. WriteDiagnostics exists only in DEBUG
 * builds and dumps the same inputs as text.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Xml.XPath;

using SyroNor.Core.Monitoring.NetworkEnumerators;

using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Utility;

#endregion

namespace SyroNor.Core.Monitoring
{
    internal static class AddinInfo
    {
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complex things will be complex...")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "If this fails for any reason it must still return an object with no values.")]
        internal static Plugin.UserInformation FindConfig(String path)
        {
            // Each DirectoryService.FindConfig call gets its own ref variable seeded with the
            // platform separator, so a change one call makes cannot leak into the other call's
            // argument.
            Char separator = Path.DirectorySeparatorChar;
            String separatorText = DirectoryService.FindConfig(ref separator);
            Char secondSeparator = Path.DirectorySeparatorChar;
            if (DirectoryInvoker.FindConfig(path, ProcessAttribute.FindConfig(separatorText, DirectoryService.FindConfig(ref secondSeparator)), (StringComparison)DriveEditor.FindConfig(2308)) == false)
            {
                return null;
            }

            // Everything below runs under the catch, so an IndexOutOfRangeException from a path
            // with too few parts, or a failed First, ends in the logged fallback result rather
            // than reaching the caller.
            try
            {
                // The separator set comes from RegistrySet with one slot overwritten by the
                // platform separator, so splitting works with the local separator whatever else
                // the array holds.
                Char[] pathSeparators = RegistrySet.FindConfig(DriveEditor.FindConfig(2312));
                pathSeparators[DriveEditor.FindConfig(2316)] = Path.DirectorySeparatorChar;

                String[] parts = FileContext.FindConfig(path, pathSeparators, (StringSplitOptions)DriveEditor.FindConfig(2320));
                String server = parts[DriveEditor.FindConfig(2324)];
                String share = parts[DriveEditor.FindConfig(2328)];

                // The three lists start as the shared static lists, but the out arguments below
                // replace all three before any of them is read.
                List<PackageHelper.QueueFactory> queues = QueueConverter.names;
                List<PackageHelper.ConfigConverter> binds = ImageLoader.names;
                List<PackageHelper.DomainService> sessions = MenuType.names;

                // Binds are looked up by full path first; only when that yields zero entries is
                // the lookup repeated by server name, which overwrites binds.
                NetworkErrorCode pathBindResult = ControlInvoker.FindConfig(null, path, out binds);
                if (TextFileEventArgs.FindConfig(binds) == 0)
                {
                    NetworkErrorCode serverBindResult = ControlInvoker.FindConfig(server, null, out binds);
                }

                NetworkErrorCode sessionResult = TemplateTree.FindConfig(server, null, out sessions);
                NetworkErrorCode queueResult = FunctionOptions.FindConfig(server, out queues);

                // When the bind count equals the configured value, the answer comes straight from
                // the be field of the bind that FileProvider.FindConfig picks, and no session
                // narrowing takes place.
                if (TextFileEventArgs.FindConfig(binds) == DriveEditor.FindConfig(2332))
                {
                    PackageHelper.ConfigConverter singleBind = FileProvider.FindConfig(binds, DriveEditor.FindConfig(2336));
                    return AspectConverter.FindConfig(singleBind.be, StreamSet.names);
                }

                // The predicate is applied to the queue list by WindowTree.FindConfig. A queue
                // whose names matches the share and whose namesMap is non-zero is judged by
                // whether any bind's bd, once trimmed, equals that queue's ax. Any other queue
                // gets the fixed configured answer.
                Int32 removedQueues = WindowTree.FindConfig(queues, new Predicate<PackageHelper.QueueFactory>(queue =>
                {
                    if (FunctionToken.FindConfig(queue.names, share, (StringComparison)DriveEditor.FindConfig(2988)))
                    {
                        if (queue.namesMap != 0)
                        {
                            return (binds.Any(bind =>
                            {
                                String bindPath = bind.bd;
                                Char[] trimChars = RegistrySet.FindConfig(DriveEditor.FindConfig(3024));
                                trimChars[DriveEditor.FindConfig(3028)] = (Char)DriveEditor.FindConfig(3032);
                                return FunctionToken.FindConfig(DeploymentHelper.FindConfig(bindPath, trimChars), queue.ax, (StringComparison)DriveEditor.FindConfig(3036));
                            }) ? 1 : 0) == DriveEditor.FindConfig(2992);
                        }
                    }

                    return DriveEditor.FindConfig(2996) != 0;
                }));

                // Session narrowing runs only when the remaining queue count equals the configured
                // value; any other count falls through to the default result at the end.
                if (PluginStream.FindConfig(queues) == DriveEditor.FindConfig(2340))
                {
                    // Each bind is tested against the first remaining queue's ax, trimmed with a
                    // set that includes the platform separator, so trailing separators do not
                    // decide the match.
                    Int32 removedBinds = MenuTree.FindConfig(binds, new Predicate<PackageHelper.ConfigConverter>(bind =>
                    {
                        String bindPath = bind.bd;
                        PackageHelper.QueueFactory firstQueue = ConfigResolver.FindConfig(queues, DriveEditor.FindConfig(3000));
                        String queuePath = firstQueue.ax;
                        Char[] trimChars = RegistrySet.FindConfig(DriveEditor.FindConfig(3004));
                        trimChars[DriveEditor.FindConfig(3008)] = Path.DirectorySeparatorChar;

                        return (DirectoryInvoker.FindConfig(bindPath, DeploymentHelper.FindConfig(queuePath, trimChars), (StringComparison)DriveEditor.FindConfig(3012)) ? 1 : 0) == DriveEditor.FindConfig(3016);
                    }));

                    // A session is judged by whether any remaining bind has a be equal to its
                    // optionsCount, which ties sessions to the binds that survived.
                    Int32 removedSessions = GroupList.FindConfig(sessions, new Predicate<PackageHelper.DomainService>(session =>
                        (binds.Any(bind => FunctionToken.FindConfig(bind.be, session.optionsCount, (StringComparison)DriveEditor.FindConfig(3040))) ? 1 : 0) == DriveEditor.FindConfig(3020)));

                    // With the configured single-session count, the answer pairs that session's
                    // optionsCount with the PathDictionary form of the names taken from the index
                    // given by DriveEditor.FindConfig(2352).
                    if (ComponentResolver.FindConfig(sessions) == DriveEditor.FindConfig(2344))
                    {
                        PackageHelper.DomainService onlySession = DriveStack.FindConfig(sessions, DriveEditor.FindConfig(2348));
                        return AspectConverter.FindConfig(onlySession.optionsCount, PathDictionary.FindConfig(DriveStack.FindConfig(sessions, DriveEditor.FindConfig(2352)).names));
                    }

                    if (ComponentResolver.FindConfig(sessions) > DriveEditor.FindConfig(2356))
                    {
                        // Candidates are the sessions sharing the lowest optionsPosition,
                        // deduplicated by optionsCount with the first kept. For example, positions
                        // 5, 5, 9 with names A, A, B give a lowest position of 5 and one
                        // candidate, A.
                        UInt32 lowestPosition = sessions.OrderBy(session => session.optionsPosition).First().optionsPosition;

                        IEnumerable<PackageHelper.DomainService> matching = sessions.Where(session => session.optionsPosition == lowestPosition);
                        List<PackageHelper.DomainService> candidates = CompareHelper.DistinctBy(matching, session => session.optionsCount).ToList();

                        if (ComponentResolver.FindConfig(sessions) > DriveEditor.FindConfig(2360))
                        {
                            // The account is re-read and split for every candidate, and only its
                            // last piece is compared with the session's optionsCount.
                            Boolean ownSessionFound = candidates.Any(session =>
                            {
                                String userName = session.optionsCount;
                                String account = DomainAttribute.FindConfig();
                                Char[] accountSeparators = RegistrySet.FindConfig(DriveEditor.FindConfig(2400));
                                accountSeparators[DriveEditor.FindConfig(2404)] = (Char)DriveEditor.FindConfig(2408);
                                return FunctionToken.FindConfig(userName, DeviceProvider.FindConfig(account, accountSeparators).Last(), (StringComparison)DriveEditor.FindConfig(2412));
                            });

                            if (ownSessionFound)
                            {
                                // When several candidates remain, the predicate is applied by
                                // GroupList.FindConfig. A candidate matching the current account
                                // is judged on its optionsPosition, and any other candidate gets
                                // the fixed configured answer.
                                if (ComponentResolver.FindConfig(candidates) > DriveEditor.FindConfig(2364))
                                {
                                    Int32 removedCandidates = GroupList.FindConfig(candidates, new Predicate<PackageHelper.DomainService>(session =>
                                    {
                                        String userName = session.optionsCount;
                                        String account = DomainAttribute.FindConfig();
                                        Char[] accountSeparators = RegistrySet.FindConfig(DriveEditor.FindConfig(2416));
                                        accountSeparators[DriveEditor.FindConfig(2420)] = (Char)DriveEditor.FindConfig(2424);
                                        if (FunctionToken.FindConfig(userName, DeviceProvider.FindConfig(account, accountSeparators).Last(), (StringComparison)DriveEditor.FindConfig(2428)))
                                        {
                                            return session.optionsPosition > (UInt32)DriveEditor.FindConfig(2432);
                                        }

                                        return DriveEditor.FindConfig(2436) != 0;
                                    }));
                                }
                                else
                                {
                                    // With a single candidate, the sessions above the lowest
                                    // position that pass the configured bound are searched, and
                                    // the one with the smallest optionsPosition is taken.
                                    PackageHelper.DomainService nearest = sessions
                                        .Where(session =>
                                        {
                                            if (session.optionsPosition > lowestPosition)
                                            {
                                                return (session.optionsPosition > (UInt32)DriveEditor.FindConfig(3044) ? 1 : 0) == DriveEditor.FindConfig(3048);
                                            }

                                            return DriveEditor.FindConfig(3052) != 0;
                                        })
                                        .OrderBy(session => session.optionsPosition)
                                        .FirstOrDefault();

                                    // Unless BookmarkList.FindConfig accepts nearest's
                                    // optionsCount, candidates become every session at nearest's
                                    // position, without the earlier deduplication.
                                    if (BookmarkList.FindConfig(nearest.optionsCount) == false)
                                    {
                                        candidates = sessions.Where(session => session.optionsPosition == nearest.optionsPosition).ToList();
                                    }
                                }
                            }
                        }

                        // Several candidates produce one text: a prefix from resources followed by
                        // each candidate's rendered user info, joined with the resource list
                        // separator.
                        if (ComponentResolver.FindConfig(candidates) > DriveEditor.FindConfig(2368))
                        {
                            String prefix = ServerSet.FindConfig(12305);
                            String listSeparator = ServerSet.FindConfig(12326);

                            IEnumerable<String> users = candidates.Select(session => EmulatorEditor.FindConfig(AspectConverter.FindConfig(session.optionsCount, PathDictionary.FindConfig(session.names))));
                            return AspectConverter.FindConfig(ProcessAttribute.FindConfig(prefix, BookmarkTable.FindConfig(listSeparator, users)), StreamSet.names);
                        }

                        // First throws when the narrowing above has emptied the list, and the
                        // catch then returns the logged fallback.
                        PackageHelper.DomainService firstCandidate = candidates.First();
                        return AspectConverter.FindConfig(firstCandidate.optionsCount, PathDictionary.FindConfig(firstCandidate.names));
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is handed to ClientSet.FindConfig with a resource message and an
                // object array whose size comes from configuration.
                ClientSet.FindConfig(exception, ServerSet.FindConfig(12335), QueueManager.FindConfig(DriveEditor.FindConfig(2372)));
                return AspectConverter.FindConfig(ServerSet.FindConfig(12398), StreamSet.names);
            }

            // Reached when the queue count test fails or the session count matches neither
            // threshold; the result is then a fixed resource string.
            return AspectConverter.FindConfig(ServerSet.FindConfig(12429), StreamSet.names);
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls and the evaluation of their arguments vanish from
        /// non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private static void WriteDiagnostics(String server, String share, IEnumerable<PackageHelper.QueueFactory> queues, IEnumerable<PackageHelper.ConfigConverter> binds, IEnumerable<PackageHelper.DomainService> sessions)
        {
            // The text is built as a header, a server and share line, the current account, then
            // one line per queue, bind and session, and a footer, before it goes to
            // CommandInfo.FindConfig.
            StringBuilder builder = ConditionQueue.FindConfig();
            IconSerializer.FindConfig(builder, ServerSet.FindConfig(12472));
            CommandStack.FindConfig(FormAttribute.FindConfig(builder, ServerSet.FindConfig(12531), server, share));
            CommandStack.FindConfig(SymbolStream.FindConfig(builder, ServerSet.FindConfig(12600), DomainAttribute.FindConfig()));

            foreach (PackageHelper.QueueFactory queue in queues)
            {
                CommandStack.FindConfig(QueueTree.FindConfig(builder, ServerSet.FindConfig(12641), queue.names, queue.ax, (Object)queue.namesMap));
            }

            foreach (PackageHelper.ConfigConverter bind in binds)
            {
                CommandStack.FindConfig(QueueTree.FindConfig(builder, ServerSet.FindConfig(12726), (Object)bind.names, bind.bd, bind.be));
            }

            foreach (PackageHelper.DomainService session in sessions)
            {
                // Each session's values go into an object array sized from configuration. The
                // names field is stored twice, once rendered by PathDictionary and once raw, and
                // everything is formatted with the provider from PathOptions.FindConfig.
                Object[] values = QueueManager.FindConfig(DriveEditor.FindConfig(2376));
                values[DriveEditor.FindConfig(2380)] = PathDictionary.FindConfig(session.names);
                values[DriveEditor.FindConfig(2384)] = session.names;
                values[DriveEditor.FindConfig(2388)] = session.optionsCount;
                values[DriveEditor.FindConfig(2392)] = session.ba;
                values[DriveEditor.FindConfig(2396)] = session.optionsPosition;

                CommandStack.FindConfig(NetworkList.FindConfig(builder, PathOptions.FindConfig(), ServerSet.FindConfig(12787), values));
            }

            IconSerializer.FindConfig(builder, ServerSet.FindConfig(12927));
            CommandInfo.FindConfig(EmulatorEditor.FindConfig(builder));
        }
    }
}
