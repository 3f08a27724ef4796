namespace App.Holders
{
	using System;
	using System.Collections.Generic;

	using SyroNor.Core.Monitoring.Snapshot;

	/// <summary>
	/// Treats entries as equal only when their paths match exactly, case included, and the recorded
	/// write time and length match, so a file whose content changed counts as another entry.
	/// </summary>
	internal sealed class StaticFileInfoEqualityComparer : IEqualityComparer<StaticFileInfo>
	{
		public bool Equals(StaticFileInfo f1, StaticFileInfo f2)
		{
			if (f1 != null && f2 != null)
			{
				return string.Equals(f1.OriginalPath, f2.OriginalPath) && f1.LastWriteTimeUtc == f2.LastWriteTimeUtc && f1.Length == f2.Length;
			}

			// A null on either side is never equal, even to another null.
			return false;
		}

		public int GetHashCode(StaticFileInfo fi)
		{
			if (fi == null)
			{
				return 0;
			}

			return fi.OriginalPath.GetHashCode();
		}
	}

	/// <summary>
	/// Paths that differ only in letter case count as the same entry.
	/// </summary>
	internal sealed class CaseInsensitiveFileInfoComparer : IEqualityComparer<StaticFileInfo>
	{
		public bool Equals(StaticFileInfo f1, StaticFileInfo f2)
		{
			if (f1 != null && f2 != null)
			{
				return string.Equals(f1.OriginalPath, f2.OriginalPath, StringComparison.OrdinalIgnoreCase);
			}

			return false;
		}

		public int GetHashCode(StaticFileInfo fi)
		{
			if (fi == null)
			{
				return 0;
			}

			// Hashes the path ignoring case so entries that compare equal ignoring case land in the
			// same bucket.
			return StringComparer.OrdinalIgnoreCase.GetHashCode(fi.OriginalPath);
		}
	}
}
