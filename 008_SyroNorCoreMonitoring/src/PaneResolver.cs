/*
 * Registers an entry for a node through TreeNodeHelper and keeps the node name so that
 * DetachAddin, called directly or from Dispose, can remove that same entry later.
 */
using System;

namespace SyroNor.Core.Monitoring
{
	internal sealed class PaneResolver : IDisposable
	{
		private bool disposed = false;
		private string resourceName = string.Empty;		

		public PaneResolver()
		{
		}

		public void Dispose()
		{
			if (!disposed)
			{
				// If DetachAddin throws, disposed is never set, so a later Dispose call tries to
				// detach again.
				DetachAddin();
			}

			disposed = true;

			GC.SuppressFinalize(this);
		}

		public bool GenerateCondition(string node, string device, string namespaceName, string typeName)
		{
			try
			{
				TreeNodeHelper.FunctionInvoker fc = new
				                      TreeNodeHelper.FunctionInvoker();

				// The name is stored before the call, so DetachAddin targets this node even if
				// registration fails. DetachAddin uses an empty name if GenerateCondition was
				// never called.
				resourceName = node;
				fc.optionsSet = node;
				fc.bi = device;
				fc.childManager = namespaceName;
				fc.cancelPosition = typeName;
				fc.bg = (uint)WindowInvoker.GenerateCondition(2452);
				fc.parentLog = (uint)WindowInvoker.GenerateCondition(2456);

				uint ba;

				return TreeNodeHelper.GenerateCondition(null, (uint)WindowInvoker.GenerateCondition(2460), ref fc, out ba) == WindowInvoker.GenerateCondition(2464);
			}
			catch
			{
				// Any exception is replaced by the one that PathInvoker builds.
				throw PathInvoker.GenerateCondition(ClientOptions.GenerateCondition(), DeviceLayout.GenerateCondition(12841));
			}
		}

		public bool DetachAddin()
		{
			try
			{
				uint result = TreeNodeHelper.GenerateCondition(null, resourceName, (uint)WindowInvoker.GenerateCondition(2468));

				return result == WindowInvoker.GenerateCondition(2472);
			}
			catch
			{
				throw PathInvoker.GenerateCondition(ClientOptions.GenerateCondition(), DeviceLayout.GenerateCondition(12956));
			}
		}
	}
}
