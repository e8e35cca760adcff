using Elsalix.Rooster.ViewModel.Constants;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    //
    // Summary:
    //     Help topics of the hardware property windows
    public static class HelpTopicIdDef
    {
        // Topic 'RAD Properties'
        public const int Hardware_SBRLED = HelpConstants.CSHID_REFERENCE_UI_RADPROPERTIES;
        // Topic 'HAL Properties'
        public const int Hardware_HALHost = HelpConstants.CSHID_REFERENCE_UI_HALPROPERTIES;
    }
}
