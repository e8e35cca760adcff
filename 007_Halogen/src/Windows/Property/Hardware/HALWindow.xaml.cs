/*
 * Code-behind for a HAL property window whose DataContext is the passed view model and whose notes
 * textbox is capped at 32000 characters. Its time stamp button inserts the current time at the
 * caret with newlines, or shows a size-limit prompt if the result would pass 32000, and commits
 * through the cached binding expression. On focus loss it commits the notes through saveNotesText.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Prompts;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Interaction logic for HALWindow.xaml
    /// </summary>
    public partial class HALWindow
    {        
        #region Private Members

        private BaseHardwareProperty_VM _baseHardwarePropertyVM;
        private System.Windows.Data.BindingExpression _textboxBindExp;

        #endregion Private Members

        #region Constructors

        public HALWindow(BaseHardwareProperty_VM baseHardwarePropertyVM)
        {
            _baseHardwarePropertyVM = baseHardwarePropertyVM;
            DataContext = _baseHardwarePropertyVM;            
            InitializeComponent();
            _textboxNotes.MaxLength = 32000;
            // Read after InitializeComponent, which creates the textbox and its Text binding;
            // every commit in this window goes through this expression.
            _textboxBindExp = _textboxNotes.GetBindingExpression(TextBox.TextProperty);            
        }

        #endregion Constructors

        #region Event Handlers

        private void _buttonDateTime_Click(object sender, RoutedEventArgs e)
        {
            string dateTimeStampStr = DateTime.Now.ToString() + "\n";            

            if (_textboxNotes.CaretIndex > 0)
            {
                dateTimeStampStr = "\n" + dateTimeStampStr;
            }

            // Checks the full result against 32000 because text set from code is not held back by
            // MaxLength; the stamp is inserted whole or not at all, never cut short.
            if (_textboxNotes.Text.Length + dateTimeStampStr.Length <= 32000)
            {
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

        #endregion Event Handlers

        private void PropertyWindow_LostFocus(object sender, RoutedEventArgs e)
        {
            saveNotesText();
        }

        private void saveNotesText()
        {
            // The commit runs as a callback passed to PresentationHelper.ShowBusyCursor.
            PresentationHelper.ShowBusyCursor(() =>
            {
                _textboxBindExp.UpdateSource();
            });
        }
    }
}
