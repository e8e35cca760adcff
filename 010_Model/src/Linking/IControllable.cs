using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Something a control link can join: a block parameter, a control's value, a preset's or a preset selector's parameter
    /// </summary>
    public interface IControllable : INotifyPropertyChanged
    {
        /// <summary>
        /// The active link of highest priority among the links it is in, which sets its value; null when none
        /// </summary>
        Link ActiveLink { get; }

        /// <summary>
        /// What holds it: a Block, a Control, a Preset or a PresetSelector
        /// </summary>
        object Parent { get; }

        string ParentName { get; }

        string Name { get; }

        /// <summary>
        /// The links it is in
        /// </summary>
        ObservableCollection<Link> ControlLinks { get; }

        bool IsReadOnly { get; }

        bool IsDynamicSelector { get; }

        ControlLinkType LinkType { get; }

        /// <summary>
        /// A new link can join this and the other
        /// </summary>
        bool CanCreateLink(IControllable controllable);
    }
}
