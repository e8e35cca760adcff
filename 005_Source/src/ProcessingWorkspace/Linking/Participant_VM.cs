using System;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking {
  using Model;
  using Elsalix.VelveTia.MVVM;
  using Elsalix.VelveTia.Utilities;
  using Elsalix.Rooster.ViewModel.Windows.Property;
  using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
  using GalaSoft.MvvmLight.Command;

  /// <summary>
  /// View model for one participant of a link. It mirrors Master and Inverted from the Participant,
  /// ActiveLink and IsDynamicSelector from the controllable, and the exclusivity of the owning
  /// link.
  /// </summary>
  public class Participant_VM : BaseProperty_VM {

    #region Members and Observers

    // Model components
    private IControllable _iControllable;

    private PropertyObserver<IControllable> _observer;
    private PropertyObserver<Participant> _observerParticipant;
    private PropertyObserver<Link> _observerLink;
    private Participant _participant;
    private Link _thisLink;

    // View accessible components
    private bool _activeInLink;
    private bool _isMaster;
    private bool _isInverted;
    private bool _isDynamicSelector;
    private bool _linkIsUnderExclusiveControl;
    private Link _activeLink;
    private IControllable _controllableObject;

    #endregion


    #region Construction

    public Participant_VM(Link thisLink, Participant participant) : base(WINDOW_OWNER.PROCESSING) {

      // Save the Pointer
      _participant = participant;

      // Save object
      _iControllable = participant.Controllable;

      // Link model
      _thisLink = thisLink;

      // Populate View model components
      IsMaster = _participant.Master;
      IsInverted = _participant.Inverted;
      IsDynamicSelector = _iControllable.IsDynamicSelector;
      // Setting ActiveLink also derives ActiveInLink. When the controllable has no active link,
      // the value stays null, so ActiveInLink keeps its default of false.
      ActiveLink = _iControllable.ActiveLink;
      ControllableObject = _iControllable;
      // ParticipantNameVM, _observer and DeleteParticipant keep using the controllable captured
      // here. Only ControllableObject follows later changes of Participant.Controllable.
      ParticipantNameVM = new ParticipantName_VM(_iControllable);

      // Listen to the model
      _observerParticipant = ( new PropertyObserver<Participant>( _participant ) )
        .RegisterHandler( np => np.Master, n => IsMaster = n.Master )
        .RegisterHandler( np => np.Inverted, n => IsInverted = n.Inverted )
        .RegisterHandler( np => np.Controllable, n => ControllableObject = n.Controllable );

      // Observer for the IControllable knows when it becomes active in a link
      _observer = (new PropertyObserver<IControllable>(_iControllable))
        .RegisterHandler(n => n.ActiveLink, n => ActiveLink = n.ActiveLink)
        .RegisterHandler(n => n.IsDynamicSelector, n => IsDynamicSelector = n.IsDynamicSelector);

      // Read before the observer is registered; the observer then delivers only later changes.
      LinkIsUnderExclusiveControl = _thisLink.IsUnderExclusiveControl;

      _observerLink = ( new PropertyObserver<Link>( _thisLink ) )
        .RegisterHandler( n => n.IsUnderExclusiveControl, n => LinkIsUnderExclusiveControl = n.IsUnderExclusiveControl );

    }

    public ParticipantName_VM ParticipantNameVM { get; set; }

    #endregion

    public ProcessingWorkspace_VM ProcessingWorkspaceVM {
      get {
        return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
      }
    }

    #region Accessor Properties

    /// <summary>
    /// Derived from ActiveLink; it is true only while the controllable's active link is this
    /// participant's link.
    /// </summary>
    public bool ActiveInLink {
      get { return _activeInLink; }
      set {
        if ( value != _activeInLink ) {
          _activeInLink = value;
          RaisePropertyChanged( "ActiveInLink" );
        }
      }
    }

    /// <summary>
    /// The model is written only when the value changes.
    /// </summary>
    public bool IsMaster {
      get { return _isMaster; }
      set { 
        if ( value != _isMaster ) {
          _isMaster = value;
          RaisePropertyChanged( "IsMaster" );

          // Update the Model
          _participant.Master = _isMaster;
        }
      }
    }

    /// <summary>
    /// Unlike IsMaster, the model is written on every set, including repeats of the same value and
    /// the initial copy in the constructor.
    /// </summary>
    public bool IsInverted {
      get { return _isInverted; }
      set { 
        if ( value != _isInverted ) {
          _isInverted = value;
          RaisePropertyChanged("IsInverted");

        }
        // Update the Model
        _participant.Inverted = _isInverted;
      }
    }

    public bool IsDynamicSelector {
      get { return _isDynamicSelector; }
      set {
        if (value != _isDynamicSelector) {
          _isDynamicSelector = value;
          RaisePropertyChanged("IsDynamicSelector");
        }
      }
    }

    public bool LinkIsUnderExclusiveControl {
      get { return _linkIsUnderExclusiveControl; }
      set {
        if (value != _linkIsUnderExclusiveControl) {
          _linkIsUnderExclusiveControl = value;
          RaisePropertyChanged("LinkIsUnderExclusiveControl");
        }
      }
    }

    public Link ActiveLink {
      get { return _activeLink; }
      set {
        if (value != _activeLink) {
          _activeLink = value;
          RaisePropertyChanged("ActiveLink");

          // Reference comparison against the link this participant belongs to.
          if (ActiveLink == _thisLink) {
            ActiveInLink = true;
            }
            else {
            ActiveInLink = false;
            }
        }
      }
    }

    public IControllable ControllableObject {
      get { return _controllableObject; }
      set {
        if (value != _controllableObject) {
            _controllableObject = value;
            RaisePropertyChanged("ControllableObject");
        }
      }
    }
    #endregion

    // an ICommand is an interface that does not have any predefined implmentation. 
    // Therefore, it needs to be implmented.
    // We are using a GalaSoft relay command to implement this

    private RelayCommand _showLinksCommand;
    public ICommand ShowLinks {
      get {
        if ( _showLinksCommand == null ) {
          _showLinksCommand = new RelayCommand( doShowLinks, canShowLinks );
        }

        return _showLinksCommand;
      }
    }

    /// <summary>
    /// Show the link references window for the controllable object
    /// </summary>
    private void doShowLinks() {
      // The references window is opened for the current ControllableObject, not for the
      // controllable captured at construction.
      try {
        // Create the object, and add to the collection on the property manager
        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowLinkReferencesWindow.Execute( new LinkReferencesProperty_VM( ControllableObject ) );
      }
      catch ( Exception e ) {
        // Should never fail, but I shouldn't assume anything
        GH.Oops( "ViewModel", "ProcessingWorkspace_VM", "ShowLinkReferencesWindow", "", e );
      }
    }


    private bool canShowLinks() {
      return true;
    }

    /// <summary>
    /// Allow for external deletion of the participant.  (Used by the summary window)
    /// </summary>
    public void DeleteParticipant() {
      // Removes by controllable. The link's Participants change then makes Link_VM drop this view
      // model.
      _thisLink.RemoveParticipant( _iControllable );
    }

    /// <summary> Test if the participant is the one associated with this view model </summary>
    /// <param name="participant"> participant being tested </param>
    /// <returns> true if I match false if I don't </returns>
    public bool IsMatch(Participant participant) {
      // Reference comparison; used by Link_VM to find the view model of a removed participant.
      if ( _participant != participant ) {
        return false;
      }
      return true;
    }

  }

}
