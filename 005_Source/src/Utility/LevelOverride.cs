/*
 * Immutable value holder for a level override: its mode, threshold, the text used as the override
 * value and a limit format string, all fixed by the constructor because every setter is private.
 */
namespace Elsalix.Rooster.ViewModel.Utility
{
    public class LevelOverride
    {
        public LevelOverride(LevelOverrideMode mode, float threshold, string overrideValueString, string limitFormatString)
        {
            this.Mode = mode;
            this.Threshold = threshold;
            this.OverrideValueString = overrideValueString;
            this.LimitFormatString = limitFormatString;
        }

        public LevelOverrideMode Mode { get; private set; }

        public float Threshold { get; private set; }

        public string OverrideValueString { get; private set; }

        public string LimitFormatString { get; private set; }
    }
}
