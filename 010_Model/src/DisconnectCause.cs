namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Why the connection to the HAL ended
    /// </summary>
    public enum DisconnectCause
    {
        UserRequested = 0,
        ConnectionLost,
        RestartingForProc
    }
}
