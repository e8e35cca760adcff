/*
 * Shows a preset as two lists, one of members and one of links, and flashes a success state after
 * an update succeeds. The constructor binds a dependency property to the control's own
 * DataContext, so every DataContext change runs a static callback. When the new context is a
 * Preset_VM, the callback attaches an observer to IsPresetUpdateSuccessful, and a true value
 * replays the success visual state. The list handlers scroll new selections into view and size the
 * name columns through a shared helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.Utilities;

using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;

namespace Elsalix.Rooster.View.UserControls.PresetControls
{
    public partial class PresetControl : UserControl
    {
        private const double DESIRED_WIDTH_OF_NAME_COL_DELTA = 30;

        /// <summary>
        /// Exists only as a binding target: a Binding with no path yields the DataContext itself,
        /// so this property changes whenever DataContext does.
        /// </summary>
        public static readonly DependencyProperty CatchDataContextChangeProperty =
            DependencyProperty.Register("CatchDataContextChange", typeof(object), typeof(PresetControl), new PropertyMetadata(DataContextChanged));

        /// <summary>
        /// Reads DataContext rather than e.NewValue. Each Preset_VM context replaces the stored
        /// observer, while a context of another type or a null context leaves the previous observer
        /// in the field.
        /// </summary>
        static private void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e )
        {
            PresetControl presetControl = sender as PresetControl;
            if (presetControl != null)
            {
                Preset_VM presetVM = presetControl.DataContext as Preset_VM;
                if (presetVM != null)
                {
                    PropertyObserver<Preset_VM> presetVMObserver = new PropertyObserver<Preset_VM>(presetVM);
                    // The object returned by RegisterHandler is kept in _presetVMObserver, so the
                    // control holds a reference to it until the next Preset_VM context arrives.
                    presetControl._presetVMObserver = presetVMObserver.RegisterHandler(n => n.IsPresetUpdateSuccessful, n =>
                    {
                        presetControl.indicateSuccessfulUpdate(n.IsPresetUpdateSuccessful);
                    });
                }
            }

            return ;
        }


        public PresetControl()
        {
            InitializeComponent();
            // An empty Binding has no path, so its value is the DataContext and it follows every
            // DataContext change.
            this.SetBinding(PresetControl.CatchDataContextChangeProperty, new System.Windows.Data.Binding() );
        }


        private PropertyObserver<Preset_VM> _presetVMObserver;

        /// <summary>
        /// Going to DEFAULT first means a second successful update restarts UPDATE_SUCCESS, because
        /// GoToState does nothing when asked for the state the control is already in. A false flag
        /// changes nothing.
        /// </summary>
        private void indicateSuccessfulUpdate(bool updateSuccess)
        {
            if ( updateSuccess )
            {
                VisualStateManager.GoToState(this, "DEFAULT", useTransitions: true );
                VisualStateManager.GoToState(this, "UPDATE_SUCCESS", useTransitions: true);
            }

            return;
        }

        private void _listviewMember_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                PresetMember_VM mpvm = e.AddedItems[0] as PresetMember_VM;
                // Items that are not PresetMember_VM are ignored.
                if ( mpvm != null )
                {
                    _listviewMembers.ScrollIntoView(mpvm);
                }
            }
        }

        private void _listviewLink_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                PresetLink_VM mpvm = e.AddedItems[0] as PresetLink_VM;
                if (mpvm != null)
                {
                    _listviewLinks.ScrollIntoView(mpvm);
                }
            }
        }


        /// <summary>
        /// The name column is resized on each size change of the members list, using the same
        /// helper and delta as the links list.
        /// </summary>
        private void _listviewMembers_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double name_width = ControlHelper.ResizeListView(_listviewMembers, _listviewColumnMemberName, DESIRED_WIDTH_OF_NAME_COL_DELTA);
            _listviewColumnMemberName.Width = name_width;
        }

        private void _listviewLinks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double name_width = ControlHelper.ResizeListView(_listviewLinks, _listviewColumnLinkName, DESIRED_WIDTH_OF_NAME_COL_DELTA);
            _listviewColumnLinkName.Width = name_width;
        }
    }
}
