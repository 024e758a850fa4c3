/*
 * Finds UI text in the application's resources, using the name of the Names member as the key.
 */
using System.Windows;

namespace Melralix.UI.Localization;

/// <summary>
/// This class is used by items in the UI to get the string that corresponds to the name given.
/// </summary>
public static class Localization
{
	/// <summary>
	/// Gets a string that corresponds to its name from resource dictionary.
	/// </summary>
	/// <param name="name">The given name of the string.</param>
	/// <returns>The string corresponding to the given name.</returns>
	public static string GetString(Names name)
	{
		if (Application.Current?.TryFindResource(name.ToString()) is string result)
		{
			return result;
		}

		// Reached when there is no current Application, the key is absent, or the resource is not
		// a string.
		return "";
	}
}
