namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The presets that hold a block's values (a child block's values go with its parent's)
    /// </summary>
    public partial class Block
    {
        #region Private Members

        private readonly PresetList _presets = new PresetList();

        #endregion

        #region Public Properties

        public PresetList Presets
        {
            get { return _presets; }
        }

        /// <summary>
        /// The active preset of highest priority that holds the block; it set the block's values last
        /// </summary>
        public Preset ActivePreset
        {
            get { return PresetManager.FindActivePreset(_presets); }
        }

        #endregion

        #region Internal Methods

        internal void RaiseActivePresetChanged()
        {
            RaisePropertyChanged("ActivePreset");
        }

        #endregion
    }
}
