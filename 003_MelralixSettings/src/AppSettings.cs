/*
 * Fixed application-wide values: default window size, two subscriber-minute thresholds, a maximum
 * shared-text paste length and a five-minute user data refresh interval.
 */
using System;

namespace Melralix.Settings
{
	public static class AppSettings
	{
		public static double DefaultWindowWidth { get; } = 1266;
		public static double DefaultWindowHeight { get; } = 768;

		public static int SubscriberMinutesLow { get; } = 10;
		public static int SubscriberMinutesVeryLow { get; } = 1;

		public static int MaxSharedTextPasteLength { get; } = 200;
		public static TimeSpan TimeBetweenUserDataRefresh { get; } = TimeSpan.FromMinutes(5);
	}
}
