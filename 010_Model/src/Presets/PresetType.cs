namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// How a preset is recalled (the message's Preset.PresetType): Boolean and Toggle presets are turned on and off, Command
    /// presets are recalled once, Selector presets are chosen by their preset selector
    /// </summary>
    public enum PresetType
    {
        Boolean = 1,
        Command = 2,
        Selector = 3,
        Toggle = 4
    }
}
