namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Whether the model is connected to a HAL
    /// </summary>
    public enum ConnectionStatus
    {
        DisconnectPressed = 0,
        Connected
    }
}
