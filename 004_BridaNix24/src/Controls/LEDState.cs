namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// State of a LED
    /// </summary>
    public enum LEDState
    {
        OFF = 0,
        SOLID
    }
}
