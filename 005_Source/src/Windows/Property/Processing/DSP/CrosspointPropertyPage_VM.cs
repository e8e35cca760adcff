using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP {
  /// <summary> Map of inidividual controlable parameters for a mixer crosspoint </summary>
  public struct MixerCrosspointPropertyIndexMap {
    public int Level;
    public int Enable;
    public int Priority;
    public MixerCrosspointPropertyIndexMap(int level, int enable, int priority) {
      Level = level;
      Enable = enable;
      Priority = priority;
    }
  }

  /// <summary> User interface logic for mixer crosspoint property page </summary>
  public class Crosspoint_VM : GalaSoft.MvvmLight.ViewModelBase {

    #region Members and Observers
    /// <summary> Pointer to model level parameter group </summary>
    private ParameterGroup _crosspointParamGroup;
    private CrosspointRow_VM _crosspointRowVM;
    #endregion

    #region Construction
    /// <summary>
    /// Default layout places level, enable and priority at parameter indexes 0, 1 and 2 of the
    /// group.
    /// </summary>
    public Crosspoint_VM(CrosspointRow_VM crosspointRowVM, ParameterGroup crosspointParamGroup)
      : this(crosspointRowVM, crosspointParamGroup, new MixerCrosspointPropertyIndexMap(0, 1, 2)) {
    }

    /// <summary> Constructor </summary>
    /// <param name="crosspointParamGroup"> Level parameter group </param>
    /// <param name="indexMap"> *_VM index map for this crosspoint matrix property page system </param>
    public Crosspoint_VM(CrosspointRow_VM crosspointRowVM, ParameterGroup crosspointParamGroup, MixerCrosspointPropertyIndexMap indexMap) {
      _crosspointRowVM = crosspointRowVM;
      // Subscribed so that row layout changes reach bindings on this view model. The row keeps
      // this instance reachable through the handler.
      crosspointRowVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(crosspointRowVM_PropertyChanged);
      _crosspointParamGroup = crosspointParamGroup;
      // A negative index leaves that view model null, so a map can omit any of the three
      // parameters. Only level also checks that the group has a parameter at the index.
      if (indexMap.Level >= 0 && crosspointParamGroup.GetByIndex(indexMap.Level) != null) {
        Gain = new SystemLevel_VM(crosspointParamGroup.GetByIndex(indexMap.Level),
                                  SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT,
                                  SystemLevelOffsetMode.NORMAL);
      }
      if (indexMap.Enable >= 0) {
        Enabled = new Bool_VM(crosspointParamGroup.GetByIndex(indexMap.Enable));
      }
      if (indexMap.Priority >= 0) {
        Priority = new Bool_VM(crosspointParamGroup.GetByIndex(indexMap.Priority));
      }
    }
    #endregion

    #region Public Accessors
    /// <summary> Level view model for the crosspoint gain parameter </summary>
    public SystemLevel_VM Gain { get; private set; }

    /// <summary> Test if the parameter group is the one associated with this crosspoint </summary>
    /// <param name="paramGroupCrosspoint"> parameter group being tested </param>
    /// <returns> true if I match false if I don't </returns>
    public bool IsMatch(ParameterGroup paramGroupCrosspoint) {
      // Matches only the group given at construction.
      if (_crosspointParamGroup != paramGroupCrosspoint) {
        return false;
      }
      return true;
    }

    public Bool_VM Enabled { get; private set; }
    public Bool_VM Priority { get; private set; }
    #endregion

    private void crosspointRowVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      // Only these three layout names are forwarded, under the same names. Other row changes are
      // ignored.
      if (e.PropertyName == "MatrixWidth") {
        RaisePropertyChanged("MatrixWidth");
      } else if (e.PropertyName == "OutputHeight") {
        RaisePropertyChanged("OutputHeight");
      } else if (e.PropertyName == "InputWidth") {
        RaisePropertyChanged("InputWidth");
      }
    }
  }
}
