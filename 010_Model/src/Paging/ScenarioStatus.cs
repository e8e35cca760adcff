namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// How many of a scenario's zones are being paged: none (ready), some (caution) or all (busy)
    /// </summary>
    public enum ScenarioStatus
    {
        Ready,
        Caution,
        Busy
    }
}
