using System;
using System.Collections.Generic;

namespace NumerosDeLaSuerteNS.Helpers
{
    /// <summary>
    /// Returns distinct values in [min, max); count 0 gives an empty list.
    /// </summary>
    public static class GeneradorNumeros
    {
        static Random random = new Random();

        /// <summary>
        /// Generates a random List of integers.
        /// </summary>
        /// <param name="count">List size.</param>
        /// <param name="min">Minimum value (inclusive).</param>
        /// <param name="max">Maximum value (exclusive).</param>
        /// <returns>A randomly selected List of integers. Values within the list will be
        /// unique and in random order.</returns>
        public static List<int> GenerateRandom(int count, int min, int max)
        {
            // If max - min overflows to a negative number, the count limit is not checked.
            // Example: min 1, max 46 allows a count of up to 45.
            if ((max <= min) || (count < 0) || (count > (max - min) && (max - min) > 0))
            {  
                // max - min > 0 required to avoid overflow
                throw new ArgumentOutOfRangeException(
                   "Range " + min + " to " + max +
                   " (" + ((long)max - (long)min) + " values), or count " + count + " is illegal");
            }

            // generate count random values.
            HashSet<int> candidates = new HashSet<int>();

            // Each step draws from [min, top]. For count 6, min 1, max 46, top runs from 40 to 45.
            for (int top = max - count; top < max; top++)
            {
                // value sequentially iterates during collisions, eliminating the
                // need to check for more collisions.
                if (!candidates.Add(random.Next(min, top + 1)))
                {
                    // top cannot already be present, because every earlier value was at most top -
                    // 1.
                    candidates.Add(top);
                }
            }

            // load them in to an array
            int[] result = new int[candidates.Count];
            candidates.CopyTo(result);

            // shuffle the results because HashSet has messed
            // with the order, and the algorithm does not produce
            // random-ordered results (e.g. max-1 will never be the first value)
            for (int i = result.Length - 1; i > 0; i--)
            {                
                // k lies in [0, i], as a Fisher-Yates shuffle requires.
                int k = random.Next(i + 1);
                                
                int tmp = result[k];
                result[k] = result[i];
                result[i] = tmp;
                
            }
            return new List<int>(result);
        }



        public static List<int> GenerateRandom(int count)
        {
            // Values fall in 0 to Int32.MaxValue - 1.
            return GenerateRandom(count, 0, Int32.MaxValue);
        }

    }
}
