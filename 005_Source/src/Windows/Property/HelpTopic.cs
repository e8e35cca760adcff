using Elsalix.Rooster.ViewModel.Constants;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    //
    // Summary:
    //     Help topics of the processing windows
    public static class HelpTopic
    {
        // Topic 'System Resources Dialog Box'
        public const int RO_USING_RESOURCE_USAGE_WINDOW = HelpConstants.CSHID_REFERENCE_UI_SYSTEMRESOURCESDIALOGBOX;
    }
}
