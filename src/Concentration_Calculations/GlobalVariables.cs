/*
 * Static fields shared across the whole app, which any code can read or overwrite.
 */
using Android.App;

namespace Concentration_Calculations
{
   public static class GlobalVariables
    {
        public static string Global1 = "Hello";
        public static string Global2 = "World";

        public static int conscalcfocus = 1;
        public static int hldconscalcfocus = 1;
        /// <summary>
        /// Three slots, each zero until assigned; indexes above 2 throw.
        /// </summary>
        public static int[] focuses = new int[3];

    }
}
