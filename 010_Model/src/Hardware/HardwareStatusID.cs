namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Hardware state of a HAL
    /// </summary>
    public enum HardwareStatusID
    {
        NonApplicable = 0,
        DeviceConnected,
        RemoteFWUpdateActive
    }
}
