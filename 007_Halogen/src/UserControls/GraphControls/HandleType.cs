using System;
using System.Windows;
using System.Windows.Controls;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Prompts;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{   
    /// <summary>
    /// Handle Type for distinguishment between Type of HandleControl.
    /// </summary>
    public enum HandleType
    {
        /// <summary>
        /// DEFAULT is zero, so a handle whose type is never set reads as DEFAULT.
        /// </summary>
        DEFAULT,
        TARGET,
        THRESHOLD,
        RATIO,
        DEPTH,
        GAIN,
        FREQUENCY,
        GAIN_FREQUENCY,
        BANDWIDTH_LEFT,
        BANDWIDTH_RIGHT
    }    
}
