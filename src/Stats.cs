using System;

namespace Belrilin
{
    /// <summary>
    /// Small statistics and number checks.
    /// </summary>
    public static class Stats
    {
        /// <summary>
        /// True when s is a whole number greater than 0 (or equal to 0 when bAllowZero), written
        /// with digits only.
        /// </summary>
        public static bool isPositiveInteger(string s, bool bAllowZero)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return bAllowZero || s.TrimStart('0') != "";
        }

        /// <summary>
        /// Median: the middle value, or the mean of the two middle values for an even count. The
        /// array is not changed.
        /// </summary>
        public static float median(float[] af)
        {
            float[] afSorted = (float[])af.Clone();
            Array.Sort(afSorted);
            int n = afSorted.Length;
            return n % 2 == 1 ? afSorted[n / 2] : (afSorted[n / 2 - 1] + afSorted[n / 2]) / 2f;
        }

        /// <summary>
        /// Median: the middle value, or the mean of the two middle values for an even count. The
        /// array is not changed.
        /// </summary>
        public static double median(double[] ad)
        {
            double[] adSorted = (double[])ad.Clone();
            Array.Sort(adSorted);
            int n = adSorted.Length;
            return n % 2 == 1 ? adSorted[n / 2] : (adSorted[n / 2 - 1] + adSorted[n / 2]) / 2d;
        }
    }
}
