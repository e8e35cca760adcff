using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// What a link needs of a controllable: its value seen as a level (0 to 1), a boolean, a selection or a command
    /// </summary>
    internal interface ILinkParticipant : IControllable
    {
        /// <summary>
        /// It may be joined to a link at all
        /// </summary>
        bool IsLinkable { get; }

        /// <summary>
        /// The object whose deletion ends its part in links
        /// </summary>
        ObservableObject Owner { get; }

        /// <summary>
        /// The property it raises when its value changes
        /// </summary>
        string ValuePropertyName { get; }

        float LinkLevel { get; set; }

        bool LinkBoolean { get; set; }

        int LinkSelection { get; set; }

        /// <summary>
        /// Its value now says that the command was given
        /// </summary>
        bool IsCommandAsserted { get; }

        void FireCommand();

        /// <summary>
        /// How many selections it has; 0 where the link gives them
        /// </summary>
        int SelectionCount { get; }

        string SelectionName(int index);

        /// <summary>
        /// Works out its active link again; true when it changed
        /// </summary>
        bool RefreshActiveLink();
    }
}
