/*
 * Turns a day count into the label shown on date divider bars.
 */
namespace Melralix.UI.Services
{
    public static class TextUtilities
    {
        public static string GetDateDividerBarText(int value)
        {
            // Zero or negative means today, 1 is yesterday, 2 to 6 give "N days ago", and 7 to 13
            // give "1 week ago".
            if (value <= 0)
            {
                return $"Today";
            }
            if (value == 1)
            {
                return $"Yesterday";
            }
            if(value < 7)
            {
                return $"{value} days ago";
            }
            if(value < 14)
            {
                return $"1 week ago";
            }
            if(value < 35)
            {
                // Integer division rounds down, so 20 gives "2 weeks ago" and 34 gives "4 weeks
                // ago"; 35 and above give "Older".
                return $"{value / 7} weeks ago";
            }
            return $"Older";
        }
    }
}
