using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

using Model = Elsalix.Rooster.Model;
using ViewModel = Elsalix.Rooster.ViewModel;

#region Using Directives


#endregion

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    #region Enumerations

    public enum DR2_CONTROL_MODE
    {
        Disabled = 0,
        Select = 2,
        ListOfBools = 4,
    }

    public enum DR3_CONTROL_MODE
    {
        Disabled = 0,
        LevelAndSelect = 3,
        LevelAndListOfBools = 5,
        ListOfLevels = 24,
    };

    #endregion
}
