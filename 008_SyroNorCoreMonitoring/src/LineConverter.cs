/*
 * Resolves a path such as a network share path to a routing result. GenerateCondition first checks
 * that the path starts with a prefix built from directory separators. It then splits out the
 * server and share names and loads three lists for them: connections, resources and routes. These
 * lists are filtered against each other, and the route with the lowest metric is picked. Local
 * routes get special handling. TraceLookup can dump those lists in debug builds, while
 * IsLocalRoute and IsLocalRouteWithMetric supply the local-route tests.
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
using SyroNor.Core.Monitoring.NetworkEnumerators;
using SyroNor.Utility;

namespace SyroNor.Core.Monitoring
{
	internal static class LineConverter
	{
		/// <summary>
		/// The SuppressMessage attributes are kept in the compiled assembly only because
		/// CODE_ANALYSIS is defined at the top, since the attribute is conditional on that symbol.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complex things will be complex...")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "If this fails for any reason it must still return an object with no values.")]
		internal static UserInformation GenerateCondition(string name)
		{
			string path = name;

			char separator = Path.DirectorySeparatorChar;
			// The separator goes by ref, so a second local is used for the next call; each call
			// then starts from DirectorySeparatorChar, whatever the first call does to its
			// argument.
			string prefix = ConnectionSet.GenerateCondition(ref separator);
			char secondSeparator = Path.DirectorySeparatorChar;

			// A path failing this prefix test returns null before any lookup, so the split below
			// only ever sees names that passed it.
			if (!NodeEventArgs.GenerateCondition(path, PageToken.GenerateCondition(prefix, ConnectionSet.GenerateCondition(ref secondSeparator)), (StringComparison)WindowInvoker.GenerateCondition(2476)))
			{
				return null;
			}

			try
			{	
				char[] pathSeparators = LineSerializer.GenerateCondition(WindowInvoker.GenerateCondition(2480));
				// One slot of the generated separator array is overwritten with the platform
				// separator before the name is split.
				pathSeparators[WindowInvoker.GenerateCondition(2484)] = Path.DirectorySeparatorChar;

				string[] parts = FileSite.GenerateCondition(name, pathSeparators, (StringSplitOptions)WindowInvoker.GenerateCondition(2488));
				string serverName = parts[WindowInvoker.GenerateCondition(2492)];
				string shareName = parts[WindowInvoker.GenerateCondition(2496)];

				// These starting values are replaced below, because the lookups assign resources,
				// routes and connections through out parameters.
				List<TreeNodeHelper.NetworkAttribute> connections = PathOptions.timerInitialized;
				List<TreeNodeHelper.TextFileStream> resources = AspectType.timerInitialized;
				List<TreeNodeHelper.LineCollection> routes = DeploymentSite.timerInitialized;
				List<TreeNodeHelper.LineCollection> candidates;

				// The lookup is tried with the full name first; only when it yields no resources
				// is it repeated with the server name alone.
				EmulatorScope.GenerateCondition(null, name, out resources);

				if (NetworkFactory.GenerateCondition(resources) == 0)
				{
					EmulatorScope.GenerateCondition(serverName, null, out resources);
				}

				SelectionSettings.GenerateCondition(serverName, null, out routes);

				BuilderQueue.GenerateCondition(serverName, out connections);

				// With the matching resource count, the result comes straight from one resource's
				// be field, skipping connection and route filtering.
				if (NetworkFactory.GenerateCondition(resources) == WindowInvoker.GenerateCondition(2500))
				{
					return NodeConverter.GenerateCondition(ActionAttribute.GenerateCondition(resources, WindowInvoker.GenerateCondition(2504)).be, ConfigType.timerInitialized);
				}

				// The predicate tests only connections whose timerInitialized matches shareName
				// and whose parentLog is nonzero. It compares the connection's ax against each
				// resource's bd after StoreEditor processes that bd. Every other connection gets a
				// fixed result.
				ImageSerializer.GenerateCondition(connections, new Predicate<TreeNodeHelper.NetworkAttribute>(connection =>
				{
					if (DatabaseDesigner.GenerateCondition(connection.timerInitialized, shareName, (StringComparison)WindowInvoker.GenerateCondition(3216)))
					{
						if (connection.parentLog != 0)
						{
							return (resources.Any(resource =>
							{
								char[] separators = LineSerializer.GenerateCondition(WindowInvoker.GenerateCondition(3252));
								separators[WindowInvoker.GenerateCondition(3256)] = (char)WindowInvoker.GenerateCondition(3260);

								return DatabaseDesigner.GenerateCondition(StoreEditor.GenerateCondition(resource.bd, separators), connection.ax, (StringComparison)WindowInvoker.GenerateCondition(3264));
							}) ? 1 : 0) == WindowInvoker.GenerateCondition(3220);
						}
					}

					return WindowInvoker.GenerateCondition(3224) != 0;
				}));

				// All later route selection runs only when the connection count after that pass
				// equals this value; otherwise control falls to the final return null.
				if (QueueList.GenerateCondition(connections) == WindowInvoker.GenerateCondition(2508))
				{
					ClientQueue.GenerateCondition(resources, new Predicate<TreeNodeHelper.TextFileStream>(resource =>
					{
						string value = resource.bd;
						// Every resource is checked against the same connection, picked by index
						// from the filtered list.
						TreeNodeHelper.NetworkAttribute connection = ConnectionLoader.GenerateCondition(connections, WindowInvoker.GenerateCondition(3228));
						string address = connection.ax;
						char[] separators = LineSerializer.GenerateCondition(WindowInvoker.GenerateCondition(3232));

						separators[WindowInvoker.GenerateCondition(3236)] = Path.DirectorySeparatorChar;

						return (NodeEventArgs.GenerateCondition(value, StoreEditor.GenerateCondition(address, separators), (StringComparison)WindowInvoker.GenerateCondition(3240)) ? 1 : 0) == WindowInvoker.GenerateCondition(3244);
					}));

					// A route's outcome depends on whether its optionsSet equals the be field of
					// any remaining resource.
					BitmapDictionary.GenerateCondition(routes, new Predicate<TreeNodeHelper.LineCollection>(route =>
						(resources.Any(resource => DatabaseDesigner.GenerateCondition(resource.be, route.optionsSet, (StringComparison)WindowInvoker.GenerateCondition(3268))) ? 1 : 0) == WindowInvoker.GenerateCondition(3248)));

					// With exactly this many routes left, the result is built from one route
					// chosen by index, with no metric comparison.
					if (TreeNodeList.GenerateCondition(routes) == WindowInvoker.GenerateCondition(2512))
					{
						TreeNodeHelper.LineCollection route = QueueStream.GenerateCondition(routes, WindowInvoker.GenerateCondition(2516));

						return NodeConverter.GenerateCondition(route.optionsSet, ServerService.GenerateCondition(QueueStream.GenerateCondition(routes, WindowInvoker.GenerateCondition(2520)).timerInitialized));
					}

					if (TreeNodeList.GenerateCondition(routes) > WindowInvoker.GenerateCondition(2524))
					{
						// For example, with metrics 5, 5 and 9, lowestMetric is 5 and bestRoutes
						// holds the two routes at 5. If both share one optionsSet, candidates ends
						// up with a single route.
						uint lowestMetric = routes.OrderBy(p => p.cancelPosition).First().cancelPosition;

						IEnumerable<TreeNodeHelper.LineCollection> bestRoutes = routes.Where(p => p.cancelPosition == lowestMetric);

						candidates = CompareHelper.DistinctBy(bestRoutes, p => p.optionsSet).ToList();

						if (TreeNodeList.GenerateCondition(routes) > WindowInvoker.GenerateCondition(2528))
						{
							// Local-route handling applies only when at least one lowest-metric
							// candidate passes IsLocalRoute.
							if (candidates.Any(IsLocalRoute))
							{
								if (TreeNodeList.GenerateCondition(candidates) > WindowInvoker.GenerateCondition(2532))
								{
									// With several candidates, they are passed through
									// IsLocalRouteWithMetric, which also looks at each route's
									// metric.
									BitmapDictionary.GenerateCondition(candidates, new Predicate<TreeNodeHelper.LineCollection>(IsLocalRouteWithMetric));
								}
								else
								{
									// Routes at lowestMetric are excluded here, so nextRoute comes
									// from the next metric level up, further limited by a fixed
									// threshold.
									IEnumerable<TreeNodeHelper.LineCollection> higherRoutes = routes.Where(p =>
									{
										if (p.cancelPosition > lowestMetric)
										{
											return (p.cancelPosition > (uint)WindowInvoker.GenerateCondition(3272) ? 1 : 0) == WindowInvoker.GenerateCondition(3276);
										}

										return WindowInvoker.GenerateCondition(3280) != 0;
									});

									TreeNodeHelper.LineCollection nextRoute = higherRoutes.OrderBy(p => p.cancelPosition).FirstOrDefault();

									// The candidates are replaced only when ResourceLayout rejects
									// nextRoute's optionsSet; otherwise the lowest-metric
									// candidates stay.
									if (!ResourceLayout.GenerateCondition(nextRoute.optionsSet))
									{
										// Example: metrics 10, 20 and 20 give the routes at
										// metric 20 as candidates. As with bestRoutes, these are
										// deduplicated by optionsSet.
										candidates = CompareHelper.DistinctBy(routes.Where(p => p.cancelPosition == nextRoute.cancelPosition), p => p.optionsSet).ToList();
									}
								}
							}
						}

						// A result is returned only for this exact candidate count; any other
						// count falls through to return null.
						if (TreeNodeList.GenerateCondition(candidates) == WindowInvoker.GenerateCondition(2536))
						{
							TreeNodeHelper.LineCollection route = candidates.First();

							return NodeConverter.GenerateCondition(route.optionsSet, ServerService.GenerateCondition(route.timerInitialized));
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is passed to VectorSettings with a message and an argument array.
				VectorSettings.GenerateCondition(ex, DeviceLayout.GenerateCondition(13041), DomainResolver.GenerateCondition(WindowInvoker.GenerateCondition(2540)));

				// A failure returns the static NetworkService.timerInitialized value rather than
				// the literal null used by the no-match exits.
				return NetworkService.timerInitialized;
			}

			return null;
		}
		
		/// <summary>
		/// Because of Conditional("DEBUG"), calls to this method are compiled away wherever DEBUG
		/// is not defined.
		/// </summary>
		[Conditional("DEBUG")]
		private static void TraceLookup(string name, string serverName, IEnumerable<TreeNodeHelper.NetworkAttribute> connections, IEnumerable<TreeNodeHelper.TextFileStream> resources, IEnumerable<TreeNodeHelper.LineCollection> routes)
		{
			// One StringBuilder collects a header line, the queried names, one line per
			// connection, resource and route, and a footer; the whole text is then handed to
			// MenuItemSet.
			StringBuilder fc = RegistryConverter.GenerateCondition();

			MemoryManager.GenerateCondition(fc, DeviceLayout.GenerateCondition(13104));

			IconEventArgs.GenerateCondition(SolutionOptions.GenerateCondition(fc, DeviceLayout.GenerateCondition(13163), name, serverName));

			IconEventArgs.GenerateCondition(OptionsToken.GenerateCondition(fc, DeviceLayout.GenerateCondition(13232), SelectionQueue.GenerateCondition()));

			foreach (TreeNodeHelper.NetworkAttribute connection in connections)
			{
				IconEventArgs.GenerateCondition(ComponentDictionary.GenerateCondition(fc, DeviceLayout.GenerateCondition(13273), connection.timerInitialized, connection.ax, connection.parentLog));
			}

			foreach (TreeNodeHelper.TextFileStream resource in resources)
			{
				IconEventArgs.GenerateCondition(ComponentDictionary.GenerateCondition(fc, DeviceLayout.GenerateCondition(13358), resource.timerInitialized, resource.bd, resource.be));
			}

			foreach (TreeNodeHelper.LineCollection route in routes)
			{
				// Each route's fields go into an object array that ToolboxSerializer formats with
				// the value from VectorInfo.
				object[] values = DomainResolver.GenerateCondition(WindowInvoker.GenerateCondition(2544));

				values[WindowInvoker.GenerateCondition(2548)] = ServerService.GenerateCondition(route.timerInitialized);
				values[WindowInvoker.GenerateCondition(2552)] = route.timerInitialized;
				values[WindowInvoker.GenerateCondition(2556)] = route.optionsSet;
				values[WindowInvoker.GenerateCondition(2560)] = route.ba;
				values[WindowInvoker.GenerateCondition(2564)] = route.cancelPosition;

				IconEventArgs.GenerateCondition(ToolboxSerializer.GenerateCondition(fc, VectorInfo.GenerateCondition(), DeviceLayout.GenerateCondition(13419), values));
			}

			MemoryManager.GenerateCondition(fc, DeviceLayout.GenerateCondition(13559));

			MenuItemSet.GenerateCondition(ImageContext.GenerateCondition(fc));
		}		

		private static bool IsLocalRoute(TreeNodeHelper.LineCollection x)
		{
			string aa = x.optionsSet;
			string bb = SelectionQueue.GenerateCondition();
			char[] separators = LineSerializer.GenerateCondition(WindowInvoker.GenerateCondition(2568));

			separators[WindowInvoker.GenerateCondition(2572)] = (char)WindowInvoker.GenerateCondition(2576);

			// A route counts as local when its optionsSet equals the last piece of the
			// SelectionQueue value after splitting on the generated separator.
			return DatabaseDesigner.GenerateCondition(aa, OptionsLoader.GenerateCondition(bb, separators).Last(), (StringComparison)WindowInvoker.GenerateCondition(2580));
		}

		private static bool IsLocalRouteWithMetric(TreeNodeHelper.LineCollection x)
		{
			string aa = x.optionsSet;
			string bb = SelectionQueue.GenerateCondition();
			char[] separators = LineSerializer.GenerateCondition(WindowInvoker.GenerateCondition(2584));

			separators[WindowInvoker.GenerateCondition(2588)] = (char)WindowInvoker.GenerateCondition(2592);

			// This is the same test as IsLocalRoute; a matching route must also have a metric
			// above the fixed threshold, while a non-matching route gets a fixed result.
			if (DatabaseDesigner.GenerateCondition(aa, OptionsLoader.GenerateCondition(bb, separators).Last(), (StringComparison)WindowInvoker.GenerateCondition(2596)))
			{
				return x.cancelPosition > (uint)WindowInvoker.GenerateCondition(2600);
			}

			return WindowInvoker.GenerateCondition(2604) != 0;
		}
    }
}
