using System;

namespace Elsalix.Rooster.View.Utility
{
    /// <summary>
    /// Where a value lies between a minimum and a maximum, as a fraction 0..1 of a linear or a logarithmic taper
    /// </summary>
    public static class TaperHelper
    {
        #region Public Methods

        public static double normalizeFloat_LINEAR(double value, double min, double max)
        {
            // The result is not clamped, and min equal to max divides by zero. Example: 5 in 0..10
            // gives 0.5.
            return (value - min) / (max - min);
        }

        // min and max above zero; a value at or below zero lies below the taper
        public static double normalizeFloat_LOG(double value, double min, double max)
        {
            if (value <= 0.0)
            {
                return double.NegativeInfinity;
            }
            // Example: 100 in 10..1000 gives log 10 / log 100 = 0.5.
            return Math.Log(value / min) / Math.Log(max / min);
        }

        #endregion
    }
}
