using System;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    // Class: FrameworkTabControl.
    public class FrameworkTabControl : TabControl
    {
        #region	Constructor

        // Constructor.
        public FrameworkTabControl()
        {
            // Register event.
            this.Loaded += new RoutedEventHandler(FrameworkTabControl_Loaded);
            // SelectionChanged bubbles up from selectors inside the tab content, so the handler
            // filters on the event source.
            this.SelectionChanged += new SelectionChangedEventHandler(FrameworkTabControl_SelectionChanged);
        }

        #endregion

        #region	Property

        public static readonly DependencyProperty IsHALConnectedProperty =
            DependencyProperty.Register("IsHALConnected", typeof(bool), typeof(FrameworkTabControl), new FrameworkPropertyMetadata(false));

        // IsHALConnected.
        public bool IsHALConnected
        {
            get { return (bool)GetValue(IsHALConnectedProperty); }
            set { SetValue(IsHALConnectedProperty, value); }
        }

        #endregion

        #region	Event handler

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree. This flag limits the
        /// z-order pass on load to the first time.
        /// </summary>
        private bool _loadedEventCalled = false;

        private void FrameworkTabControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Already loaded?
            if (_loadedEventCalled == true)
            {
                return;
            }

            _loadedEventCalled = true;

            if (e.Source is TabControl)
            {
                updateZIndex(sender as TabControl);
            }
        }

        // The selected tab is changed.
        private void FrameworkTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The same z-order pass runs on every selection change of this control, so the
            // selected tab always ends on top.
            if (e.Source is TabControl)
            {
                updateZIndex(sender as TabControl);
            }
        }

        #endregion

        #region	Private Method

        // Update z-index for active tab.
        // This is to overcome the problem where an error message banner's blinking will block tabs' hit test behavior even if the error message banner is actually invisible.
        // This is because TabControl (inherited from Selector) always put the selected tab in the topmost position.
        // To overcome this problem, we simply allow the selected tab to always stay on top on the rest.
        //
        // Warning: Don't use this if there's any attached button in the tab somewhere, because it might no be capable to received any input that should otherwise can be replied upon.
        // It seems like the hit test isn't properly done when forcing z-index.
        //
        private void updateZIndex(TabControl tabControl)
        {
            UIElement e;
            int newIndex;
            // Only items that are UIElements get a z-index. Plain data items bound as tabs are
            // skipped.
            foreach (var i in tabControl.Items)
            {
                e = i as UIElement;
                if (e != null)
                {
                    // If the element located on top must be the selected one, the others that are not the selected one are sized by its order to prevent similar z-index.
                    newIndex = (i == tabControl.SelectedItem) ? 100 : (90 - tabControl.Items.IndexOf(i));
                    Panel.SetZIndex(e, newIndex);
                }
            }
        }

        #endregion
    }
}
