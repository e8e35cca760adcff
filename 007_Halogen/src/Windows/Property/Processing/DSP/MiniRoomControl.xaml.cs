/*
 * A user control that exposes a bindable RoomProcessorID dependency property of type ROOM_ID, with
 * a change callback that runs against the control instance.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for MiniRoomControl.xaml
    /// </summary>
    public partial class MiniRoomControl : UserControl
    {
        #region Room Combine Processor Number

        /// <summary>
        /// Registered with a default of ROOM_ID.NONE. The callback fires only when the value
        /// actually changes, so a control left at NONE never runs it.
        /// </summary>
        public static readonly DependencyProperty RoomProcessorIDProperty =
            DependencyProperty.Register("RoomProcessorID", typeof(ROOM_ID), typeof(MiniRoomControl),
                new FrameworkPropertyMetadata(ROOM_ID.NONE, new PropertyChangedCallback(OnRoomProcessorIDChanged)));

        /// <summary>
        /// Marked bindable and grouped under the Elsalix category for designers. It is hidden from
        /// designer serialization, so the value comes from XAML or bindings.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Elsalix")]
        public ROOM_ID RoomProcessorID
        {
            get { return (ROOM_ID)GetValue(RoomProcessorIDProperty); }
            set { SetValue(RoomProcessorIDProperty, value); }
        }

        private static void OnRoomProcessorIDChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast and null check ignore callbacks for any other DependencyObject.
            MiniRoomControl owner = o as MiniRoomControl;
            if (owner != null)
            {
                var id = (ROOM_ID)e.NewValue;
            }
        }
        #endregion
        #region Initialization

        public MiniRoomControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
