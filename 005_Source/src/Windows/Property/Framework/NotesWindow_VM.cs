/*
 * Keeps an editable Text in two-way sync with the config manager's Notes text, in a
 * framework-owned property window. The constructor copies the current model text and then
 * registers an observer, so that whenever the manager reports a change of its Notes property, the
 * model text is pushed into Text. Setting Text raises PropertyChanged and writes back to the
 * model, but only when the model holds a different string.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Framework
{
    public class NotesWindow_VM : BaseProperty_VM
    {
        private ConfigManager _configManager;
        private readonly PropertyObserver<ConfigManager> _observer;
        private string _text;

        public NotesWindow_VM(ConfigManager configManager)
            : base(WINDOW_OWNER.FRAMEWORK)
        {
            this._text = configManager.Notes.Text;

            this._configManager = configManager;

            // The observer is kept in a readonly field so that the registration belongs to this
            // view model. Its handler goes through the Text setter, so the view is notified too.
            this._observer = new PropertyObserver<ConfigManager>(this._configManager)
                .RegisterHandler(n => n.Notes, n => { this.Text = n.Notes.Text; });

            this.HelpTopicID = 1303;
        }

        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                if (value != this._text)
                {
                    this._text = value;
                    this.RaisePropertyChanged("Text");

                    // Comparing with the model first stops a value that has just come from the
                    // model through the observer from being written straight back to it.
                    if (this._text != this._configManager.Notes.Text)
                    {
                        this._configManager.Notes.Text = this._text;
                    }
                }
            }
        }
    }
}
