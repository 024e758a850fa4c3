/*
 * Adds a double Clamp that returns Min below the range, Max above it, and the value otherwise.
 */
namespace System
{
    public static class DoubleExtension
    {
        public static double Clamp(this double value, double Min, double Max)
        {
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
