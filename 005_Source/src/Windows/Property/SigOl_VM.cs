/*
 * Mirrors the Signal and Overload flags of a BlockSimpleDeviceLink as bindable properties. The
 * constructor copies both current values, then registers observer handlers so later changes on the
 * block update the properties. Those properties raise change notifications only when a value
 * actually differs. With a null block, both flags stay false and no observer is created.
 */
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class SigOl_VM : ViewModelBase
    {
        public SigOl_VM(BlockSimpleDeviceLink block)
        {
            _block = block;
            if (_block != null)
            {
                this.Signal = _block.Signal;
                this.Overload = _block.Overload;
                this._observer = new PropertyObserver<BlockSimpleDeviceLink>(_block)
                    .RegisterHandler(n => n.Signal, n => { this.Signal = n.Signal; })
                    .RegisterHandler(n => n.Overload, n => { this.Overload = n.Overload; });
            }

        }

        #region PRIVATE Variables
        BlockSimpleDeviceLink _block;
        /// <summary>
        /// Held for the lifetime of the view model so the handlers stay registered. It is null when
        /// no block was given.
        /// </summary>
        readonly PropertyObserver<BlockSimpleDeviceLink> _observer;
        bool _signal;
        bool _overload;
        #endregion

        #region PUBLIC Properties
        public bool Signal
        {
            get { return _signal; }
            set
            {
                if (value != _signal)
                {
                    _signal = value;
                    RaisePropertyChanged("Signal");
                }
            }
        }

        public bool Overload
        {
            get { return _overload; }
            set
            {
                if (value != _overload)
                {
                    _overload = value;
                    RaisePropertyChanged("Overload");
                }
            }
        }
        #endregion
    }
}
