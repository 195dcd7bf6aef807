/*
 * A shared clock-seeded random source returns integers with both bounds included, hence max+1.
 */
using System;

namespace Helper
{
    public static class Utils
    {
        private static Random random = new Random((int)DateTime.Now.Ticks);
        public static int RandomNumber(int min, int max)
        {
            return random.Next(min, max+1);
        }
    }
}
