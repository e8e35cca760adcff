/*
 * Lays out a channel row according to its direction. OUTPUT puts the connector in grid column 0
 * with a left-aligned name, and INPUT puts it in column 2 with a right-aligned name. On the first
 * Loaded event, the direction is copied once from an AudioChannel_VM DataContext.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    public partial class ChannelControl : UserControl
    {
        public ChannelControl()
        {
            InitializeComponent();
            Loaded += ChannelControl_Loaded;
        }

        #region DEPENDENCY PROPERTIES

        /// <summary>
        /// The default is INPUT. WPF does not call the change callback for the default value, so
        /// the INPUT branch below runs only after the value changes away from OUTPUT. Until then,
        /// the layout declared in XAML applies.
        /// </summary>
        public static readonly DependencyProperty ChannelDirectionProperty = DependencyProperty.Register(
            "ChannelDirection",
            typeof(CHANNEL_DIRECTION),
            typeof(ChannelControl),
            new FrameworkPropertyMetadata(CHANNEL_DIRECTION.INPUT, OnChannelDirectionChanged));

        [Bindable(true)]
        [Category("Elsalix")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CHANNEL_DIRECTION ChannelDirection
        {
            get { return (CHANNEL_DIRECTION)GetValue(ChannelDirectionProperty); }
            set { SetValue(ChannelDirectionProperty, value); }
        }

        private static void OnChannelDirectionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var cont = source as ChannelControl;
            if (cont != null)
            {
                if (cont.ChannelDirection == CHANNEL_DIRECTION.OUTPUT)
                {
                    // For an output channel, the 3-unit gap goes on the connector's left side and
                    // the connector takes the first column.
                    cont._contentChannelConnector.Margin = new Thickness(3, -1, 0, 0);
                    Grid.SetColumn(cont._contentChannelConnector, 0);
                    cont._textblockChannelName.HorizontalAlignment = HorizontalAlignment.Left;
                    cont._textblockChannelName.TextAlignment = TextAlignment.Left;
                }
                else
                {
                    // For an input channel, the gap moves to the right side and the connector
                    // takes the third column.
                    cont._contentChannelConnector.Margin = new Thickness(0, -1, 3, 0);
                    Grid.SetColumn(cont._contentChannelConnector, 2);
                    cont._textblockChannelName.HorizontalAlignment = HorizontalAlignment.Right;
                    cont._textblockChannelName.TextAlignment = TextAlignment.Right;
                }
            }
        }

        #endregion

        private bool _loadedEventCalled;

        private void ChannelControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire every time the control re-enters the visual tree. This flag limits
            // the copy to the first time, so a later DataContext change does not update the
            // direction.
            if (_loadedEventCalled) return;
            _loadedEventCalled = true;

            // If DataContext is not an AudioChannel_VM, the direction keeps its current value.
            var channelVM = DataContext as AudioChannel_VM;
            if (channelVM != null)
                ChannelDirection = channelVM.Direction;
        }
    }
}
