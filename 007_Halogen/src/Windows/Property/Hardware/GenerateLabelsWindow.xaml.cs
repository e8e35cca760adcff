/*
 * Handles two input details of the label-generation window: selecting a textbox's text on focus,
 * and switching the layout's visual state to match the chosen label color.
 */
#region Using Directives
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property;

#endregion

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    public partial class GenerateLabelsWindow 
    {
        #region Constructors

        public GenerateLabelsWindow() 
        {
            InitializeComponent();
        }
        #endregion

        #region Control Event Handlers
        // Selects all text on the current textbox
        private void textboxLocation_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) 
        {
            (sender as TextBox).SelectAll();
        }

        // update the color of the label
        private void comboboxLabelColor_SelectionChanged(object sender, SelectionChangedEventArgs e) 
        {
            // The state name is the view model's LabelColor as a string, so LayoutRoot needs a
            // visual state with exactly that name. Passing false skips transitions.
            VisualStateManager.GoToElementState(LayoutRoot, 
                (DataContext as GenerateLabelsWindow_VM).LabelColor.ToString(), false);
        }
        #endregion
    }
}
