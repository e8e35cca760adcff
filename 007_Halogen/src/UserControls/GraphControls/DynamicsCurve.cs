using System;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// The kinds of dynamics transfer curves the dynamics graph controls draw.
    /// </summary>
    public enum DynamicsCurveKind
    {
        Compressor,
        Expander,
        Gate,
        Ducker
    }

    /// <summary>
    /// Static transfer curves (input level to output level, in dB) of the dynamics blocks, on a plot that
    /// runs from <see cref="Floor"/> to 0 dB on both axes. Pure maths: no WPF types.
    /// </summary>
    public static class DynamicsCurve
    {
        public const double Floor = -100.0;

        /// <summary>
        /// Computes the corner points of the curve. xs/ys receive the points, stroke whether the segment
        /// leading to each point is drawn.
        /// Compressor: unity below threshold, slope 1/ratio above.
        /// Expander: unity above threshold, slope ratio below.
        /// Gate: unity above threshold, attenuated by depth below (a vertical step at the threshold).
        /// Ducker: x is the side-chain level, y the program gain: 0 dB below threshold, depth above.
        /// </summary>
        public static void Compute(DynamicsCurveKind kind, double threshold, double ratio, double depth,
            out double[] xs, out double[] ys, out bool[] stroke)
        {
            threshold = clamp(threshold, Floor, 0.0);
            if (ratio < 1.0 || double.IsNaN(ratio))
                ratio = 1.0;
            double attenuation = -Math.Abs(depth);

            switch (kind)
            {
                case DynamicsCurveKind.Compressor:
                    xs = new[] { Floor, threshold, 0.0 };
                    ys = new[] { Floor, threshold, threshold - threshold / ratio };
                    break;

                case DynamicsCurveKind.Expander:
                    {
                        double yAtFloor = threshold + (Floor - threshold) * ratio;
                        if (yAtFloor < Floor)
                            xs = new[] { threshold + (Floor - threshold) / ratio, threshold, 0.0 };
                        else
                            xs = new[] { Floor, threshold, 0.0 };
                        ys = new[] { Math.Max(yAtFloor, Floor), threshold, 0.0 };
                        break;
                    }

                case DynamicsCurveKind.Gate:
                    xs = new[] { Math.Min(Floor - attenuation, threshold), threshold, threshold, 0.0 };
                    ys = new[] { Math.Max(Floor + attenuation, Floor), Math.Max(threshold + attenuation, Floor), threshold, 0.0 };
                    break;

                default: // Ducker
                    double duck = Math.Max(attenuation, Floor);
                    xs = new[] { Floor, threshold, threshold, 0.0 };
                    ys = new[] { 0.0, 0.0, duck, duck };
                    break;
            }

            stroke = new bool[xs.Length];
            for (int k = 0; k < stroke.Length; k++)
                stroke[k] = true;
        }

        private static double clamp(double value, double min, double max)
        {
            if (double.IsNaN(value))
                return max;
            return Math.Min(Math.Max(value, min), max);
        }
    }
}
