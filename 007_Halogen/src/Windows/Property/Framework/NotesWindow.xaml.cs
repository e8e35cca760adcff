/*
 * Code-behind for a notes window whose textbox text is bound to a view model and capped at 32000
 * characters. The constructor caches the textbox's Text binding expression, and each handler
 * commits through it explicitly: after a time stamp is inserted, on Enter, and on focus loss.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Prompts;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Framework;

namespace Elsalix.Rooster.View.Windows.Property.Framework
{
    /// <summary>
    /// Interaction logic for NotesWindow.xaml
    /// </summary>
    public partial class NotesWindow
    {
        #region Private Members

        private BindingExpression _textboxBindExp;
        
        #endregion Private Members

        #region Constructors

        public NotesWindow()
        {
            InitializeComponent();
            // MaxLength only limits typing, so text set from code, as the time stamp click does,
            // is checked against the same 32000 separately.
            _textboxNotes.MaxLength = 32000;
            _textboxBindExp = _textboxNotes.GetBindingExpression(TextBox.TextProperty);            
        }

        #endregion Constructors

        #region Event Handlers

        private void _buttonDateTime_Click(object sender, RoutedEventArgs e)
        {
            string dateTimeStampStr = DateTime.Now.ToString() + "\n";            

            // Only a caret past the start gets a leading newline so the stamp begins its own line;
            // at index 0 it is inserted as is.
            if (_textboxNotes.CaretIndex > 0)
            {
                dateTimeStampStr = "\n" + dateTimeStampStr;
            }

            if (_textboxNotes.Text.Length + dateTimeStampStr.Length <= 32000)
            {
                // The caret goes just after the inserted stamp: a caret at 3 and a 22-character
                // stamp put it at 25.
                var caretLocation = _textboxNotes.CaretIndex + dateTimeStampStr.Length;

                _textboxNotes.Text = _textboxNotes.Text.Insert(_textboxNotes.CaretIndex, dateTimeStampStr);
                _textboxNotes.Focus();
                _textboxNotes.Select(caretLocation, 0);
                _textboxBindExp.UpdateSource();
            }
            else
            {
                String notes;

                notes = SH.Format(SH.Get("String.PromptWin.Notes.Config_SizeLimitExceeded_PromptDetail"), 32000);

                PromptManager.ShowPrompt(new NotifyPromptDescriptor(SH.Get("String.PromptWin.Notes.Config_SizeLimitExceeded_Prompt"),
                                                                    notes ), false);
            }
        }

        private void _textboxNotes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Runs in the preview phase, before the key is handled, so the text committed on Enter
            // is the text as it was before the key.
            if (e.Key == Key.Enter)
            {
                _textboxBindExp.UpdateSource();
            }            
        }        
        #endregion Event Handlers

        #region Private Methods

        private void PropertyWindow_LostFocus(object sender, RoutedEventArgs e)
        {              
             _textboxBindExp.UpdateSource();
        }

        #endregion Private Methods        
    }
}
