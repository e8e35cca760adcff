using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP {
  /// <summary> User interface logic for mixer input property page </summary>
  public class MixerInput_VM : GalaSoft.MvvmLight.ViewModelBase, IMatchable {

    #region Members and Observers
    /// <summary> Model observer that updates the channel name </summary>
    protected PropertyObserver<Node> _observerNode;
    /// <summary> Observers room processor InUse parameter </summary>
    private PropertyObserver<RoomProcessorBlock_VM> _roomProcessorObserver;
    /// <summary> Save a pointer to a room processor block if one^ happens to be our owner </summary>
    private RoomProcessorBlock_VM _roomProcessorBlockVM;
    /// <summary> Pointer to input mute parameter </summary>
    private Parameter _inputMute;
    /// <summary> Pointer to mixer property view model </summary>
    private MixerProperty_VM _mixerPropertyVM;
    /// <summary> Holds value for unique number </summary>
    private int _number;
    /// <summary> Holds value for name </summary>
    private string _name = "";

    #endregion

    #region Construction
    /// <summary> Constructor </summary>
    /// <param name="mixerPropertyVM"> Owning mixer property view model </param>
    /// <param name="inputMute"> Input mute parameter </param>
    /// <param name="inputNode"> Input node (channel) </param>
    /// <param name="number"> Number associated with this input </param>
    /// <param name="inputMeter"> Input meter </param>
    public MixerInput_VM(MixerProperty_VM mixerPropertyVM, Parameter inputMute, Node inputNode, int number, Meter inputMeter) {
      _mixerPropertyVM = mixerPropertyVM;
      // Through this handler, the owning mixer view model holds a reference to this input.
      _mixerPropertyVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_mixerPropertyVM_PropertyChanged);
      _inputMute = inputMute;
      _number = number;
      Mute = new Bool_VM(inputMute);
      Name = inputNode.Name;
      _observerNode = new PropertyObserver<Node>(inputNode)
        .RegisterHandler(n => n.Name, n => Name = n.Name);
      InputMeter = new MixerSigOlMeter_VM(inputMeter);

      // Can we find a room processor here?  We'll follow it's InUse...
      _roomProcessorBlockVM = mixerPropertyVM.ParentBlockVM as RoomProcessorBlock_VM;
      // This branch runs only when the mixer sits inside a room processor block. Otherwise
      // _roomProcessorBlockVM stays null.
      if (_roomProcessorBlockVM != null) {
        InUse = _roomProcessorBlockVM.InUse;
        _roomProcessorObserver = new PropertyObserver<RoomProcessorBlock_VM>(_roomProcessorBlockVM)
          .RegisterHandler(n => n.InUse, n => InUse = n.InUse);
      }

    }
    #endregion

    #region Public Accessors
    /// <summary> Bool view model for the mute parameter </summary>
    public Bool_VM Mute { get; private set; }
    /// <summary> Meter view model for the input </summary>
    public MixerSigOlMeter_VM InputMeter { get; private set; }
    /// <summary> Specifies whether this is being INUSE by a room combiner block </summary>
    public bool InUse {
      // Valid only when the parent is a room processor, because _roomProcessorBlockVM is null
      // otherwise.
      get { return _roomProcessorBlockVM.InUse; }
      // The value is not stored here. It is pushed to the meter, and no PropertyChanged is raised
      // for InUse.
      private set { InputMeter.IsInUse = value; }
    }
    /// <summary> Number associated with this mixer input ( count ) </summary>
    public int Number {
      get { return _number; }
      set {
        if (value != _number) {
          _number = value;
          RaisePropertyChanged("Number");
        }
      }
    }
    /// <summary> Name for this object </summary>
    public string Name {
      get { return _name; }
      set {
        if (value != _name) {
          _name = value;
          RaisePropertyChanged("Name");
        }
      }
    }
    /// <summary> Test if the parameter is the input mute associated with this input </summary>
    /// <param name="paramInput"> parameter being tested </param>
    /// <returns> true if I match false if I don't </returns>
    public bool IsMatch(Parameter paramInput) {
      // Matching is by reference identity with this input's mute parameter, not by value.
      if (_inputMute != paramInput) {
        return false;
      }
      return true;
    }
    #endregion

    private void _mixerPropertyVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      // Re-raises the owner's InputWidth notification from this object, so bindings that listen on
      // this input refresh when the width changes.
      if (e.PropertyName == "InputWidth") {
        RaisePropertyChanged("InputWidth");
      }
    }

    /// <summary> Function to compare to compare models passed in via IMatchable interface </summary>
    /// <param name="compareTo"> Model that we will match against </param>
    /// <returns> True if the compareTo model is a match, otherwise false </returns>
    public bool IsMatch(object compareTo) {

      // The IMatchable match is by reference: only the exact mute parameter object this input was
      // built from matches.
      return _inputMute == compareTo;
    }
  }

  /// <summary> Map of inidividual controlable parameters for a mixer output </summary>
  public struct MixerOutputPropertyIndexMap {
    /// <summary>
    /// Level and Mute are indices into the output parameter group, used with GetByIndex.
    /// </summary>
    public int Level;
    public int Mute;
    public MixerOutputPropertyIndexMap(int level, int mute) {
      Level = level;
      Mute = mute;
    }
  }

  /// <summary> User interface logic for mixer output property page </summary>
  public class MixerOutput_VM : GalaSoft.MvvmLight.ViewModelBase {

    #region Members and Observers
    /// <summary> Pointer to output level parameter group </summary>
    private ParameterGroup _outputParamGroup;
    /// <summary> Observer that will update the output name if it changes </summary>
    protected PropertyObserver<Node_VM> _observerNode;
    /// <summary> Observers room processor InUse parameter </summary>
    private PropertyObserver<RoomProcessorBlock_VM> _roomProcessorObserver;
    /// <summary> Save a pointer to a room processor block if one^ happens to be our owner </summary>
    private RoomProcessorBlock_VM _roomProcessorBlockVM;
    /// <summary> Pointer to mixer property view model /// </summary>
    private MixerProperty_VM _mixerPropertyVM;
    /// <summary> Holds value for unique number </summary>
    private int _number;
    /// <summary> Holds value for name </summary>
    private string _name = "";

    #endregion

    #region Construction
    /// <summary> Constructor </summary>
    /// <param name="mixerPropertyVM"> Owning mixer property view model </param>
    /// <param name="outputParamGroup"> Output Level/Mute/Exclusive parameter group </param>
    /// <param name="outputNode"> Output node (user assigned name to mixer output) </param>
    /// <param name="number"> Number associated with this output </param>
    /// <param name="outputMeter"> Output meter </param>
    public MixerOutput_VM(MixerProperty_VM mixerPropertyVM, ParameterGroup outputParamGroup, Node_VM outputNode, int number, Meter outputMeter) : this(mixerPropertyVM, outputParamGroup, outputNode, number, outputMeter, new MixerOutputPropertyIndexMap(0, 1)) {
    }

    /// <summary> Constructor </summary>
    /// <param name="mixerPropertyVM"> Owning mixer property view model </param>
    /// <param name="outputParamGroup"> Level parameter group </param>
    /// <param name="outputNode"> Output node (user assigned name to mixer output) </param>
    /// <param name="number"> Number associated with this output </param>
    /// <param name="outputMeter"> Output meter </param>
    /// <param name="indexMap"> *_VM index map for this propert page system </param>
    public MixerOutput_VM(MixerProperty_VM mixerPropertyVM, ParameterGroup outputParamGroup, Node_VM outputNode, int number, Meter outputMeter, MixerOutputPropertyIndexMap indexMap) {
      // Remember me
      _mixerPropertyVM = mixerPropertyVM;
      _mixerPropertyVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_mixerPropertyVM_PropertyChanged);
      _outputParamGroup = outputParamGroup;
      _number = number;

      // View model components
      Gain = new SystemLevel_VM(
                outputParamGroup.GetByIndex(indexMap.Level),
                SYSTEMLEVEL_UNITS.DB, 1,
                SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT,
                SystemLevelOffsetMode.NORMAL
                );
      Mute = new Bool_VM(outputParamGroup.GetByIndex(indexMap.Mute));
      // Mute_OnValueChanged uses OutputNode, which is only assigned on the next line.
      Mute.OnValueChanged += new Bool_VM.ValueChangedHandler(Mute_OnValueChanged);
      OutputNode = outputNode;
      // The handler fires only on later changes, so the node's mute indicator is seeded here from
      // the current value.
      OutputNode.IsMuted = Mute.Value;
      // This output is added to Outputs only after the constructor returns, so its own mute is not
      // part of this evaluation.
      _mixerPropertyVM.ReevaluateMuteAll();
      Name = outputNode.NameVM.Name;
      _observerNode = new PropertyObserver<Node_VM>(outputNode)
        .RegisterHandler(n => n.NameVM.Name, n => Name = n.NameVM.Name);
      OutputMeter = new StandardMeter_VM(outputMeter);

      // Can we find a room processor here?  We'll follow it's InUse...
      _roomProcessorBlockVM = mixerPropertyVM.ParentBlockVM as RoomProcessorBlock_VM;
      if (_roomProcessorBlockVM != null) {
        InUse = _roomProcessorBlockVM.InUse;
        _roomProcessorObserver = new PropertyObserver<RoomProcessorBlock_VM>(_roomProcessorBlockVM)
          .RegisterHandler(n => n.InUse, n => InUse = n.InUse);
      }

    }
    #endregion

    #region Public Accessors
    /// <summary> Level view model for the output gain parameter </summary>
    public SystemLevel_VM Gain { get; private set; }
    /// <summary> Bool view model for the mute parameter </summary>
    public Bool_VM Mute { get; private set; }
    /// <summary> Meter view model for the output </summary>
    public StandardMeter_VM OutputMeter { get; private set; }
    /// <summary> Output node view model </summary>
    public Node_VM OutputNode { get; private set; }
    /// <summary> Specifies whether this is being INUSE by a room combiner block </summary>
    public bool InUse {
      // Valid only when the parent is a room processor, because _roomProcessorBlockVM is null
      // otherwise.
      get { return _roomProcessorBlockVM.InUse; }
      // The value is not stored here. It goes to the meter, and no PropertyChanged is raised for
      // InUse.
      private set { OutputMeter.IsInUse = value; }
    }
    /// <summary> Number associated with this mixer output ( count ) </summary>
    public int Number {
      get { return _number; }
      set {
        if (value != _number) {
          _number = value;
          RaisePropertyChanged("Number");
        }
      }
    }
    /// <summary> Name for this object (since our object is Level/Mute/Exclusive, we need it to be a "Friendly" Name for the GUI) </summary>
    public string Name {
      get { return _name; }
      set {
        if (value != _name) {
          _name = value;
          RaisePropertyChanged("Name");
        }
      }
    }
    /// <summary> Test if the parameter group is the one associated with this output </summary>
    /// <param name="paramGroupOutput"> parameter group being tested </param>
    /// <returns> true if I match false if I don't </returns>
    public bool IsMatch(ParameterGroup paramGroupOutput) {
      // Matching is by reference identity with the output's parameter group.
      if (_outputParamGroup != paramGroupOutput) {
        return false;
      }
      return true;
    }
    #endregion

    private void _mixerPropertyVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      // Re-raises the owner's OutputHeight notification from this object, so bindings on each
      // output row refresh.
      if (e.PropertyName == "OutputHeight") {
        RaisePropertyChanged("OutputHeight");
      }
    }

    /// <summary>
    /// Keeps the block-level mute checkbox and the node's mute indicator in step with this output.
    /// During ResetMuteOnAllOutputs, ReevaluateMuteAll returns early.
    /// </summary>
    private void Mute_OnValueChanged(bool newValue) {
      _mixerPropertyVM.ReevaluateMuteAll();
      OutputNode.IsMuted = newValue;
    }
  }
}
