using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The audio ports of a device, inputs first
    /// </summary>
    public class AudioPortList : ObservableCollection<AudioPort>
    {
    }
}
