/*
 * Holds the configuration's notes text, which is never null: a null becomes an empty string both
 * at construction and on set. Each change is written through the configuration manager before
 * listeners are told.
 */
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's notes
    /// </summary>
    public class Notes : ObservableObject
    {
        #region Private Members

        private readonly ConfigManager _configManager;
        private string _text;

        #endregion

        internal Notes(ConfigManager configManager, string text)
            : base(false)
        {
            _configManager = configManager;
            _text = text ?? string.Empty;
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value ?? string.Empty;
                    // The normalised text is what gets stored.
                    _configManager.Write(db => db.UpdateNotes(_text));
                    RaisePropertyChanged("Text");
                }
            }
        }
    }
}
