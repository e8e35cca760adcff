/*
 * Builds the view models that stand for hardware in the workspace: the palette of device models
 * offered by family, the root HAL cabinet with its ports, controls and analog channels, the
 * devices that sit on a port, and single audio-channel and logic/relay items. Each call turns
 * stored IDs into a family and model through Model_IDConverters, then uses switches to pick a
 * view-model type, a DEVICE_PROPERTYSET flag combination and a property-panel view model. The
 * cabinet and device creators then walk the model object's ports, audio ports and controls and
 * fill the new view model's collections from them. The class keeps no state between calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

//Rooster classes
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// A static factory with no fields, so its methods can be called in any order. The only state a
    /// call touches is the set of collections on the view model it is given or creates.
    /// </summary>
    public static class HardwareVMManager
    {
        /**
        * Create HardwarePaletteVM that holds a bunch of HardwarePaletteDeviceVM.  
        */
        public static HardwarePalette_VM CreateHardwarePaletteVM()
        {
            HardwarePalette_VM paletteVM = new HardwarePalette_VM();

            // Each add method clears its family's list before filling it, so running them again on
            // the same palette rebuilds the lists rather than duplicating entries.
            addEXPDevices( paletteVM );
            addRADDevices( paletteVM );
            addDRDevices( paletteVM );

            return paletteVM;
        }


        /// <summary>
        /// Fills the expansion family with its single entry, EXP1, after removing anything already
        /// there.
        /// </summary>
        public static void addEXPDevices( HardwarePalette_VM paletteVM )
        {
            paletteVM.EXPFamily.Devices.Clear();

            paletteVM.EXPFamily.Devices.Add(new HardwarePaletteEXP_VM() { 
                Model = DEVICE_MODEL.EXP1 
            });
        }


        /// <summary>
        /// Clears the RAD family and refills it with 19 entries. The order of the Add calls below
        /// is the order the collection holds them.
        /// </summary>
        public static void addRADDevices( HardwarePalette_VM paletteVM )
        {
            paletteVM.RADFamily.Devices.Clear();

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD1  
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD2 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM()
            { 
                Model = DEVICE_MODEL.RAD3 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD4  
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD5  
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD6  
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD7  
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD8  
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD9 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD11 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() {
                Model = DEVICE_MODEL.RAD12
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD14 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD15 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD16 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD18 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.RAD23 
            });

            // AM1, AM2 and PAGER1 are placed in the RAD family here, and createRADVM builds each
            // of them as a Rad_VM with its own property panel.
            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.AM1 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.AM2 
            });

            paletteVM.RADFamily.Devices.Add(new HardwarePaletteRAD_VM() { 
                Model = DEVICE_MODEL.PAGER1 
            });
        }

        /// <summary>
        /// Clears the digital-remote family and adds DR1, DR2 and DR3, the same three models that
        /// createDRVM handles by name.
        /// </summary>
        public static void addDRDevices( HardwarePalette_VM paletteVM )
        {
            paletteVM.DRFamily.Devices.Clear();

            paletteVM.DRFamily.Devices.Add(new HardwarePaletteDR_VM() { 
                Model = DEVICE_MODEL.DR1 
            });
            paletteVM.DRFamily.Devices.Add(new HardwarePaletteDR_VM() { 
                Model = DEVICE_MODEL.DR2 
            });
            paletteVM.DRFamily.Devices.Add(new HardwarePaletteDR_VM() { 
                Model = DEVICE_MODEL.DR3 
            });
        }

        //Creates the root cabinet VM when project is loaded or a device is created in the workspace
        public static HalBase_VM CreateHostDeviceVM(Device device, Host host)
        {
            // Stays null unless the model turns out to be HAL1, because that model is the only one
            // with a construction branch below.
            HalBase_VM hostVM = null;
            
            // Only the device is checked here; host may be null and is handled further down.
            if (device == null)
            {
                // The exception is thrown before any view model is built, so a null device never
                // yields a half-filled object.
                throw new NullReferenceException("Your root device or host object is null and can not be, there is a major system error happening.");
            }

            // The model comes from the device's own ModelID rather than from a parameter, so the
            // cabinet type is decided by what the stored device says it is.
            DEVICE_MODEL model = Model_IDConverters.GetModelFromModelId(device.ModelID);

            if (model == DEVICE_MODEL.HAL1)
            {
                // The casts to Hal1_VM further down depend on this concrete type being created
                // here.
                hostVM = new Hal1_VM(device, host);

                //Create rads, drs and exp ports
                foreach (DevicePort port in device.DevicePorts)
                {
                    // Each port's family comes from its port type ID. Families other than RAD, DR
                    // and EXP fall through the switch and get no view model.
                    FAMILY_TYPE portFamily = Model_IDConverters.GetFamilyFromPortTypeId(port.DevicePortTypeID);

                    switch (portFamily)
                    {
                        // RAD and DR ports are appended in the order the device lists them, so
                        // Rads and DRs follow the stored port order.
                        case FAMILY_TYPE.RAD:

                            ((Hal1_VM)hostVM).Rads.Add(new Port_VM(portFamily, port, hostVM));
                            break;

                        case FAMILY_TYPE.DR:

                            ((Hal1_VM)hostVM).DRs.Add(new Port_VM(portFamily, port, hostVM));
                            break;

                        // There is a single expansion-port property, so each EXP port found
                        // overwrites it and the last one listed is the one kept.
                        case FAMILY_TYPE.EXP:

                            ((Hal1_VM)hostVM).MyExpansionPortVM = new Port_VM(portFamily, port, hostVM);
                            break;
                    }
                }


                
                // Analog channels are built after the ports. HAL1 is passed as the model so each
                // channel item is tagged with it, and the four collections receive channel items
                // and port-level nodes for inputs and outputs.
                CreateHALEXPAudioChannels(model, device.AudioPorts,
                    
                    ((Hal1_VM)hostVM).AnalogInputs, ((Hal1_VM)hostVM).AnalogInputNodes,
                    ((Hal1_VM)hostVM).AnalogOutputs, ((Hal1_VM)hostVM).AnalogOutputNodes);

                //Create relay ports
                foreach (DeviceControl deviceControl in device.DeviceControls[0])
                {
                    // Index 0 of DeviceControls is read as the relay list. For each entry, only
                    // Controls[0][0], the first control of the first group, becomes a relay port,
                    // so that nested entry must exist.
                    Control control = deviceControl.Controls[0][0];

                    ((Hal1_VM)hostVM).Relays.Add(new Port_VM(FAMILY_TYPE.RELAY, deviceControl, control, hostVM));
                }

                //Create logic ports
                foreach (DeviceControl deviceControl in device.DeviceControls[1])
                {
                    // This loop has the same shape as the relay loop but reads index 1 as the
                    // logic list. Controls[0][0] must exist for each entry here too.
                    Control control = deviceControl.Controls[0][0];

                    ((Hal1_VM)hostVM).Logics.Add(new Port_VM(FAMILY_TYPE.LOGIC, deviceControl, control, hostVM));
                }

                if (host != null)   //In the xaml there isn't property window in the edit HAL dialog, so this helps bypass
                {
                    // The property panel is given hostVM itself and is created only after all
                    // port, channel and control collections are filled.
                    hostVM.PropertyVM = new HALProperty_VM(hostVM);
                }

            }

            hostVM.HasLabels = false; //Default to false, as it is only relevant for RADs and DRs.

            return hostVM;
        }

        /// <summary>
        /// Turns every channel of every audio port into two Port_VMs: one built from the channel
        /// and one built from the whole port, both carrying the port's Sequence. The family from
        /// the port type ID decides the destination: channel items go to analogInputs or
        /// analogOutputs, port items to the matching Nodes list. Example: a port with three
        /// channels adds three channel items and three port items. A null collection is simply
        /// skipped.
        /// </summary>
        private static void CreateHALEXPAudioChannels(DEVICE_MODEL model, AudioPortList audioPortList,
            ObservableCollection<Port_VM> analogInputs, ObservableCollection<Port_VM> analogInputNodes,
            ObservableCollection<Port_VM> analogOutputs, ObservableCollection<Port_VM> analogOutputNodes)
        {
            FAMILY_TYPE family;
            CHANNEL_DIRECTION direction;
            
            foreach (AudioPort audioPort in audioPortList)
            {
                family = Model_IDConverters.GetFamilyFromAudioPortTypeId(audioPort.AudioPortTypeID);

                // Direction is taken from the audio port alone, with any value other than INPUT
                // treated as OUTPUT. It is worked out separately from the family above.
                direction = audioPort.Direction == Elsalix.VelveTia.Enums.AudioDirection.INPUT ? 
                    CHANNEL_DIRECTION.INPUT : CHANNEL_DIRECTION.OUTPUT;

                foreach (Channel channel in audioPort.Channels)
                {
                    // Both objects are created before the family is checked, so for families other
                    // than the two analog ones they are built and then discarded.
                    Port_VM input = new Port_VM(family, model, direction, channel, audioPort.Sequence);
                    // This item is built from the audio port rather than the channel, so every
                    // channel of one port produces a node that refers to the same port.
                    Port_VM output = new Port_VM(family, model, direction, audioPort, audioPort.Sequence);

                    switch (family)
                    {
                        case FAMILY_TYPE.ANALOG_INPUT:

                            if (analogInputs != null)
                            {
                                analogInputs.Add(input);
                            }

                            if (analogInputNodes != null)
                            {
                                analogInputNodes.Add(output);
                            }

                            break;
                        case FAMILY_TYPE.ANALOG_OUTPUT:

                            if (analogOutputs != null)
                            {
                                analogOutputs.Add(input);
                            }

                            if (analogOutputNodes != null)
                            {
                                analogOutputNodes.Add(output);
                            }

                            break;
                        // Any other audio family adds nothing to the four collections.
                        default:
                            break;
                    }
                }

            }

        }


        //If device is not null, a model change is replacing the existing device, so family and model
        //are taken from the device
        public static Device_VM CreateDeviceVM( Port_VM portVM, Device device)
        {
            // With no device, the family comes from the port being filled and the model stays
            // DEFAULT, which yields a placeholder view model. Example: a RAD port with a null
            // device gives family RAD and model DEFAULT, so createRADVM returns a Rad_VM with no
            // channels and no property flags.
            FAMILY_TYPE family = portVM.Family;
            DEVICE_MODEL model = DEVICE_MODEL.DEFAULT;

            if (device != null)//Not null so a model change command is trying to change the model
            {
                family = Model_IDConverters.GetFamilyFromModelId(device.ModelID);
                model = Model_IDConverters.GetModelFromModelId(device.ModelID);
            }

            Device_VM device_VM = null;

            // Families other than EXP, RAD and DR leave device_VM null, and null is what the
            // caller receives.
            switch(family)
            {
                case FAMILY_TYPE.EXP:

                    // Each creator receives the chosen model, the port and the device, which is
                    // null when a placeholder is being made.
                    device_VM = createExpVM(model, portVM, device);
                    break;

                case FAMILY_TYPE.RAD:

                    device_VM = createRADVM(model, portVM, device);
                    break;

                case FAMILY_TYPE.DR:

                    device_VM = createDRVM(model, portVM, device);
                    break;

                default:
                    break;
            }

            return device_VM;
        }

        //region helper methods to create Device
        private static Device_VM createExpVM(DEVICE_MODEL model, Port_VM portVM, Device device)
        {
            Device_VM device_VM = null;

            // EXP1 is only reached when a device was passed, because CreateDeviceVM supplies
            // DEFAULT otherwise. The port loop below reads device.DevicePorts and relies on that.
            if (model == DEVICE_MODEL.EXP1)
            {
                device_VM = new Exp1_VM(model, portVM, device);

                //Create the expansion and rad ports
                foreach(DevicePort port in device.DevicePorts)
                {
                    // The EXP port becomes the single ExpansionPortVM and RAD ports are appended
                    // to Rads in stored order. Other families are ignored.
                    FAMILY_TYPE portFamily = Model_IDConverters.GetFamilyFromPortTypeId(port.DevicePortTypeID);

                    switch(portFamily)
                    {
                        case FAMILY_TYPE.EXP:

                            ((Exp1_VM)device_VM).ExpansionPortVM = new Port_VM(portFamily, port, device_VM);

                            break;

                        case FAMILY_TYPE.RAD:

                            ((Exp1_VM)device_VM).Rads.Add(new Port_VM(portFamily, port, device_VM));
                            break;
                    }
                }

                // EXP1 gets only name/locate and status/health, with no IO-channel, LED or
                // backlight flags.
                device_VM.PropertySet = (DEVICE_PROPERTYSET.NameAndLocate | DEVICE_PROPERTYSET.StatusAndHealth);
                device_VM.PropertyVM = new EXPProperty_VM(device_VM);
            }
            else
            {
                // Any other model, DEFAULT included, becomes an Exp0_VM with model EXP0 whatever
                // value was passed in. No PropertySet or PropertyVM is assigned here.
                device_VM = new Exp0_VM(DEVICE_MODEL.EXP0, portVM, device);
            }

            device_VM.HasLabels = false; //Default to false, as it is only relevant for RADs and DRs.

            return device_VM;
        }


        private static Rad_VM createRADVM(DEVICE_MODEL model, Port_VM portVM, Device device)
        {
            Rad_VM rad_VM = null;

            // The Rad_VM is created for every model, DEFAULT included, and is then filled in step
            // by step.
            rad_VM = new Rad_VM(model, portVM, device);

            // Audio channels exist only when a device backs this view model, so a DEFAULT
            // placeholder gets none.
            if(device != null)
            {
                CreateRADAudioChannels(model, device.AudioPorts, rad_VM.HardwareInputs,
                    rad_VM.HardwareOutputs, rad_VM.IONodes);
            }

            // For DEFAULT, none of PropertySet, HasLabels or PropertyVM is assigned here; they
            // keep whatever the Rad_VM constructor gives them.
            if (model != DEVICE_MODEL.DEFAULT)
            {
                // Every concrete RAD-family model starts from these three flags, and the switch
                // may add one more. For RAD1 the result is NameAndLocate | StatusAndHealth |
                // IOChannels | LEDSettings.
                rad_VM.PropertySet = (DEVICE_PROPERTYSET.NameAndLocate |
                    DEVICE_PROPERTYSET.StatusAndHealth |
                    DEVICE_PROPERTYSET.IOChannels);

                switch (model)
                {
                    // These fifteen models share LED settings, labels turned on, and the
                    // SBRProperty_VM panel.
                    case DEVICE_MODEL.RAD1:
                    case DEVICE_MODEL.RAD2:
                    case DEVICE_MODEL.RAD3:
                    case DEVICE_MODEL.RAD4:
                    case DEVICE_MODEL.RAD5:
                    case DEVICE_MODEL.RAD6:
                    case DEVICE_MODEL.RAD7:
                    case DEVICE_MODEL.RAD8:
                    case DEVICE_MODEL.RAD9:
                    case DEVICE_MODEL.RAD11:
                    case DEVICE_MODEL.RAD12:
                    case DEVICE_MODEL.RAD14:
                    case DEVICE_MODEL.RAD15:
                    case DEVICE_MODEL.RAD18:
                    case DEVICE_MODEL.RAD23:

                        rad_VM.PropertySet |= DEVICE_PROPERTYSET.LEDSettings;
                        rad_VM.HasLabels = true;
                        rad_VM.PropertyVM = new SBRProperty_VM(rad_VM);

                        break;

                    // RAD16 uses the same SBRProperty_VM panel but gets no LEDSettings flag and no
                    // labels, so its set stays at the three base flags.
                    case DEVICE_MODEL.RAD16:      //No Soft Func on this model

                        rad_VM.HasLabels = false;
                        rad_VM.PropertyVM = new SBRProperty_VM(rad_VM);
                        break;

                    // PAGER1 adds backlight settings instead of LED settings and gets its own
                    // property panel.
                    case DEVICE_MODEL.PAGER1:

                        rad_VM.PropertySet |= DEVICE_PROPERTYSET.BacklightSettings;
                        rad_VM.HasLabels = false;
                        rad_VM.PropertyVM = new Pager1Property_VM(rad_VM);
                        break;

                    // Both AM models share AM1Property_VM and keep the three base flags unchanged.
                    case DEVICE_MODEL.AM1:
                    case DEVICE_MODEL.AM2:

                        rad_VM.HasLabels = false;
                        rad_VM.PropertyVM = new AM1Property_VM(rad_VM);
                        break;

                    // A non-DEFAULT model not listed above keeps the three base flags, but gets no
                    // property panel and no HasLabels assignment.
                    default:
                        break;
                }
            }

            return rad_VM;
        }


        /// <summary>
        /// Unlike the HAL version, each audio port yields one Port_VM per channel carrying that
        /// channel's own Sequence, plus a single port-level node carrying the port's Sequence.
        /// Example: an input port with two channels adds two items to inputs and one to ioNodes.
        /// The three collections are used without null checks, so callers must supply all of them.
        /// </summary>
        private static void CreateRADAudioChannels(DEVICE_MODEL model, AudioPortList audioPortList,
            ObservableCollection<Port_VM> inputs, ObservableCollection<Port_VM> outputs, 
            ObservableCollection<Port_VM> ioNodes)
        {
            foreach (AudioPort audioPort in audioPortList)
            {
                FAMILY_TYPE family = Model_IDConverters.GetFamilyFromAudioPortTypeId(audioPort.AudioPortTypeID);

                // A port with BlockTypeID 0 adds no channels and no node at all.
                if (audioPort.BlockTypeID != 0) //0 = Mix Minus
                {
                    // Any direction other than INPUT goes to the output branch.
                    if (audioPort.Direction == Elsalix.VelveTia.Enums.AudioDirection.INPUT)
                    {
                        foreach (Channel channel in audioPort.Channels)
                        {
                            inputs.Add(new Port_VM(family, model,
                                CHANNEL_DIRECTION.INPUT, channel, channel.Sequence));
                        }

                        // The node is added after that port's channels, so ioNodes holds input and
                        // output nodes interleaved in audio-port order.
                        ioNodes.Add(new Port_VM(family, model,
                            CHANNEL_DIRECTION.INPUT, audioPort, audioPort.Sequence));
                    }
                    else
                    {
                        foreach (Channel channel in audioPort.Channels)
                        {
                            outputs.Add(new Port_VM(family, model, 
                                CHANNEL_DIRECTION.OUTPUT, channel, channel.Sequence));
                        }

                        ioNodes.Add(new Port_VM(family, model, 
                            CHANNEL_DIRECTION.OUTPUT, audioPort, audioPort.Sequence));
                    }
                }
            }
        }


        private static DigitalRemote_VM createDRVM(DEVICE_MODEL model, Port_VM portVM, Device device)
        {
            DigitalRemote_VM dr_VM = null;

            // The view model is built for every model, but flags and a property panel are set only
            // for non-DEFAULT models.
            dr_VM = new DigitalRemote_VM(model, portVM, device);

            if (model != DEVICE_MODEL.DEFAULT)
            {
                // Every digital remote gets backlight settings in its base set, where RAD-family
                // devices get IOChannels instead.
                dr_VM.PropertySet = (DEVICE_PROPERTYSET.NameAndLocate |
                    DEVICE_PROPERTYSET.StatusAndHealth |
                    DEVICE_PROPERTYSET.BacklightSettings);

                switch (model)
                {
                    // Each named DR adds ControlMode and gets its own property-panel class. An
                    // unlisted model keeps only the base flags and gets no panel.
                    case DEVICE_MODEL.DR1:

                        dr_VM.PropertySet |= DEVICE_PROPERTYSET.ControlMode;
                        dr_VM.PropertyVM = new DR1Property_VM(dr_VM);
                        break;

                    case DEVICE_MODEL.DR2:

                        dr_VM.PropertySet |= DEVICE_PROPERTYSET.ControlMode;
                        dr_VM.PropertyVM = new DR2Property_VM(dr_VM);
                        break;

                    case DEVICE_MODEL.DR3:

                        dr_VM.PropertySet |= DEVICE_PROPERTYSET.ControlMode;
                        dr_VM.PropertyVM = new DR3Property_VM(dr_VM);
                        break;

                    default:
                        break;
                }
                
            }

            dr_VM.HasLabels = false; //Default to false, as it is only relevant for RADs and DRs.

            return dr_VM;
        }



        /// <summary>
        /// Looks up the connector kind and a display range label for one channel, using the device
        /// model, the direction and the 1-based channel number, then wraps them with the channel in
        /// an AudioChannel_VM. Any combination not matched below keeps the DEFAULT connector and
        /// the label set before the switch, and the view model is still created. Examples of
        /// unmatched cases are an output on an input-only model or a channel number past the listed
        /// cases.
        /// </summary>
        public static AudioChannel_VM CreateAudioChannelVM(DEVICE_MODEL model, Channel channel,
            CHANNEL_DIRECTION channelDirection, uint channelNumber)
        {
            CONNECTOR_TYPE connector = CONNECTOR_TYPE.DEFAULT;
            string rangeType = string.Empty;

            switch (model)
            {
                // HAL1 ignores channelNumber: every input is a Euro input labelled Mic/Line, and
                // every output is a Euro output labelled Line.
                case DEVICE_MODEL.HAL1:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                    {
                        connector = CONNECTOR_TYPE.EURO_IN;
                        rangeType = "Mic/Line";
                    }
                    else
                    {
                        connector = CONNECTOR_TYPE.EURO_OUT;
                        rangeType = "Line";
                    }
                    break;

                // Models that only list input cases (RAD1, RAD2, RAD3, RAD7, RAD18, PAGER1) leave
                // their outputs at the defaults. RAD4 is the reverse and maps only outputs.
                case DEVICE_MODEL.RAD1:

                    // The switch is the whole body of this if, written without braces.
                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD2:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.RCA_MONO_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD3:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD4:

                    if (channelDirection == CHANNEL_DIRECTION.OUTPUT)
                        switch (channelNumber)
                        {

                            case 1:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD5:

                    // The else pairs with the direction if, because the switch is that if's only
                    // statement. Input channels therefore use the first switch, and every other
                    // direction uses the second.
                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "AES3";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "AES3";
                                break;
                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {

                            case 1:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "AES3";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "AES3";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD6:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.RCA_1_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.RCA_2_WITH_TRSMINI;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {

                            case 1:
                                connector = CONNECTOR_TYPE.RCA_1_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.RCA_2_WITH_TRSMINI;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD7:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }

                    break;

                // RAD8 maps only one input channel but two outputs, so input channel 2 keeps the
                // defaults.
                case DEVICE_MODEL.RAD8:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                    {
                        if (channelNumber == 1)
                        {
                            connector = CONNECTOR_TYPE.XLR_IN;
                            rangeType = "Mic";
                        }
                    }
                    else
                    {
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.RCA_1_WITH_TRSMINI;
                                rangeType = "Line";
                                break;
                            case 2:
                                connector = CONNECTOR_TYPE.RCA_2_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }
                    }

                    break;

                // RAD9 maps channel 1 in each direction and nothing else.
                case DEVICE_MODEL.RAD9:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                    {
                        if (channelNumber == 1)
                        {
                            connector = CONNECTOR_TYPE.XLR_IN;
                            rangeType = "Mic";
                        }
                    }
                    else
                    {
                        if (channelNumber == 1)
                        {
                            connector = CONNECTOR_TYPE.XLR_OUT;
                            rangeType = "Line";
                        }
                    }

                    break;

                case DEVICE_MODEL.RAD11:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.RCA_MONO_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.RCA_1_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.RCA_2_WITH_TRSMINI;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD12:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {

                            case 1:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD14:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Mic";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.RCA_MONO_WITH_TRSMINI;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD15:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = "Line";
                                break;

                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.XLR_OUT;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD16:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.EURO_IN;
                                rangeType = "Mic/Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.EURO_IN;
                                rangeType = "Mic/Line";
                                break;

                            default:
                                break;
                        }
                    else
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.EURO_OUT;
                                rangeType = "Line";
                                break;

                            case 2:
                                connector = CONNECTOR_TYPE.EURO_OUT;
                                rangeType = "Line";
                                break;
                            default:
                                break;
                        }

                    break;

                case DEVICE_MODEL.RAD18:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                    switch (channelNumber)
                    {
                        case 1:
                            connector = CONNECTOR_TYPE.XLR_IN;
                            rangeType = "Mic";
                            break;

                        case 2:
                            // Channel 2 of RAD18 uses the TRS connector for a line input, while
                            // channel 1 is an XLR mic input.
                            connector = CONNECTOR_TYPE.TRS;
                            rangeType = "Line";
                            break;

                        default:
                            break;
                    }

                    break;

                // Like RAD9, only channel 1 is mapped in each direction, both at line level.
                case DEVICE_MODEL.RAD23:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                    {
                        if (channelNumber == 1)
                        {
                            connector = CONNECTOR_TYPE.XLR_IN;
                            rangeType = "Line";
                        }
                    }
                    else
                    { 
                        if (channelNumber == 1)
                        {
                            connector = CONNECTOR_TYPE.XLR_OUT;
                            rangeType = "Line";
                        }
                    }
                    break;


                // AM1 has seven mapped inputs and no outputs: four numbered mics, two aux inputs
                // on different connectors, and one USB input.
                case DEVICE_MODEL.AM1:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                // String.Format builds a numbered label, so channel 1 reads "Mic:
                                // 1" and channel 5 below reads "Aux: 1". The number in the label
                                // restarts for each kind of input instead of following
                                // channelNumber.
                                rangeType = String.Format("{0}: {1}", "Mic", 1);
                                break;
                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 2);
                                break;
                            case 3:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 3);
                                break;
                            case 4:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 4);
                                break;
                            case 5:
                                connector = CONNECTOR_TYPE.RCA_MONO;
                                rangeType = String.Format("{0}: {1}", "Aux", 1);
                                break;
                            case 6:
                                connector = CONNECTOR_TYPE.TRS_MINI;
                                rangeType = String.Format("{0}: {1}", "Aux", 2);
                                break;
                            case 7:
                                // The USB channel's label carries no number.
                                connector = CONNECTOR_TYPE.USB;
                                rangeType = "USB";
                                break;
                            default:
                                break;
                        }
                    
                    break;

                // AM2 maps eight XLR mic inputs, each labelled with its own channel number, so
                // channel 8 gives "Mic: 8". Outputs keep the defaults.
                case DEVICE_MODEL.AM2:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                        switch (channelNumber)
                        {
                            case 1:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 1);
                                break;
                            case 2:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 2);
                                break;
                            case 3:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 3);
                                break;
                            case 4:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 4);
                                break;
                            case 5:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 5);
                                break;
                            case 6:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 6);
                                break;
                            case 7:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 7);
                                break;
                            case 8:
                                connector = CONNECTOR_TYPE.XLR_IN;
                                rangeType = String.Format("{0}: {1}", "Mic", 8);
                                break;
                            default:
                                break;
                        }

                    break;

                // PAGER1 maps a single mic input on channel 1, and every other channel or
                // direction keeps the defaults.
                case DEVICE_MODEL.PAGER1:

                    if (channelDirection == CHANNEL_DIRECTION.INPUT)
                    {
                        if (channelNumber == 1)
                        {
                            connector = CONNECTOR_TYPE.XLR_IN;
                            rangeType = "Mic";
                        }
                    }

                    break;

                // Models with no case here, such as the EXP and DR models, get the default
                // connector and label.
                default:

                    break;
            }

            // The channel is passed through unchanged; only the connector and label come from the
            // table above.
            return new AudioChannel_VM(channel, channelDirection, connector, rangeType);
            
        }

        /// <summary>
        /// Forwards its arguments unchanged to AudioPort_VM. No connector or label lookup is done
        /// for ports, unlike for channels.
        /// </summary>
        public static AudioPort_VM CreateAudioPortVM(AudioPort audioPort, DEVICE_MODEL model,
            CHANNEL_DIRECTION channelDirection, uint channelNumber)
        {
            return new AudioPort_VM(audioPort, model, channelDirection, channelNumber);
        }


        /// <summary>
        /// Builds the view model for one logic input or relay output, choosing by the family of the
        /// device control's type ID rather than by the port passed in. LOGIC becomes a LogicIn and
        /// RELAY a RelayOut, each with its own property panel; any other family returns null. The
        /// result is returned typed as Device_VM.
        /// </summary>
        public static Device_VM CreateLogicControlVM(Port_VM port, DeviceControl deviceControl, Control control )
        {
            LogicRelayIO_VM control_VM = null;

            FAMILY_TYPE portFamily = Model_IDConverters.GetFamilyFromControlTypeId(deviceControl.DeviceControlTypeID);

            switch (portFamily)
            {
                case FAMILY_TYPE.LOGIC:

                    control_VM = new LogicRelayIO_VM(DEVICE_MODEL.LogicIn, port, deviceControl, control );
                    // A zero PropertySet means no DEVICE_PROPERTYSET flags at all, unlike the
                    // combined sets given to full devices.
                    control_VM.PropertySet = 0;
                    control_VM.PropertyVM = new LogicInProperty_VM(control_VM);
                    // Family is also set explicitly to the matched value once construction is
                    // done.
                    control_VM.Family = FAMILY_TYPE.LOGIC;
                    break;

                case FAMILY_TYPE.RELAY:

                    control_VM = new LogicRelayIO_VM(DEVICE_MODEL.RelayOut, port, deviceControl, control);
                    control_VM.PropertySet = 0;
                    control_VM.PropertyVM = new RelayOutProperty_VM(control_VM);
                    control_VM.Family = FAMILY_TYPE.RELAY;
                    break;

                default:
                    break;
            }

            return control_VM;
        }

        //endregion
    }
}
