/*
 * Shows how much of the DSP manager's expansion output channel capacity is in use. It keeps the
 * percentage current by observing the manager's ExpOutputChannelCount and raising a change only
 * when the value differs.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.General
{
    public class ResourceUsageWindow_VM : BaseProperty_VM
    {
        private readonly PropertyObserver<DSPManager> _observer;
        private float _expOutputChannelPercent;
        public ResourceUsageWindow_VM(DSPManager dspManager) : base(WINDOW_OWNER.PROCESSING) 
        {
            this.DspManager = dspManager;
            // Computed once here because the observer only reacts to later changes of the count.
            this.ExpOutputChannelPercent = updateExpOutputChannelPercent(DspManager.ExpOutputChannelCount);
            this._observer = new PropertyObserver<DSPManager>(DspManager)
                .RegisterHandler(n => n.ExpOutputChannelCount, n =>
                {
                    ExpOutputChannelPercent = updateExpOutputChannelPercent(n.ExpOutputChannelCount);
                });

            HelpTopicID = HelpTopic.RO_USING_RESOURCE_USAGE_WINDOW;
        }

        public DSPManager DspManager { get; private set; }

        public float ExpOutputChannelPercent
        {
            get { return _expOutputChannelPercent; }
            set
            {
                if (value != _expOutputChannelPercent)
                {
                    _expOutputChannelPercent = value;
                    RaisePropertyChanged("ExpOutputChannelPercent");
                }
            }
        }

        /// <summary>
        /// Returns the share of ExpOutputChannelMax in use as a percentage; for example, 3 of 12
        /// channels gives 25. Float division means a maximum of 0 yields infinity or NaN instead of
        /// throwing.
        /// </summary>
        private float updateExpOutputChannelPercent(int expOutputChannelCount)
        {
            return ((float)expOutputChannelCount * 100) / DspManager.ExpOutputChannelMax;
        }
    }
}
