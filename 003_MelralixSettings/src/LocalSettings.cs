/*
 * Loads, holds and saves the user's settings as JSON in a folder under the application data
 * directory. LoadSettings must run before Settings or LastViewedMissedCalls are used, since both
 * dereference the static Settings object. A missing or unreadable file is replaced by defaults,
 * which are written straight back. Saves write a temporary file and then copy it over the real
 * one, with the shared serializer also serving as the lock around file access. Per-user values are
 * stored as lists keyed by user name and go through the generic get and set helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Melralix.Settings
{
	public class LocalSettings
	{
		private const string FILE_NAME = "UserSettings.json";
		private const string TEMP_FILE_NAME = "TempUserSettings.json";
		private const string FOLDER_NAME = "SLi";

		/// <summary>
		/// Besides serializing, this instance is the lock object around every settings file read
		/// and write.
		/// </summary>
		private static readonly DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(UserSettings));

		/// <summary>
		/// Null until GetSettingsPath first builds and caches the path.
		/// </summary>
		private static string userSettingsFilePath;
		private static string tempUserSettingsFilePath;

		public static UserSettings Settings { get; set; }
		public static long LastViewedMissedCalls
		{
			get => GetUserSpecificSetting(Settings.LastViewedMissedCalls, 0);
			set => SetUserSpecificSetting(Settings.LastViewedMissedCalls, value);
		}

		/// <summary>
		/// Returns the first entry whose UserName matches the current user, or defaultValue when
		/// the current user name is null or no entry matches.
		/// </summary>
		public static T GetUserSpecificSetting<T>(List<UserSpecificSetting<T>> settings, T defaultValue)
		{
			if (Settings.UserName == null)
				return defaultValue;
			var setting = settings.FirstOrDefault(x => x.UserName == Settings.UserName);
			return setting == null ? defaultValue : setting.Setting;
		}
		/// <summary>
		/// Updates the first matching entry or appends a new one, and does nothing while UserName
		/// is null. Changes stay in memory until SaveSettings runs.
		/// </summary>
		public static void SetUserSpecificSetting<T>(List<UserSpecificSetting<T>> settings, T value)
		{
			if (Settings.UserName == null)
				return;
			var setting = settings.FirstOrDefault(x => x.UserName == Settings.UserName);
			if (setting == null)
				settings.Add(new UserSpecificSetting<T>(value, Settings.UserName));
			else
				setting.Setting = value;
		}

		public static void LoadSettings()
		{
			var path = GetUserSettingsPath();
			if (File.Exists(path))
			{
				try
				{
					lock (serializer)
					{
						using (var stream = new FileStream(path, FileMode.Open))
						{
							Settings = serializer.ReadObject(stream) as UserSettings;
						}
					}

					// A file that lacks these members deserializes them as null, so they are
					// filled in here, before later code dereferences them.
					SetDefaultIfNull(nameof(UserSettings.LastViewedMissedCalls), new List<UserSpecificSetting<long>>());
					SetDefaultIfNull(nameof(UserSettings.UserName), "");
				}
				catch (Exception)
				{
					// Any read or deserialization failure replaces the settings with defaults and
					// overwrites the file.
					CreateDefaultSettings();
				}
			}
			else
				CreateDefaultSettings();
		}

		public static void SaveSettings()
		{
			try
			{
				// Holding the lock keeps a save from interleaving with a load or another save.
				lock (serializer)
				{
					var folderPath = GetSettingsFolderPath();

					if (!Directory.Exists(folderPath))
						Directory.CreateDirectory(folderPath);

					var tempPath = GetTempUserSettingsPath();

					using (var stream = new FileStream(tempPath, FileMode.Create))
					{
						serializer.WriteObject(stream, Settings);
					}

					// The real file is only replaced after the temporary file has been fully
					// written, so a failed write leaves the previous settings in place.
					File.Copy(tempPath, GetUserSettingsPath(), true);
					File.Delete(tempPath);
				}
			}
			catch (Exception)
			{
			}
		}

		public static void CreateDefaultSettings()
		{
			Settings = new UserSettings
			{
				UserName = "",
				LastViewedMissedCalls = new List<UserSpecificSetting<long>>(),
			};
			// Persists the defaults at once, so the next load finds a readable file.
			SaveSettings();
		}

		private static string GetSettingsPath(string fileName, ref string filePath)
		{
			// Builds the path on the first call and returns the cached value after that.
			if (string.IsNullOrEmpty(filePath))
				filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FOLDER_NAME, fileName);
			return filePath;
		}
		private static string GetUserSettingsPath()
		{
			return GetSettingsPath(FILE_NAME, ref userSettingsFilePath);
		}
		private static string GetTempUserSettingsPath()
		{
			return GetSettingsPath(TEMP_FILE_NAME, ref tempUserSettingsFilePath);
		}

		private static string GetSettingsFolderPath()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FOLDER_NAME);
		}

		/// <summary>
		/// Reads and writes the named property by reflection, saving immediately whenever it fills
		/// in a default.
		/// </summary>
		private static void SetDefaultIfNull<T>(string name, T defaultValue)
		{
			if (Settings.GetType().GetProperty(name).GetValue(Settings) == null)
			{
				Settings.GetType().GetProperty(name).SetValue(Settings, defaultValue);
				SaveSettings();
			}
		}
	}

	[DataContract]
	public class UserSettings
	{
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public List<UserSpecificSetting<long>> LastViewedMissedCalls { get; set; }

		[DataMember]
		public string CameraDeviceID { get; set; }
		[DataMember]
		public string MicrophoneDeviceID { get; set; }
		[DataMember]
		public string SpeakerDeviceID { get; set; }
		[DataMember]
		public bool VideoPrivacy { get; set; }
		[DataMember]
		public string DefaultURL { get; set; }
		[DataMember]
		public bool CaptureWidescreen { get; set; } = true;
		[DataMember]
		public int MaxCaptureLines { get; set; } = 720;

		// Deserializing runs no initializer, so a file without these members still gets their defaults.
		[OnDeserializing]
		private void SetDefaults(StreamingContext context)
		{
			CaptureWidescreen = true;
			MaxCaptureLines = 720;
		}
	}

	[DataContract]
	public class UserSpecificSetting<T>
	{
		[DataMember]
		public T Setting { get; set; }
		[DataMember]
		public string UserName { get; set; }

		public UserSpecificSetting(T setting, string userName)
		{
			Setting = setting;
			UserName = userName;
		}
	}

	public enum ProductName
	{
		Unknown,
		ntouch,
		BravoTor,
		ContactScotland,
	}
}
