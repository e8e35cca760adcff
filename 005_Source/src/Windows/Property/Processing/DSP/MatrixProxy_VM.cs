using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>Struct of references to core VM
    /// Contained in a struct so replacing core is easier</summary>
    public struct MatrixCore
    {
        /// <summary>Core Metrix Input count</summary>
        public int ValidInputs;
        /// <summary>Core Matrix Output count</summary>
        public int ValidOutputs;
        /// <summary>Core Matrix Inputs</summary>
        public MixerInput_VM[] InputVMs;
        /// <summary>Core Matrix Outputs</summary>
        public MixerOutput_VM[] OutputVMs;
        /// <summary>Core Matrix Crosspoints</summary>
        public Crosspoint_VM[][] CrosspointVMs;

        /// <summary>
        /// CrosspointVMs is read as [output][input] by MatrixProxy_VM. The valid counts may be
        /// smaller than the array lengths.
        /// </summary>
        public MatrixCore(int validInputs, int validOutputs, MixerInput_VM[] inputs, MixerOutput_VM[] outputs, Crosspoint_VM[][] crossponits)
        {
            this.ValidInputs = validInputs;
            this.ValidOutputs = validOutputs;
            this.InputVMs = inputs;
            this.OutputVMs = outputs;
            this.CrosspointVMs = crossponits;
        }
    }

    /// <summary>View Model for a Matrix Proxy
    /// Contains references to all core parameters, so the grid can have a proxy grid.</summary>
    public class MatrixProxy_VM : ViewModelBase
    {
        /// <summary>Backing Valid Number of Inputs</summary>
        int _validInputs;
        /// <summary>Backing Valid Number of Outputs</summary>
        int _validOutputs;

        /// <summary>
        /// One proxy is built per array slot, sized by the array lengths and not by the valid
        /// counts. The proxy arrays are never resized, so later cores must not have longer arrays.
        /// </summary>
        public MatrixProxy_VM(MatrixCore matrixCore)
        {
            _validInputs = matrixCore.ValidInputs;
            _validOutputs = matrixCore.ValidOutputs;

            Inputs = new MixerInputProxy_VM[matrixCore.InputVMs.Length];
            for (int i = 0; i < matrixCore.InputVMs.Length; i++)
                Inputs[i] = new MixerInputProxy_VM(matrixCore.InputVMs[i]);

            Outputs = new MixerOutputProxy_VM[matrixCore.OutputVMs.Length];
            for (int i = 0; i < matrixCore.OutputVMs.Length; i++)
                Outputs[i] = new MixerOutputProxy_VM(matrixCore.OutputVMs[i]);

            // The outer index is the output and the inner index is the input. Example: 4 InputVMs
            // and 2 OutputVMs give 2 rows of 4 crosspoint proxies.
            Crosspoints = new CrosspointProxy_VM[matrixCore.OutputVMs.Length][];
            for (int i = 0; i < matrixCore.OutputVMs.Length; i++)
            {
                Crosspoints[i] = new CrosspointProxy_VM[matrixCore.InputVMs.Length];
                for (int j = 0; j < matrixCore.InputVMs.Length; j++)
                    Crosspoints[i][j] = new CrosspointProxy_VM(matrixCore.CrosspointVMs[i][j]);
            }
        }

        /// <summary>Mixer Inputs</summary>
        public MixerInputProxy_VM[] Inputs { get; private set; }
        /// <summary>Mixer Outputs</summary>
        public MixerOutputProxy_VM[] Outputs { get; private set; }
        /// <summary>Mixer Crosspoints</summary>
        public CrosspointProxy_VM[][] Crosspoints { get; private set; }

        /// <summary>Data Binding Property: Receives True if Header Row 1 should be visible.</summary>
        public bool IsRow1Visible
        {
            // These getters depend only on the valid counts and raise no change on their own.
            // ReplaceCoreVM raises them after the counts change.
            get { return (_validOutputs > 2); }    // Display True for 3 or more Outputs.
        }
        /// <summary>Data Binding Property: Receives True if Header Row 2 should be visible.</summary>
        public bool IsRow2Visible
        {
            get { return (_validOutputs > 3); }    // Display True for 4 or more Outputs.
        }
        /// <summary>Data Binding Property: Receives True if Header Column 0 should be visible.</summary>
        public bool IsColumn0Visible
        {
            get { return (_validInputs > 1); }    // Display True for 2 or more Inputs.
        }
        /// <summary>Data Binding Property: Receives True if Header Column 1 should be visible.</summary>
        public bool IsColumn1Visible
        {
            get { return (_validInputs > 2); }    // Display True for 3 or more Inputs.
        }
        /// <summary>Data Binding Property: Receives True if Header Column 2 should be visible.</summary>
        public bool IsColumn2Visible
        {
            get { return (_validInputs > 3); }    // Display True for 4 or more Inputs.
        }
        /// <summary>Data Binding Property: Receives True if Header Column 3 should be visible.</summary>
        public bool IsColumn3Visible
        {
            get { return (_validInputs > 0); }    // Display True for 1 or more Inputs.
        }

        /// <summary>Used to enable/disable the Input and Output Meters to asynch and skew timing</summary>
        /// <param name="enabled">True to enable the display of meters</param>
        public void EnableMeters(bool enabled)
        {
            // An input proxy built from a null core has no meter, so it is skipped. Output proxies
            // always create their meter in the constructor.
            foreach (MixerInputProxy_VM input in Inputs)
                if (input.InputMeter != null)
                    input.InputMeter.IsVisible = enabled;
            foreach (MixerOutputProxy_VM output in Outputs)
                output.OutputMeter.IsVisible = enabled;
        }

        /// <summary>Point the existing proxies at a new model's core VMs.</summary>
        public void ReplaceCoreVM(MatrixCore matrixCore)
        {
            // The counts are set first so the visibility notifications at the end read the new
            // values.
            _validInputs = matrixCore.ValidInputs;
            _validOutputs = matrixCore.ValidOutputs;

            // The loops run over the new core's lengths but index the existing proxy arrays, so
            // the new arrays must be no longer than the first ones. Null inputs and crosspoints
            // are skipped and keep their previous core. Outputs are not skipped and must be
            // non-null.
            for (int i = 0; i < matrixCore.InputVMs.Length; i++)
                if (matrixCore.InputVMs[i] != null)
                    Inputs[i].ReplaceCoreVM(matrixCore.InputVMs[i]);

            for (int i = 0; i < matrixCore.OutputVMs.Length; i++)
                Outputs[i].ReplaceCoreVM(matrixCore.OutputVMs[i]);

            for (int i = 0; i < matrixCore.OutputVMs.Length; i++)
                for (int j = 0; j < matrixCore.InputVMs.Length; j++)
                    if (matrixCore.CrosspointVMs[i][j] != null)
                        Crosspoints[i][j].ReplaceCoreVM(matrixCore.CrosspointVMs[i][j]);

            // Meters are switched on again only while a host is connected. Otherwise their
            // visibility is left as it was.
            if (VMLocator.MainStatic.IsHostConnected)
                EnableMeters(true);

            // These names must match the getters above exactly, since they are passed as strings.
            RaisePropertyChanged("IsRow1Visible");
            RaisePropertyChanged("IsRow2Visible");
            RaisePropertyChanged("IsColumn0Visible");
            RaisePropertyChanged("IsColumn1Visible");
            RaisePropertyChanged("IsColumn2Visible");
            RaisePropertyChanged("IsColumn3Visible");
        }
    }

    /// <summary>View Model for a Matrix Crosspoint
    /// The Mixer Crosspoint has 3 parameters.</summary>
    public class CrosspointProxy_VM : ViewModelBase
    {
        /// <summary>
        /// A null core leaves CoreVM and every control null. Controls are created only for the
        /// parts the core has. ReplaceCoreVM then finds them non-null and repoints them to the same
        /// parts.
        /// </summary>
        public CrosspointProxy_VM(Crosspoint_VM crosspointVM)
        {
            if (crosspointVM != null)
            {
                if (crosspointVM.Gain != null)
                    Gain = new SystemLevelProxy_VM(crosspointVM.Gain);
                if (crosspointVM.Enabled != null)
                    Enabled = new BoolProxy_VM(crosspointVM.Enabled);
                if (crosspointVM.Priority != null)
                    Priority = new BoolProxy_VM(crosspointVM.Priority);
                ReplaceCoreVM(crosspointVM);
            }
        }

        /// <summary>Core View Model</summary>
        public Crosspoint_VM CoreVM { get; private set; }

        /// <summary>Gain control</summary>
        public SystemLevelProxy_VM Gain { get; private set; }
        /// <summary>Enabled control</summary>
        public BoolProxy_VM Enabled { get; private set; }
        /// <summary>Priority control</summary>
        public BoolProxy_VM Priority { get; private set; }


        /// <summary>Used to replace the Core VM.</summary>
        /// <param name="newCoreVM">New Core VM</param>
        public void ReplaceCoreVM(Crosspoint_VM newCoreVM)
        {
            // Unhook from the old core first so it stops forwarding changes here. Removing a new
            // delegate works because delegates for the same method on the same instance compare
            // equal.
            if (CoreVM != null)
                CoreVM.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            // newCoreVM must be non-null, since its members are read below.
            CoreVM = newCoreVM;

            // A part missing from the new core leaves its proxy pointing at the old core's part. A
            // part seen for the first time gets its proxy created here.
            if (newCoreVM.Gain != null)
            {
                if (Gain != null)
                    Gain.ReplaceCoreVM(CoreVM.Gain);
                else
                    Gain = new SystemLevelProxy_VM(CoreVM.Gain);
            }
            if (newCoreVM.Enabled != null)
            {
                if (Enabled != null)
                    Enabled.ReplaceCoreVM(CoreVM.Enabled);
                else
                    Enabled = new BoolProxy_VM(CoreVM.Enabled);
            }
            if (newCoreVM.Priority != null)
            {
                if (Priority != null)
                    Priority.ReplaceCoreVM(CoreVM.Priority);
                else
                    Priority = new BoolProxy_VM(CoreVM.Priority);
            }

            // Subscribe last, after every control points at the new core.
            CoreVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);
        }
        /// <summary>Listen for Core's Property Changed Event, resend for only the Crosspoint View Model to redraw that Proxy Controls. </summary>
        /// <param name="sender"></param>
        /// <param name="e">Contains updated property name</param>
        void coreVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The core's property name is forwarded unchanged, so it must match a property of this
            // proxy for bindings to refresh. Any exception is discarded and never reaches the
            // core.
            try
            {
                RaisePropertyChanged(e.PropertyName);
            }
            catch { }
        }
    }

    /// <summary>View Model for a Mixer Input Proxy
    /// Mixer Input has several parameters.</summary>
    public class MixerInputProxy_VM : ViewModelBase
    {
        /// <summary>
        /// With a null core, CoreVM, InputMeter and Mute stay null. Number and Name must then not
        /// be read, since they go through CoreVM.
        /// </summary>
        public MixerInputProxy_VM(MixerInput_VM mixerInputVM)
        {
            if (mixerInputVM != null)
            {
                // Creating these first makes the ReplaceCoreVM call below repoint them instead of
                // creating them again.
                InputMeter = new MixerSigOlMeterProxy_VM(mixerInputVM.InputMeter);
                Mute = new BoolProxy_VM(mixerInputVM.Mute);
                ReplaceCoreVM(mixerInputVM);
            }
        }

        /// <summary>Core View Model</summary>
        public MixerInput_VM CoreVM { get; private set; }

        /// <summary>Mixer Input Number</summary>
        public int Number { get { return CoreVM.Number; } set { CoreVM.Number = value; } }
        /// <summary>Mixer Input Name</summary>
        public string Name { get { return CoreVM.Name; } set { CoreVM.Name = value; } }

        /// <summary>Meter control</summary>
        public MixerSigOlMeterProxy_VM InputMeter { get; private set; }
        /// <summary>Mute control</summary>
        public BoolProxy_VM Mute { get; private set; }

        /// <summary>Used to replace the Core VM.</summary>
        /// <param name="newCoreVM">New Core VM</param>
        public void ReplaceCoreVM(MixerInput_VM newCoreVM)
        {
            // Unhook from the old core before switching so it no longer forwards changes here.
            if (CoreVM != null)
                CoreVM.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            CoreVM = newCoreVM;

            if (Mute != null)
                Mute.ReplaceCoreVM(CoreVM.Mute);
            else
                Mute = new BoolProxy_VM(CoreVM.Mute);

            if (InputMeter != null)
                InputMeter.ReplaceCoreVM(CoreVM.InputMeter);
            else
                InputMeter = new MixerSigOlMeterProxy_VM(CoreVM.InputMeter);

            CoreVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            // Number and Name are read through CoreVM, so they are raised by hand after a swap.
            // Later changes arrive through the forwarding handler.
            RaisePropertyChanged("Number");
            RaisePropertyChanged("Name");
        }

        /// <summary>Listen for Core's Property Changed Event, resend for only the Input View Model to redraw that Proxy Controls. </summary>
        /// <param name="sender"></param>
        /// <param name="e">Contains updated property name</param>
        void coreVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                RaisePropertyChanged(e.PropertyName);
            }
            catch { }
        }
    }

    /// <summary>View Model for a Mixer Output Proxy
    /// Mixer Output has several parameters.</summary>
    public class MixerOutputProxy_VM : ViewModelBase
    {

        /// <summary>
        /// The core must be non-null. All three controls are always created, and ReplaceCoreVM
        /// relies on that by calling them without null checks.
        /// </summary>
        public MixerOutputProxy_VM(MixerOutput_VM mixerOutputVM)
        {
            Gain = new SystemLevelProxy_VM(mixerOutputVM.Gain);
            Mute = new BoolProxy_VM(mixerOutputVM.Mute);
            OutputMeter = new StandardMeterProxy_VM(mixerOutputVM.OutputMeter);
            ReplaceCoreVM(mixerOutputVM);
        }

        /// <summary>Core View Model</summary>
        public MixerOutput_VM CoreVM { get; private set; }

        /// <summary>Mixer Output Number</summary>
        public int Number { get { return CoreVM.Number; } set { CoreVM.Number = value; } }
        /// <summary>Mixer Output Name</summary>
        public string Name { get { return CoreVM.Name; } set { CoreVM.Name = value; } }

        /// <summary>Gain control</summary>
        public SystemLevelProxy_VM Gain { get; private set; }
        /// <summary>Mute control</summary>
        public BoolProxy_VM Mute { get; private set; }
        /// <summary>Meter control</summary>
        public StandardMeterProxy_VM OutputMeter { get; private set; }

        /// <summary>Used to replace the Core VM.</summary>
        /// <param name="newCoreVM">New Core VM</param>
        public void ReplaceCoreVM(MixerOutput_VM newCoreVM)
        {
            // Unhook from the old core before switching so it no longer forwards changes here.
            if (CoreVM != null)
                CoreVM.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            CoreVM = newCoreVM;

            Gain.ReplaceCoreVM(CoreVM.Gain);
            Mute.ReplaceCoreVM(CoreVM.Mute);
            OutputMeter.ReplaceCoreVM(CoreVM.OutputMeter);


            CoreVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            // Raised by hand because both properties read through the CoreVM that was just
            // replaced.
            RaisePropertyChanged("Number");
            RaisePropertyChanged("Name");
        }

        /// <summary>Listen for Core's Property Changed Event, resend for only the Output View Model to redraw that Proxy Controls. </summary>
        /// <param name="sender"></param>
        /// <param name="e">Contains updated property name</param>
        void coreVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                RaisePropertyChanged(e.PropertyName);
            }
            catch { }
        }
    }
}
