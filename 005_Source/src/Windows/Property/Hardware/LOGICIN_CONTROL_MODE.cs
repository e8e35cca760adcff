/*
 * Control modes where Default is -1 and Boolean is 0, so default(LOGICIN_CONTROL_MODE) is Boolean,
 * not Default.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using System;

#region Using Directives


#endregion

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    #region Enumerations

    public enum LOGICIN_CONTROL_MODE
    {
        Default = -1,
        Boolean = 0,
        Command,
        TwoPosSelect
    }

    #endregion
}
