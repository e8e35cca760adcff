/*
 * Control-mode enumerations for two device types; values are fixed, non-consecutive numbers, and
 * extra names share each value.
 */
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
        /// <summary>
        /// Only 0, 2 and 4 are named; a cast from another int, such as 1, yields an unnamed value.
        /// </summary>
        Select = 2,
        ListOfBools = 4,
        // Halogen (007)'s spellings of the values above
        PAIR_OF_TOGGLES = Select,
        SELECT_WITH_MOMENTARIES = ListOfBools,
        Static = Select,
        Toggle = ListOfBools,
    }

    public enum DR3_CONTROL_MODE
    {
        Disabled = 0,
        /// <summary>
        /// Named values are 0, 3, 5 and 24; SELECT_WITH_BOOLS and Opto equal 3, Toggle 5, and
        /// QUANTITY and Pulse 24.
        /// </summary>
        LevelAndSelect = 3,
        LevelAndListOfBools = 5,
        ListOfLevels = 24,
        // Halogen (007)'s spellings of the values above
        SELECT_WITH_BOOLS = LevelAndSelect,
        SELECT_WITH_MOMENTARIES = LevelAndListOfBools,
        QUANTITY = ListOfLevels,
        Opto = LevelAndSelect,
        Toggle = LevelAndListOfBools,
        Pulse = ListOfLevels,
    };

    #endregion
}
