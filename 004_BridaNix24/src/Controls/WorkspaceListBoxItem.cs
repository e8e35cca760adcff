/*
 * A ListBoxItem that adds a single bool dependency property, IsHALConnected, defaulting to false.
 * Nothing in this class reads it, so any effect comes from styles or bindings that use it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class WorkspaceListBoxItem : ListBoxItem.
    /// </summary>
    public class WorkspaceListBoxItem : ListBoxItem
    {
        #region	Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkspaceListBoxItem()
        {
        }

        #endregion

        #region	Property

        /// <summary>
        /// IsHALConnected.
        /// </summary>
        public static readonly DependencyProperty IsHALConnectedProperty =
            DependencyProperty.Register("IsHALConnected", typeof(bool), typeof(WorkspaceListBoxItem), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// A plain wrapper over GetValue and SetValue; no change callback is registered, so setting
        /// it runs no code here.
        /// </summary>
        public bool IsHALConnected
        {
            get { return (bool)GetValue(IsHALConnectedProperty); }
            set { SetValue(IsHALConnectedProperty, value); }
        }

        #endregion
    }
}
