namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// How a lit LedLightControl behaves
    /// </summary>
    public enum LED_BEHAVIOR
    {
        Solid = 0,
        Blinking
    }
}
