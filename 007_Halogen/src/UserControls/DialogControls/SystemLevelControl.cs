using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
    /// <summary>
    /// Edits a SystemLevel_VM (its DataContext): a text box showing ScaledDisplayValue, committed through
    /// UpdateScaledValue on Enter or when focus leaves, with decrement/increment buttons bound to its commands.
    /// </summary>
    public class SystemLevelControl : UserControl
    {
        private readonly TextBox textboxValue;

        public SystemLevelControl()
        {
            textboxValue = new TextBox { MinWidth = 60 };
            // OneWay: typing never writes to the view model; text reaches it only through
            // UpdateScaledValue in commit.
            textboxValue.SetBinding(TextBox.TextProperty, new Binding("ScaledDisplayValue") { Mode = BindingMode.OneWay });
            textboxValue.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled") { Mode = BindingMode.OneWay });
            textboxValue.KeyDown += textboxValue_KeyDown;
            textboxValue.LostKeyboardFocus += (sender, e) => commit();

            Button buttonDecrement = new Button { Content = "-", MinWidth = 20 };
            buttonDecrement.SetBinding(ButtonBase_CommandProperty, new Binding("Decrement"));
            Button buttonIncrement = new Button { Content = "+", MinWidth = 20 };
            buttonIncrement.SetBinding(ButtonBase_CommandProperty, new Binding("Increment"));

            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(buttonDecrement);
            panel.Children.Add(textboxValue);
            panel.Children.Add(buttonIncrement);
            Content = panel;
        }

        /// <summary>
        /// ButtonBase.Command, bound to the view model's Decrement and Increment commands.
        /// </summary>
        private static DependencyProperty ButtonBase_CommandProperty
        {
            get { return System.Windows.Controls.Primitives.ButtonBase.CommandProperty; }
        }

        private void textboxValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                commit();
                e.Handled = true;
            }
        }

        private void commit()
        {
            SystemLevel_VM systemLevelVM = DataContext as SystemLevel_VM;
            // Unchanged text is not sent back, so a focus loss without edits leaves the view model
            // alone.
            if (systemLevelVM != null && textboxValue.Text != systemLevelVM.ScaledDisplayValue)
            {
                systemLevelVM.UpdateScaledValue(textboxValue.Text);
            }

            // Re-reading ScaledDisplayValue replaces rejected or reformatted input with what the
            // view model holds.
            BindingExpression expression = textboxValue.GetBindingExpression(TextBox.TextProperty);
            if (expression != null)
            {
                expression.UpdateTarget();
            }
        }
    }
}
