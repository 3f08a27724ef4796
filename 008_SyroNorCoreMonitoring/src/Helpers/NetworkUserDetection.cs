/*
 * Works out which remote user most likely changed a file reached through a UNC path, using three
 * Netapi32 listings from the path's server: open files, sessions and shares. If exactly one open
 * file turns up, its user is the answer. Otherwise the code narrows shares, then files, then
 * sessions to the share named in the path and breaks ties by lowest idle time, in some cases
 * setting aside the account that runs this process. Machine names go through DNS for display, and
 * any exception produces a fixed failure message.
 */
namespace SyroNor.Core.Monitoring.Helpers
{
    using SyroNor.Core.Logging;
    using SyroNor.Core.Monitoring.NetworkEnumerators;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Security.Principal;
    using System.Text;

    internal class NetworkUserDetection
    {
		internal static string GetChangeEventUserInformation(string fullPath)
		{
			// On Windows, forward slashes become backslashes and trailing separators are trimmed,
			// so //srv/share/ becomes \\srv\share. Anything that is not a UNC path returns an
			// empty string.
			fullPath = fullPath.Replace('/', System.IO.Path.DirectorySeparatorChar).TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar });
			if (!fullPath.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString() + System.IO.Path.DirectorySeparatorChar, StringComparison.Ordinal))
			{
				return string.Empty;
			}
			try
			{
				List<NetFile3> fileList = null;
                List<NetSession502> sessionList;

				// For \\srv\data\a.txt the parts are srv, data and a.txt, giving machineName srv
				// and pathRoot data. A path with only a server name throws here, and the catch
				// below handles it.
				var strArrays = fullPath.Split(new char[] { System.IO.Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
				string machineName = strArrays[0];
				string pathRoot = strArrays[1];
				List<NetShare2> netShare2List = null;
				// Files open under the full path are looked up on the local machine first. Only if
				// none are found does the code list every open file on the path's server.
				NetFileEnumerator.EnumNetFiles3(null, fullPath, out fileList);
                if (fileList.Count == 0)
                {
                    NetFileEnumerator.EnumNetFiles3(machineName, null, out fileList);
                }
                NetSessionsEnumerator.EnumNetSessions502(machineName, null, out sessionList);
                NetShareEnumerator.EnumNetShares2(machineName, out netShare2List);
				// Exactly one open file, from either listing, counts as the answer, and its bare
				// user name is returned with no machine name.
				if (fileList.Count == 1)
				{
					return fileList[0].UserName;
				}
				else
				{
                    Log.Debug("Debug Error Details");
                    Log.DebugFormat("Root: {0} Path: {1}", fullPath, pathRoot);
                    Log.DebugFormat("Security Principal is: {0}", WindowsIdentity.GetCurrent().Name);
                    foreach (var share in netShare2List)
                    {
                        Log.DebugFormat("Share Name: {0} Path: {1} Current Users: {2}", share.ShareName, share.Path, share.CurrentUsers);
                    }

                    foreach (var file in fileList)
                    {
                        Log.DebugFormat("Id: {0} Path: {1} Username: {2}", file.Id, file.Path, file.UserName);
                    }

                    foreach (var session in sessionList)
                    {
                        Log.DebugFormat("ComputerName: {0} ({1}) Username: {2} IdleTime: {3} ActiveTime: {4}", GetFriendlyMachineName(session.ComputerName), session.ComputerName, session.UserName, session.IdleTime, session.ActiveTime);
                    }

                    Log.Debug("Removing Shares when NetShare is not the root share");
					// Keeps only shares that are named like the path's second segment, have
					// current users, and whose directory equals the path of some open file once
					// that path's trailing backslashes are removed.
					netShare2List.RemoveAll(share => !share.ShareName.Equals(pathRoot, StringComparison.OrdinalIgnoreCase) || share.CurrentUsers == 0 || !fileList.Any<NetFile3>(file => file.Path.TrimEnd(new char[] { '\\' }).Equals(share.Path, StringComparison.OrdinalIgnoreCase)));
					if (netShare2List.Count == 1)
					{
						// Narrows files to those under the surviving share's directory, then
						// narrows sessions to users who hold one of those files open.
						fileList.RemoveAll(e => !e.Path.StartsWith(netShare2List[0].Path.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar }), StringComparison.OrdinalIgnoreCase));
						sessionList.RemoveAll(e => !fileList.Any<NetFile3>((NetFile3 file) => file.UserName.Equals(e.UserName, StringComparison.OrdinalIgnoreCase)));
						if (sessionList.Count == 1)
						{
							return string.Concat(sessionList[0].UserName, "@", GetFriendlyMachineName(sessionList[0].ComputerName));
						}
                        if (sessionList.Count > 0)
                        {
                            uint minIdleTime = sessionList.OrderBy(e => e.IdleTime).First().IdleTime;
                            var idleTimelist = sessionList.Where(e => e.IdleTime == minIdleTime).ToList();
                            if (sessionList.Count > 1)
                            {
                                if (idleTimelist.Any(x => x.UserName.Equals(WindowsIdentity.GetCurrent().Name.Split('\\').Last(), StringComparison.OrdinalIgnoreCase)))
                                {
                                    if (idleTimelist.Count > 1)
                                    {
                                        // Every entry here has the minimum idle time, so entries
                                        // for this account are removed only when that minimum is
                                        // above zero. If that removes every entry, First() below
                                        // throws and the catch's message is returned.
                                        idleTimelist.RemoveAll(e => e.UserName.Equals(WindowsIdentity.GetCurrent().Name.Split('\\').Last(), StringComparison.OrdinalIgnoreCase) && e.IdleTime != 0);
                                    }
                                    else
                                    {
                                        // Example: svc (this process's account) idle 0, alice idle
                                        // 1, bob idle 5. The minimum list is [svc], so this branch
                                        // finds alice at 1 second, within the 2 second limit, and
                                        // the result is alice@host.
                                        var temp = sessionList.Where(e => e.IdleTime > minIdleTime && e.IdleTime <= 2).OrderBy(e => e.IdleTime).FirstOrDefault();
                                        if (temp != null)
                                        {
                                            idleTimelist = sessionList.Where(session => session.IdleTime == temp.IdleTime).ToList();
                                        }
                                    }
                                }
                            }

                            if (idleTimelist.Count > 1)
                            {
                                // When several candidates remain, they are reported together as
                                // "Possible Users: a@host1, b@host2".
                                StringBuilder names = new StringBuilder("");
                                foreach (var username in idleTimelist)
                                {
                                    if (names.Length > 0)
                                    {
                                        names.Append(", ");
                                    }
                                    else
                                    {
                                        names.Append("Possible Users: ");
                                    }
                                    names.Append(username.UserName).Append("@").Append(GetFriendlyMachineName(username.ComputerName));

                                }
                                return names.ToString();
                            }

                            var onlyUser = idleTimelist.First();
                            return onlyUser.UserName + "@" + GetFriendlyMachineName(onlyUser.ComputerName);
                        }
                    }
				}
			}
			catch (Exception exception)
			{
				Log.Error(exception, "Error getting Change Event User Information.");
				return "Unable to retrieve user information.";
			}
			// Reached when no single share survives the filtering, or when no session holds a
			// matching file.
			return "Unavailable or Expired Session";
        }

        /// <summary>
        /// Resolves a name through DNS to its host name for display. If the lookup fails, a warning
        /// is logged and the name is returned as given.
        /// </summary>
        private static string GetFriendlyMachineName(string machineName)
        {
            try
            {
                machineName = Dns.GetHostEntry(machineName).HostName;
            }
            catch (Exception e)
            {
                Log.Warn(e, "Attempting to generate a friendlier name for this machine [ {0} ] as it appears to still use NetBios naming conventions.", machineName);
            }

            return machineName;
        }
    }
}
