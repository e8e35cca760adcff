using Elsalix.Rooster.Model;
using Elsalix.Rooster.Model.Parameters.Hardware;
using Elsalix.Rooster.Model.Resources;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.PropertyPanel;
using Elsalix.Rooster.ViewModel.PropertyPanel.Hardware;
using System;

#region Using Directives

using Elsalix.Rooster.Resources;

#endregion

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    #region Enumerations

    public enum RELAYOUT_CONTROL_MODE
    {
        Boolean = 0,
        TwoPosSelect
    }

    #endregion
}
