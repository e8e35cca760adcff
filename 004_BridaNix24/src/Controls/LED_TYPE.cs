namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// What a LedLightControl shows, which sets its colour
    /// </summary>
    public enum LED_TYPE
    {
        Default = 0,
        Green,
        Locate,
        OK,
        Signal,
        AES3Lock,
        Link,
        RADStatus_Green,
        Warning,
        Conductor,
        Error,
        Overload,
        RADStatus_Red
    }
}
