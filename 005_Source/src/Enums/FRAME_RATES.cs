/*
 * Frame rate choices numbered 0 to 6.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FRAME_RATES
    {
        NTSC_23976 = 0,
        NTSC_24,
        PAL_25,
        NTSC_2997,
        PAL_50,
        NTSC_5994,
        NTSC_60,
    }
}
