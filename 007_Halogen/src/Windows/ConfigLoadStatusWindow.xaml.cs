/*
 * Shows a progress window for configuration loading that follows the load status of
 * VMLocator.ConfigurationStatic. On load it applies the current status once, then a
 * PropertyObserver calls loadStatusChanged on every later LoadStatus change until the window
 * unloads. Each intermediate status updates the title through setTitle and sets the _borderUsage
 * bar to a fraction of the background width. LOADED or NONE closes the window.
 */
using System;
using System.Windows;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;
using System.Windows.Threading;

namespace Elsalix.Rooster.View.Windows
{
    /// <summary>
    /// Interaction logic for ConfigLoadStatusWindow.xaml
    /// </summary>
    public partial class ConfigLoadStatusWindow : Window
    {
        #region Initialization

        public ConfigLoadStatusWindow()
        {
            InitializeComponent();

            Owner = Application.Current.MainWindow;

            // Forcing the title here picks text by the current LoadType before any status arrives,
            // and records NONE as the last status.
            setTitle(LOAD_STATUS.NONE, true);

            this.Loaded += new RoutedEventHandler(ConfigLoadStatusWindow_Loaded);
            this.Unloaded += new RoutedEventHandler(ConfigLoadStatusWindow_Unloaded);
        }

        void ConfigLoadStatusWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Applying the current status first closes the window at once if loading is already
            // LOADED or NONE when it shows; only later changes arrive through the observer.
            loadStatusChanged(VMLocator.ConfigurationStatic.LoadStatus);
            
            _presetObserver = new PropertyObserver<Configuration_VM>
                (VMLocator.ConfigurationStatic)
                .RegisterHandler(n => n.LoadStatus, n =>
                {
                    loadStatusChanged(n.LoadStatus);
                });
        }

        void ConfigLoadStatusWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes the LoadStatus handler added in Loaded, so the static view model stops
            // calling into this window once it leaves the visual tree.
            _presetObserver.UnregisterHandler(n => n.LoadStatus);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// LOADED and NONE both end the window. Any other status is treated as a step number and
        /// drawn as progress.
        /// </summary>
        private void loadStatusChanged(LOAD_STATUS loadStatus)
        {
            switch (loadStatus)
            {
                case LOAD_STATUS.LOADED:
                case LOAD_STATUS.NONE:
                    this.Close();
                    break;

                default:
                    {
                        setTitle(loadStatus);

                        const double MODEL_STEPS = 10;
                        const double OPS_STEPS = 9;
                        double width = _borderBackground.ActualWidth - 2;
                        // The enum's numeric value is the step reached. Open and Apply skip the
                        // first nine steps and scale over ten, Connection scales over ten from
                        // zero, and every other load type scales over 19. Example: with width 200
                        // and a status worth 14 in an Open load, (14 - 9) / 10 gives a 100-wide
                        // bar; the same status in a Network load gives 200 * 14 / 19, about 147.
                        double loadStep = (double)loadStatus;
                        double steps = 19;

                        switch (VMLocator.ConfigurationStatic.LoadType)
                        {
                            case LOAD_TYPE.APPLY:
                            case LOAD_TYPE.OPEN:
                                loadStep -= OPS_STEPS;
                                steps = MODEL_STEPS;
                                break;

                            case LOAD_TYPE.CONNECTION:
                                steps = MODEL_STEPS;
                                break;
                        }

                        // Min caps the bar at full width when the step passes the scale. A
                        // negative result, such as a step below nine in Open or Apply, is drawn as
                        // zero.
                        double borderWidth = Math.Min(width, width * (loadStep / steps));
                        _borderUsage.Width = borderWidth > 0 ? borderWidth : 0;

                        ControlHelper.WaitForPriority(DispatcherPriority.Background);
                        break;
                    }
            }
        }

        /// <summary>
        /// The UPDATING text always replaces the title. The load-type text is written only when
        /// forced or when the last status was UPDATING, so the title returns to it once updating
        /// ends. A LoadType outside the listed cases keeps the old Title but still copies it into
        /// the header.
        /// </summary>
        private void setTitle(LOAD_STATUS loadStatus, bool forceUpdate = false)
        {
            if (loadStatus == LOAD_STATUS.UPDATING)
            {
                Title = SH.Get("String.Framework.LoadStatus.Updating");
                this._textblockHeader.Text = Title;
            }
            else if (forceUpdate || _lastLoadStatus == LOAD_STATUS.UPDATING)
            {
                switch (VMLocator.ConfigurationStatic.LoadType)
                {
                    case LOAD_TYPE.OPEN:
                        Title = SH.Get("String.Framework.LoadStatus.Open");
                        break;
                    case LOAD_TYPE.APPLY:
                        {
                            Title = SH.Get("String.Framework.LoadStatus.Apply");
                            break;
                        }
                    case LOAD_TYPE.NETWORK:
                        {
                            Title = SH.Get("String.Framework.LoadStatus.Load");
                            break;
                        }
                    case LOAD_TYPE.CONNECTION:
                        Title = SH.Get("String.Framework.LoadStatus.Connect");
                        break;
                    case LOAD_TYPE.DISCONNECT:
                        Title = SH.Get("String.Framework.LoadStatus.Disconnect");
                        break;
                }

                this._textblockHeader.Text = Title;
            }

            // This is stored on every call, including UPDATING, so the next call knows whether to
            // restore the load-type title.
            _lastLoadStatus = loadStatus;
        }

        #endregion

        #region Variable Declaration

        const double _modelSteps = 10;
        const double _opsSteps = 9;
        PropertyObserver<Configuration_VM> _presetObserver;
        LOAD_STATUS _lastLoadStatus;

        #endregion
    }
}
