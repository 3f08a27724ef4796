using System;
using System.Globalization;
using System.IO;
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
	/// <summary>
	/// How the log file name rolls over: one file, or one file per hour, day, week or month.
	/// </summary>
	internal enum TimestampType
	{
		None,
		HourlyRoll,
		DailyRoll,
		Weekly,
		Monthly
	}

	/// <summary>
	/// Feature ids the TextLog views report to the host.
	/// </summary>
	internal enum ProductFeatures
	{
		TextLogOptionsPlugin = 2
	}

	/// <summary>
	/// Keys of the log window's options (TextLogOptionsView writes them, TextLogView reads them).
	/// </summary>
	internal static class LogWindowSettingNames
	{
		internal static string IncludeFileName = "IncludeFileName";
		internal static string ColorCodedText = "ColorCodedText";
		internal static string DisplayWithColorCodes = "DisplayWithColorCodes";
	}

	internal static class Common
	{
		/// <summary>
		/// Saved settings are found by these exact strings, so renaming one loses stored values.
		/// </summary>
		internal static string SettingLogFilePath = "LogFilePath";
		internal static string SettingTimeStamp = "TimeStamp";
		internal static string SettingOutputTextFormat = "OutputTextFormat";
		internal static string SettingHeader = "Header";

		internal const int FeatureId = 2;

		/// <summary>
		/// One line per event: date, time, event, file and user, separated by spaces.
		/// </summary>
		internal static readonly string DefaultOutputFormat = string.Join(" ", Macros.MacroDate, Macros.MacroTime, Macros.MacroEvent, Macros.MacroFullFile, Macros.MacroUser);

		/// <summary>
		/// The file written now for the given path and roll period.
		/// </summary>
		internal static string GetLogFileName(string path, TimestampType timestamp)
		{
			return GetLogFileName(path, timestamp, DateTime.Now);
		}

		/// <summary>
		/// Puts the roll period's stamp between the file name and its extension
		/// ("events.log" daily on 2024-05-03 is "events_20240503.log"). A blank path, or one with
		/// no usable file name, gives an empty string.
		/// </summary>
		internal static string GetLogFileName(string path, TimestampType timestamp, DateTime when)
		{
			if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
			{
				return string.Empty;
			}

			var name = Path.GetFileNameWithoutExtension(path);
			if (string.IsNullOrWhiteSpace(name) || Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				return string.Empty;
			}

			string stamp;
			switch (timestamp)
			{
				case TimestampType.HourlyRoll:
					stamp = when.ToString("yyyyMMdd'-'HH", CultureInfo.InvariantCulture);
					break;
				case TimestampType.DailyRoll:
					stamp = when.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
					break;
				case TimestampType.Weekly:
					var week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(when, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
					stamp = string.Concat(when.ToString("yyyy", CultureInfo.InvariantCulture), "W", week.ToString("00", CultureInfo.InvariantCulture));
					break;
				case TimestampType.Monthly:
					stamp = when.ToString("yyyyMM", CultureInfo.InvariantCulture);
					break;
				default:
					return path;
			}

			return Path.Combine(Path.GetDirectoryName(path) ?? string.Empty, string.Concat(name, "_", stamp, Path.GetExtension(path)));
		}
	}
}
