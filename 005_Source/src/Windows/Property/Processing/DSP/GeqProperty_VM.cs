/*
 * Models a 30-band graphic equalizer panel. GeqProperty_VM reads the block's ECM group as band
 * gains at positions 0 to 29, then PerfectQ and bypass. It creates one GeqFilterProperty_VM per
 * gain, and a GUI parameter holds the gain range. Bypass and the block state checkbox are kept in
 * step both ways: checkbox changes are written to Bypass, and Bypass property changes are copied
 * back to the checkbox.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	/// <summary>
	/// One equalizer band: its gain in dB, its position among the bands and an X coordinate for the
	/// view.
	/// </summary>
	public class GeqFilterProperty_VM : ViewModelBase
	{
		#region Constructors
        public GeqFilterProperty_VM(GeqProperty_VM geqPropertyVM, int bandIndex, Parameter parameterGain)
        {
            _geqPropertyVM = geqPropertyVM;
            this.BandIndex = bandIndex;
            this.Gain = new SystemLevel_VM(parameterGain, SYSTEMLEVEL_UNITS.DB, 0);
        }
		#endregion

		#region Properties
        private GeqProperty_VM _geqPropertyVM;
        public GeqProperty_VM GeqPropertyVM
        {
            get { return _geqPropertyVM; }
        }
		public SystemLevel_VM Gain { get; private set; }

		#endregion

        #region GUI Properties 
        /// <summary>
        /// Stored and announced only; nothing in this class computes it.
        /// </summary>
        private double _x;
        public double X
        {
            get { return _x; }
            set
            {
                if (value != _x)
                {
                    _x = value;
                    RaisePropertyChanged("X");
                }
            }
        }

        private int _bandIndex;
        public int BandIndex
        {
            get { return _bandIndex; }
            set
            {
                if (value != _bandIndex)
                {
                    _bandIndex = value;
                    RaisePropertyChanged("BandIndex");
                }
            }
        }
        #endregion
	}

    public class GeqProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Constants
        //ECM
        private const int _perfectQECMIndex = 30;
        private const int _bypassECMIndex = 31;

        //GUI
        private const int _rangeGUIIndex = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="blockVM"></param>
        public GeqProperty_VM(Block_VM blockVM) :
			base(blockVM)
		{
			this.PerfectQ = new Bool_VM(_paramGroupECM[_perfectQECMIndex]);
			this.Bypass = new Bool_VM(_paramGroupECM[_bypassECMIndex]);
			this.GainRange = new Int_VM(_paramGroupGUI[_rangeGUIIndex]);

            SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
			this.BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);

			this.GeqFilters = new ObservableCollection<GeqFilterProperty_VM>();
			populateGeqFilters();

			// Subscribed last, once the checkbox and filters exist.
			Bypass.PropertyChanged += Bypass_PropertyChanged;
		}

		#endregion

        #region Properties
        //ECM
        public Bool_VM PerfectQ { get; private set; }
        public Bool_VM Bypass { get; private set; }

        public Int_VM GainRange { get; private set; }

		public ObservableCollection<GeqFilterProperty_VM> GeqFilters { get; private set; }
		#endregion
        
        #region Commands

        private RelayCommand _flattenAllCommand;
        public ICommand FlattenAll
        {
            get
            {
                if (_flattenAllCommand == null)
                {
                    // Built without a can-execute check, so the command is always available.
                    _flattenAllCommand = new RelayCommand(doFlattenAll);
                }

                return _flattenAllCommand;
            }
        }

        /// <summary>
        /// Sets every band gain to 0 through RealValue, in each band's dB unit.
        /// </summary>
        private void doFlattenAll()
        {
			foreach (GeqFilterProperty_VM filter in GeqFilters)
			{
				filter.Gain.RealValue = 0;
			}
        }
        #endregion

		#region Event Handler
		/// <summary>
		/// The checkbox-to-parameter half of the two-way bypass sync.
		/// </summary>
		private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
		{
            Bypass.Value = newValue;
		}
		#endregion
        
        #region Private Functions
		private void populateGeqFilters()
		{
			// The PerfectQ position doubles as the band count, so bands are ECM entries 0 to 29,
			// and BandIndex equals the entry position.
			for (int i = 0; i < _perfectQECMIndex; i++)
			{
				GeqFilters.Add(new GeqFilterProperty_VM(this, i, _paramGroupECM[i]));
			}
		}
        #endregion

		/// <summary>
		/// The parameter-to-checkbox half. It runs on any property change of Bypass, not only a
		/// value change.
		/// </summary>
		private void Bypass_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			BlockStateCheckBoxValue.Value = Bypass.Value;
		}
    }
}
