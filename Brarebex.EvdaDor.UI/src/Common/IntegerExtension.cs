/*
 * Converts finished items into a rounded whole percentage of the total, capped at 100; 1 of 3
 * gives 33, and 0 of 0 gives 0.
 */
using System;

namespace Brarebex.EvdaDor.UI.Common
{
    public static class IntegerExtension
    {
        public static int CalculatePercentage(this int progressedItems, int totalItems)
        {
            if (progressedItems == 0)
            {
                return 0;
            }
            return (int)Math.Min(Math.Round(progressedItems * 100D / totalItems), 100D);
        }
    }
}
