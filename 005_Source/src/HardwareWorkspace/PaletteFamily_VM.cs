/*
 * View models behind the hardware palette window. The palette creates one family group each for
 * RAD, DR and EXP, in that order, and adds them to DeviceFamilies, so a view bound to that
 * collection lists them in that order. Each group holds its family, an observable list of palette
 * devices that starts empty, a name built on first read from the family, and free details text.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// Represents everything in the Hardware Palette window
    /// </summary>
    public class HardwarePalette_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Constructors
        public HardwarePalette_VM()
            : base()
        {
            // The collection must exist before the families are added. The RADFamily, DRFamily and
            // EXPFamily properties refer to the same objects held in DeviceFamilies, so a change
            // made through either path shows up in both.
            DeviceFamilies = new ObservableCollection<HardwarePaletteFamily_VM>();

            RADFamily = new HardwarePaletteFamily_VM() { Family = FAMILY_TYPE.RAD};
            DeviceFamilies.Add(RADFamily);

            DRFamily = new HardwarePaletteFamily_VM() { Family = FAMILY_TYPE.DR};
            DeviceFamilies.Add(DRFamily);
            
            EXPFamily = new HardwarePaletteFamily_VM() { Family = FAMILY_TYPE.EXP};
            DeviceFamilies.Add(EXPFamily);

        }
        #endregion Constructors

        #region Public Properties
        public ObservableCollection<HardwarePaletteFamily_VM> DeviceFamilies { get; private set; }
        public HardwarePaletteFamily_VM EXPFamily { get; private set; }
        public HardwarePaletteFamily_VM RADFamily { get; private set; }
        public HardwarePaletteFamily_VM DRFamily { get; private set; }
        #endregion Public Properties
    }

    /// <summary>
    /// In the Hardware Palette window, this represents a single Device Family box
    /// For example, a single ListBox containing all Expansion modules
    /// </summary>
    public class HardwarePaletteFamily_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Private Variables
        private FAMILY_TYPE _family;
        private string _name = string.Empty;
        private string _details = string.Empty;
        #endregion Private Variables

        #region Constructors
        public HardwarePaletteFamily_VM() : base()
        {
            // The list starts empty; devices for this family must be added to it before the group
            // shows anything.
            Devices = new ObservableCollection<HardwarePaletteDevice_VM>();
        }
        #endregion Constructor

        #region Public Properties
        public ObservableCollection<HardwarePaletteDevice_VM> Devices { get; private set; }

        public FAMILY_TYPE Family
        {
            get { return _family; }
            set
            {
                _family = value;
                RaisePropertyChanged("Family");
            }
        }

        public string Name
        {
            get 
            {
                // Built on first read by the same two SH.Get calls the palette devices use, with
                // the family enum text. Setting Family afterwards does not refresh a name that was
                // already built. An empty result is rebuilt on every read.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = SH.Get(SH.Format(SH.Get(@"String.Hardware.ModelPicker.Family_Format"), Family.ToString()));
                }

                return _name; 
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Details
        {
            get { return _details; }
            set
            {
                _details = value;
                RaisePropertyChanged("Details");
            }
        }
        #endregion Public Properties

    }
}
