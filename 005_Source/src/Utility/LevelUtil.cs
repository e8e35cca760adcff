/*
 * Holds the display-precision limits (0 to 6 decimal places) and the fixed-point format strings
 * indexed by precision. It also has a helper that shifts a precision by the unit-change scaler
 * from ParamUnitsParser.
 */
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    internal class LevelUtil
    {
        public static readonly uint MinDisplayPrecision = 0;
        public static readonly uint MaxDisplayPrecision = 6;

        //format strings are enirely based on precision setting not values
        //    FO|F1|F2|F3|F4|F5|F6...
        public static readonly string[] NumberDisplayFormatString = new string[]{
            "F0",
            "F1",
            "F2",
            "F3",
            "F4",
            "F5",
            "F6",
            };

        public static uint ScaledDisplayPrecision(SYSTEMLEVEL_UNITS baseUnits, uint baseDisplayPrecision, SYSTEMLEVEL_UNITS scaledUnits)
        {
            // The result is the base precision plus the scaler, capped at MaxDisplayPrecision. For
            // example, a raw value of 8 returns 6, so the result stays a valid index into
            // NumberDisplayFormatString.
            uint rawScaledPrecision = baseDisplayPrecision + (uint)ParamUnitsParser.PrecisionScaler(baseUnits, scaledUnits);
            uint scaledPrecision = (rawScaledPrecision < MinDisplayPrecision) ? MinDisplayPrecision : rawScaledPrecision;
            scaledPrecision = (rawScaledPrecision > MaxDisplayPrecision) ? MaxDisplayPrecision : rawScaledPrecision;
            return scaledPrecision;
        }
    }
}
