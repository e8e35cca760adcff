/*
 * Mirrors one PresetSelectorParameter as a bindable selector entry under a PresetSelector_VM,
 * keeping Value and Name in step with the parameter. The constructor copies both values, then a
 * PropertyObserver pushes later model changes in. The Value setter pushes user changes back only
 * when the model differs, so an update that came from the model stops there. Name flows one way,
 * from the model to the view model.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    public class PresetSelectorControl_VM : Elsalix.Rooster.ViewModel.Windows.Property.Controllable_VM
    {
        #region Attributes

        private PropertyObserver<PresetSelectorParameter> _observer;
        private int _value;
        private string _name = string.Empty;
        private PresetSelector_VM _parentSelectorVM; 

        private bool _isUserActivated; 
        private bool _isInExclusiveLink;
        private PresetSelectorParameter _presetSelectorParameter;
        
        #endregion Attributes

        #region Ctors
        /// <summary>
        /// IsUserActivated starts true and IsInExclusiveLink starts false; their setters are
        /// private, and in this class only this constructor sets them. With a null parameter, Value
        /// and Name keep their defaults and no observer is created.
        /// </summary>
        public PresetSelectorControl_VM(PresetSelector_VM parentSelectorVM, PresetSelectorParameter selectorParameter) : base (selectorParameter)
        {
            this._presetSelectorParameter = selectorParameter;
            this.ParentSelectorVM = parentSelectorVM;

            this.IsUserActivated = true;
            this.IsInExclusiveLink = false;

            if (this._presetSelectorParameter != null)
            {
                // Since _value starts at 0, a model value of 0 raises no change. A value of 3
                // raises a Value change, then finds the model already at 3, so nothing is written
                // back.
                this.Value = this._presetSelectorParameter.Value;
                this.Name = this._presetSelectorParameter.Name;
                this._observer = new PropertyObserver<PresetSelectorParameter>(this._presetSelectorParameter)
                    .RegisterHandler(n => n.Value, n =>
                    {
                        this.Value = n.Value;
                    }).RegisterHandler(n => n.Name, n =>
                    {
                        this.Name = n.Name;
                    });
            }
        }
        #endregion Constructor

        #region properties

        public int Value
        {
            get { return this._value; }
            set
            {
                if (value != this._value)
                {
                    this._value = value;
                    this.RaisePropertyChanged("Value");

                    // This check stops an update that came from the observer from writing the same
                    // value back into the model.
                    if (this._presetSelectorParameter.Value != value)
                    {
                        this._presetSelectorParameter.Value = value;
                    }
                }
            }
        }
        public string Name
        {
            get { return this._name; }
            private set
            {
                if (value != this._name)
                {
                    this._name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        public PresetSelector_VM ParentSelectorVM
        {
            get { return this._parentSelectorVM; }
            private set
            {
                if (value != this._parentSelectorVM)
                {
                    this._parentSelectorVM = value;
                    this.RaisePropertyChanged("ParentSelectorVM");
                }
            }
        }

        public bool IsUserActivated
        {
            get { return this._isUserActivated; }
            private set
            {
                this._isUserActivated = value;
                this.RaisePropertyChanged("IsUserActivated");
            }
        }


        public bool IsInExclusiveLink
        {
            get {  return this._isInExclusiveLink;}
            private set
            {
                this._isInExclusiveLink = value;
                this.RaisePropertyChanged("IsInExclusiveLink");
            }
        }

        #endregion properties

        public PresetSelectorParameter PresetSelectorParameter { get { return this._presetSelectorParameter; } }
    }
}
