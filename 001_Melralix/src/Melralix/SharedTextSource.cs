/*
 * Origin of shared text, numbered from 1: keyboard or saved text.
 */
namespace Melralix
{
	public enum SharedTextSource
	{
		Keyboard = 1,
		SavedText
	};
};
