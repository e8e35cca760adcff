namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An address change the HAL refused
    /// </summary>
    public enum HostIPError
    {
        FailedToAddStaticIP = 0,
        FailedToRemoveStaticIP,
        FailedToEnableDHCP,
        FailedToDisableDHCP
    }
}
