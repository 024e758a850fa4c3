/*
 * Loads XAML resource dictionaries from the source tree and checks their keys. Keys walks up from
 * the test output folder to the one holding the solution file, then gathers the x:Key of each
 * top-level element in a theme file along with the keys of every merged dictionary, followed
 * recursively by file name. The tests compare the string keys with the Names enum and check that
 * each theme holds the keys looked up in code.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melralix.UI.Localization;
using Xunit;

namespace Melralix.Tests
{
	public class ThemeTests
	{
		private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

		private static string[] Keys(string theme)
		{
			string folder = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(folder, "Melralix.sln")))
				folder = Path.GetDirectoryName(folder);
			XElement root = XDocument.Load(Path.Combine(folder, "005_BravoTor", "src", "Themes", theme)).Root;
			// Nested elements named like the root are merged dictionaries. Only the file name of
			// their Source is kept, so every merged file is expected in the same Themes folder.
			string[] merged = root.Descendants(root.Name).Select(d => (string)d.Attribute("Source")).Where(s => s != null).SelectMany(s => Keys(Path.GetFileName(s))).ToArray();
			// Only direct children of the root count, so keys on deeper elements are not
			// collected.
			return root.Elements().Select(e => (string)e.Attribute(Xaml + "Key")).Where(k => k != null).Concat(merged).ToArray();
		}

		[Fact]
		public void EveryNameHasItsText()
		{
			// Both sides are sorted and compared item by item, so an extra key, a missing key or a
			// duplicate fails the test.
			Assert.Equal(Enum.GetNames(typeof(Names)).OrderBy(n => n), Keys("Strings.xaml").OrderBy(k => k));
		}

		[Theory]
		[InlineData("BravoTor.xaml")]
		[InlineData("BravoTorHC.xaml")]
		public void ThemeHoldsEveryKeyTheCodeLooksUp(string theme)
		{
			string[] lookedUp =
			{
				"SeparatorDT", "DirectoryListItemDT", "CallHistoryListItemDT", "ContactListItemDT", "SignMailListItemDT", "DirectoryButtonDT",
				"DarkBrush", "ButtonStandardBackground", "DarkBackgroundBrush", "ThemeStatusFrameForeground", "ThemeRemoteFrameBackground",
				"ThemeStatusFrameBorderThickness", "ThemeStatusFrameBackground",
				"AppLogoIconCT", "CameraErrorIconCT", "CameraOffIconCT", "EvroTixFullLogoIconCT", "PhoneAndClockIconCT", "NoneIconCT"
			};
			// Except leaves only the listed keys that the theme lacks; extra keys in the theme are
			// allowed.
			Assert.Empty(lookedUp.Except(Keys(theme)));
		}
	}
}
