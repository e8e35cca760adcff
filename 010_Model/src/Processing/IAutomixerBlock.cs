namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A gain-sharing automixer other devices' automixers can be cascaded into (Block_VM's cascade inputs)
    /// </summary>
    public interface IAutomixerBlock
    {
        /// <summary>
        /// Another cascade input can be added
        /// </summary>
        bool CanAddCascadeInput { get; }

        /// <summary>
        /// Adds a cascade input: a node group of two pins linked to a device's mix and amplitude audio ports; null if refused
        /// </summary>
        NodeGroup AddCascadeInput(AudioPort mixAudioPort, AudioPort amplitudeAudioPort);

        /// <summary>
        /// Removes a cascade input and frees its audio ports
        /// </summary>
        void RemoveCascadeInput(NodeGroup nodeGroup);
    }
}
