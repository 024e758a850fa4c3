/*
 * Gives every int a Clamp that bounds it to the inclusive range from Min to Max.
 */
namespace System
{
    public static class IntExtension
    {
        public static int Clamp(this int value, int Min, int Max)
        {
            // For example, 7 with Min 0 and Max 5 fails this test and then returns Max, 5, while a
            // value of -2 returns 0 here.
            if (value < Min)
            {
                return Min;
            }
            if (value > Max)
            {
                return Max;
            }
            return value;
        }
    }
}
