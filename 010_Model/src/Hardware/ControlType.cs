namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Type of a control (the catalogue's ControlTypeID)
    /// </summary>
    public enum ControlType
    {
        Boolean = 1,
        Command,
        Selector,
        Level
    }
}
