/*
 * Builds prompt windows in code and shows them modally. createContent puts the icon and texts into
 * the window and returns the panel that the createChoice rows are added to. Each row's button
 * stores the answer in a captured local and then closes the window. Notifications get the Major
 * icon and one OK button; choices get the Question icon, Yes and No, and Cancel only when asked
 * for.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Converters;

namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// Shows prompts in the library's NotifyWindow and ChoiceWindow and returns the user's answer
    /// </summary>
    public static class PromptManager
    {
        #region Public Methods

        public static PROMPT_RESULT ShowPrompt(NotifyPromptDescriptor descriptor)
        {
            return showNotify(descriptor, false);
        }

        public static PROMPT_RESULT ShowPromptUpperLeft(NotifyPromptDescriptor descriptor)
        {
            return showNotify(descriptor, true);
        }

        // As ShowPrompt, or ShowPromptUpperLeft when upperLeft
        public static PROMPT_RESULT ShowPrompt(NotifyPromptDescriptor descriptor, bool upperLeft)
        {
            return showNotify(descriptor, upperLeft);
        }

        public static PROMPT_RESULT ShowPrompt(ChoicePromptDescriptor descriptor)
        {
            // Stays Cancel when the window is closed other than by one of its buttons.
            PROMPT_RESULT result = PROMPT_RESULT.Cancel;
            ChoiceWindow window = new ChoiceWindow();
            StackPanel panel = createContent(window, PROMPT_SEVERITY.Question, descriptor.Prompt, descriptor.PromptDetail);

            // The lambdas capture the local result, which the button's Click sets before the
            // window closes.
            panel.Children.Add(createChoice(window, "Yes", descriptor.YesDetail, () => result = PROMPT_RESULT.Yes));
            panel.Children.Add(createChoice(window, "No", descriptor.NoDetail, () => result = PROMPT_RESULT.No));
            // Only null leaves out Cancel; an empty detail still adds the button.
            if (descriptor.CancelDetail != null)
            {
                panel.Children.Add(createChoice(window, "Cancel", descriptor.CancelDetail, () => result = PROMPT_RESULT.Cancel));
            }

            // Blocks until the window closes, so result is final when read below.
            window.ShowDialog();

            if (descriptor.Callback != null)
            {
                // The callback gets the same answer that is returned, boxed as object.
                descriptor.Callback(result);
            }
            return result;
        }

        #endregion

        #region Private Methods

        private static PROMPT_RESULT showNotify(NotifyPromptDescriptor descriptor, bool upperLeft)
        {
            PROMPT_RESULT result = PROMPT_RESULT.Cancel;
            NotifyWindow window = new NotifyWindow();
            StackPanel panel = createContent(window, PROMPT_SEVERITY.Major, descriptor.Prompt, descriptor.PromptDetail);

            // A null SpecialContent gives an empty ContentControl.
            panel.Children.Add(new ContentControl() { Content = descriptor.SpecialContent });
            // OK answers Yes; any other way of closing leaves Cancel.
            panel.Children.Add(createChoice(window, "OK", null, () => result = PROMPT_RESULT.Yes));

            if (upperLeft)
            {
                // Manual is needed for Left and Top to take effect instead of the startup
                // location.
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // The work area excludes the taskbar, so the window sits in the top-left corner of
                // the usable screen.
                window.Left = SystemParameters.WorkArea.Left;
                window.Top = SystemParameters.WorkArea.Top;
            }

            window.ShowDialog();
            return result;
        }

        // The severity icon beside the prompt and its detail; the choices go below them
        private static StackPanel createContent(BaseWindow window, PROMPT_SEVERITY severity, string prompt, string promptDetail)
        {
            DockPanel dock = new DockPanel() { Margin = new Thickness(12) };
            Image icon = new Image() { Width = 32, Height = 32, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Top };
            icon.Source = (ImageSource)new PromptSeverityToIcon().DoConvert(severity, typeof(ImageSource), null, null);
            DockPanel.SetDock(icon, Dock.Left);
            dock.Children.Add(icon);

            // Long prompt and detail texts wrap at this width.
            StackPanel panel = new StackPanel() { MaxWidth = 420 };
            panel.Children.Add(new TextBlock() { Text = prompt, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            // The detail row is left out when the detail is null or empty; the prompt line is
            // always added.
            if (!string.IsNullOrEmpty(promptDetail))
            {
                panel.Children.Add(new TextBlock() { Text = promptDetail, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 0) });
            }
            dock.Children.Add(panel);

            window.Content = dock;
            return panel;
        }

        // A button that sets the answer and closes the window, with the text that explains it
        private static FrameworkElement createChoice(BaseWindow window, string text, string detail, Action choose)
        {
            DockPanel row = new DockPanel() { Margin = new Thickness(0, 8, 0, 0) };
            Button button = new Button() { Content = text, MinWidth = 75, VerticalAlignment = VerticalAlignment.Top };
            button.Click += (sender, e) =>
            {
                choose();
                // choose runs first, so the answer is set before ShowDialog returns.
                window.Close();
            };
            DockPanel.SetDock(button, Dock.Left);
            row.Children.Add(button);
            // A null detail, as for OK, gives an empty text beside the button.
            row.Children.Add(new TextBlock() { Text = detail, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center });
            return row;
        }

        #endregion
    }
}
