namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Kind of a control link and of what it can join (the message's Link.LinkType, the catalogue's ControlTypeID);
    /// both spellings the view models use are here
    /// </summary>
    public enum ControlLinkType
    {
        NONE = 0,
        BOOLEAN = 1,
        COMMAND = 2,
        SELECTOR = 3,
        LEVEL = 4,

        Boolean = BOOLEAN,
        Command = COMMAND,
        Select = SELECTOR,
        Level = LEVEL
    }
}
