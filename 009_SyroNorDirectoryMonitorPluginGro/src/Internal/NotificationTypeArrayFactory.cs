/*
 * Allocates a NotificationType array of the given length, with every element starting null.
 */
using Growl.Connector;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class NotificationTypeArrayFactory {
	internal static NotificationType[] Create(int length) {
		return new NotificationType[length];
	}
}
}
