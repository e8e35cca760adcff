using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Axis for distinguishment between axis type.
    /// </summary>
    public enum PlotsAxis
    {
        X,
        Y
    }

    public enum PlotScales
    {
        /// <summary>
        /// Linear is zero, so a plot without an explicit scale is linear.
        /// </summary>
        Linear,     // Standard X and Y axis
        Log,        // X axis has a base 10 log base
        Octave      // X axis in octaves
    }
}
