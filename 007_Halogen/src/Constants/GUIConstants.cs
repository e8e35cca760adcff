/*
 * Holds shared numeric constants for the view: a minimum list view column width and three fixed
 * control widths.
 */
namespace Elsalix.Rooster.View.Constants
{
    static public class GUIConstants
    {        
        public const int MIN_LISTVIEW_COLUMN_WIDTH = 10;
        public const double PINKNOISE_SWEEP_CONTROL_WIDTH = 420;
        public const double PINKNOISE_RAMP_CONTROL_WIDTH = 240;
        public const double RESOURCE_USAGE_CONTROL_WIDTH = 400;
    }
}
