using System;
using System.Windows;

namespace Memory4Fun.Utility
{
    /// <summary>
    /// Holds one Random shared by the whole app, so repeated calls do not get the same time-seeded
    /// sequence.
    /// </summary>
    public sealed class Utils
    {
        private static Random _Random;
        private static readonly Utils utils;

        static Utils()
        {
            utils = new Utils();
            _Random = new Random();
        }

        private Utils()
        { }

        public static Utils GetInstance()
        {
            return utils;
        }

        /// <summary>
        /// Returns the next random number from the static Random instance
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int Next(int min, int max)
        {
            // Min is inclusive and max exclusive, so Next(0, 4) returns 0 to 3; max less than min
            // throws.
            return _Random.Next(min, max);
        }

    }
}
