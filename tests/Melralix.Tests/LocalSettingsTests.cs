/*
 * Each test points XDG_CONFIG_HOME at its own new temp folder and sets the static path fields of
 * LocalSettings back to null, so the settings file is looked for under that folder and not under
 * one left from an earlier test. Dispose puts back the earlier variable, clears the path fields
 * and the loaded Settings again, and deletes the folder. The tests cover a save and load round
 * trip, defaults after a missing, truncated or empty file, defaults for members an old file lacks,
 * and the per-user LastViewedMissedCalls value.
 */
using System;
using System.IO;
using System.Reflection;
using Melralix.Settings;
using Xunit;

namespace Melralix.Tests
{
	/// <summary>
	/// The environment variable and the static LocalSettings state belong to the whole process, so
	/// xUnit must not run this collection in parallel with others.
	/// </summary>
	[CollectionDefinition("LocalSettings", DisableParallelization = true)]
	public class LocalSettingsCollection
	{
	}

	[Collection("LocalSettings")]
	public class LocalSettingsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own folder; the "N"
		/// format gives the GUID as 32 hex digits without hyphens.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "h5-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read before the constructor overwrites it. If it was unset this is null, and Dispose
		/// then removes the variable again instead of setting it.
		/// </summary>
		private readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		/// <summary>
		/// The tests expect LocalSettings to keep its file at this path under the config home.
		/// </summary>
		private string FilePath => Path.Combine(root, "SLi", "UserSettings.json");

		public LocalSettingsTests()
		{
			Directory.CreateDirectory(root);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
			// This has to come after the variable is set, so that any path worked out later uses
			// the new folder.
			ResetPathCache();
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
			ResetPathCache();
			// Clearing the static settings means the next test does not start with values loaded
			// here.
			LocalSettings.Settings = null;
			// The delete is recursive, so the settings folder and its files go too.
			Directory.Delete(root, true);
		}

		private static void ResetPathCache()
		{
			// If either field is missing, GetField returns null and SetValue throws, which fails
			// every test at construction.
			foreach (var name in new[] { "userSettingsFilePath", "tempUserSettingsFilePath" })
				typeof(LocalSettings).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		private void WriteFile(string json)
		{
			// Tests can write the file before LocalSettings has made its subfolder.
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, json);
		}

		[Fact]
		public void SavedSettingsLoadAgain()
		{
			LocalSettings.CreateDefaultSettings();
			var s = LocalSettings.Settings;
			s.UserName = "anna";
			s.CameraDeviceID = "cam";
			s.MicrophoneDeviceID = "mic";
			s.SpeakerDeviceID = "spk";
			s.VideoPrivacy = true;
			s.DefaultURL = "https://example.test";
			s.CaptureWidescreen = false;
			s.MaxCaptureLines = 480;
			// The static property stores the value for the current user name, which was set just
			// above.
			LocalSettings.LastViewedMissedCalls = 1234;
			LocalSettings.SaveSettings();

			// Clearing the in-memory copy makes LoadSettings read the values back from disk.
			LocalSettings.Settings = null;
			LocalSettings.LoadSettings();

			s = LocalSettings.Settings;
			Assert.Equal(("anna", "cam", "mic", "spk", true), (s.UserName, s.CameraDeviceID, s.MicrophoneDeviceID, s.SpeakerDeviceID, s.VideoPrivacy));
			Assert.Equal(("https://example.test", false, 480), (s.DefaultURL, s.CaptureWidescreen, s.MaxCaptureLines));
			Assert.Equal(1234, LocalSettings.LastViewedMissedCalls);
			// The temporary file used while saving must not be left behind once the save is done.
			Assert.False(File.Exists(Path.Combine(root, "SLi", "TempUserSettings.json")));
		}

		/// <summary>
		/// Null writes no file at all, the second value is truncated JSON, and the third is an
		/// empty file.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("{\"UserName\":")]
		[InlineData("")]
		public void MissingOrCorruptFileGivesDefaultsAndRewritesFile(string content)
		{
			if (content != null)
				WriteFile(content);

			LocalSettings.LoadSettings();

			var s = LocalSettings.Settings;
			Assert.Equal("", s.UserName);
			// The list must be empty, not null.
			Assert.Empty(s.LastViewedMissedCalls);
			Assert.Equal((true, 720, false, null), (s.CaptureWidescreen, s.MaxCaptureLines, s.VideoPrivacy, s.CameraDeviceID));

			// The second load reads the file that the first load wrote back, so the rewritten file
			// has to parse with a list in it.
			LocalSettings.Settings = null;
			LocalSettings.LoadSettings();
			Assert.NotNull(LocalSettings.Settings.LastViewedMissedCalls);
		}

		[Fact]
		public void OldFileGetsDefaultsForMissingMembers()
		{
			// An older file holding only two members.
			WriteFile("{\"CameraDeviceID\":\"cam\",\"CaptureWidescreen\":false}");

			LocalSettings.LoadSettings();

			var s = LocalSettings.Settings;
			// Members missing from the file take their defaults, and the two members in the file
			// keep their values.
			Assert.Equal(("", "cam", false, 720), (s.UserName, s.CameraDeviceID, s.CaptureWidescreen, s.MaxCaptureLines));
			Assert.Empty(s.LastViewedMissedCalls);
			// Loading rewrites the file with the full set of members.
			Assert.Contains("LastViewedMissedCalls", File.ReadAllText(FilePath));
		}

		/// <summary>
		/// The static property reads and writes the entry in Settings.LastViewedMissedCalls whose
		/// user matches Settings.UserName. For example, 5 is stored for the first user, the second
		/// user reads 0, and then 7 and 8 replace each other, so after switching back the values
		/// are 5 and 8 with only two entries.
		/// </summary>
		[Fact]
		public void LastViewedMissedCallsIsKeptPerUser()
		{
			LocalSettings.CreateDefaultSettings();
			LocalSettings.Settings.UserName = "anna";
			LocalSettings.LastViewedMissedCalls = 5;
			LocalSettings.Settings.UserName = "ben";
			Assert.Equal(0, LocalSettings.LastViewedMissedCalls);
			LocalSettings.LastViewedMissedCalls = 7;
			LocalSettings.LastViewedMissedCalls = 8;

			LocalSettings.Settings.UserName = "anna";
			Assert.Equal(5, LocalSettings.LastViewedMissedCalls);
			LocalSettings.Settings.UserName = "ben";
			Assert.Equal(8, LocalSettings.LastViewedMissedCalls);
			Assert.Equal(2, LocalSettings.Settings.LastViewedMissedCalls.Count);
		}

		/// <summary>
		/// With UserName null, an existing entry for a null user is ignored when reading, and
		/// setting a value adds no entry.
		/// </summary>
		[Fact]
		public void LastViewedMissedCallsWithoutUserNameIsDefaultAndNotStored()
		{
			LocalSettings.CreateDefaultSettings();
			LocalSettings.Settings.LastViewedMissedCalls.Add(new UserSpecificSetting<long>(9, null));
			LocalSettings.Settings.UserName = null;

			LocalSettings.LastViewedMissedCalls = 5;

			Assert.Equal(0, LocalSettings.LastViewedMissedCalls);
			Assert.Single(LocalSettings.Settings.LastViewedMissedCalls);
		}
	}
}
