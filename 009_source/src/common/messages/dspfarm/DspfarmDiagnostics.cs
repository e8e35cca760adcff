/*
 * Declares the protobuf-net contracts for DSP farm diagnostic traffic. The outer
 * DspfarmDiagnostics message has a required messageType that names which of four optional slots is
 * meant to carry the payload. The four payload classes start and report a routing FPGA test and a
 * boot memory test. A start message carries only a test type, a result adds an outcome, and the
 * boot result also names the DSP it concerns. Each class declares its own nested enums, so enums
 * with the same name in different classes are distinct types with their own numbering.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elsalix.common.messages.dspfarm
{
    /// <summary>
    /// Initiate an dspfarm specific diagnostic
    /// </summary>
    [Serializable, ProtoContract(Name = @"DspfarmDiagnostics")]
    public class DspfarmDiagnostics : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new instance has messageType routingFpgaTestStart (0) and all four payload slots null,
        /// so a sender sets both the selector and the matching slot.
        /// </summary>
        public DspfarmDiagnostics() {}
        
        private MessageType _messageType;
        /// <summary>
        /// This field is required, so the selector is written even at 0. The class does not check
        /// that the slot matching it is the one filled, or that the other slots are empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        /// <summary>
        /// Only assigned slots are encoded. A receiver that picks the slot named by messageType can
        /// still find it null if the sender did not fill it.
        /// </summary>
        private DspfarmRoutingFpgaTestStart _fpgaStart = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fpgaStart", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public DspfarmRoutingFpgaTestStart fpgaStart
        {
            get { return _fpgaStart; }
            set { _fpgaStart = value; }
        }

        private DspfarmRoutingFpgaTestResult _fpgaResult = null;
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"fpgaResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DspfarmRoutingFpgaTestResult fpgaResult
        {
            get { return _fpgaResult; }
            set { _fpgaResult = value; }
        }

        private DspfarmBootMemoryTestStart _bootStart = null;
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bootStart", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DspfarmBootMemoryTestStart bootStart
        {
            get { return _bootStart; }
            set { _bootStart = value; }
        }

        private DspfarmBootMemoryTestResult _bootResult = null;
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"bootResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DspfarmBootMemoryTestResult bootResult
        {
            get { return _bootResult; }
            set { _bootResult = value; }
        }
        /// <summary>
        /// Keeps fields this contract does not declare, created on demand when createIfMissing is
        /// true, so they survive decoding and re-encoding.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
        public enum MessageType
        {
            
            /// <summary>
            /// Values pair a start with a result for each test: 0 and 1 are the routing FPGA test,
            /// 2 and 3 the boot memory test. They follow the slot fields in order, with field
            /// number equal to value plus 2; for example, bootMemoryTestStart is 2 and bootStart is
            /// field 4.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"routingFpgaTestStart", Value=0)]
            routingFpgaTestStart = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"routingFpgaTestResult", Value=1)]
            routingFpgaTestResult = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"bootMemoryTestStart", Value=2)]
            bootMemoryTestStart = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"bootMemoryTestResult", Value=3)]
            bootMemoryTestResult = 3
        }
  
    }

    /// <summary>
    /// Initiate a FPGA test
    /// </summary>
    [Serializable, ProtoContract(Name = @"DspfarmRoutingFpgaTestStart")]
    public class DspfarmRoutingFpgaTestStart : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new start message already holds FpgaBitStream, because it is the only TestType member
        /// and has the value 0.
        /// </summary>
        public DspfarmRoutingFpgaTestStart() {}
        
        private TestType _testType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"testType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestType testType
        {
            get { return _testType; }
            set { _testType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"TestType")]
        public enum TestType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"FpgaBitStream", Value=0)]
            FpgaBitStream = 0
        }
  
    }

    /// <summary>
    /// Result of routing FPGA test
    /// </summary>
    [Serializable, ProtoContract(Name = @"DspfarmRoutingFpgaTestResult")]
    public class DspfarmRoutingFpgaTestResult : global::ProtoBuf.IExtensible
    {
        public DspfarmRoutingFpgaTestResult() {}
        
        /// <summary>
        /// This TestType is a separate nested enum from the one in DspfarmRoutingFpgaTestStart,
        /// even though its name and value match. Copying a test type from a start message into a
        /// result needs an explicit cast.
        /// </summary>
        private TestType _testType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"testType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestType testType
        {
            get { return _testType; }
            set { _testType = value; }
        }

        /// <summary>
        /// Outcomes are numbered from Pass = 1, so a new result holds 0, which matches no named
        /// member, until testResult is assigned. Because the field is required, whatever value is
        /// held is written.
        /// </summary>
        private TestResult _testResult;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"testResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestResult testResult
        {
            get { return _testResult; }
            set { _testResult = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"TestResult")]
        public enum TestResult
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"Pass", Value=1)]
            Pass = 1,
            /// <summary>
            /// Values 2 to 4 are the failure outcomes, and Pass is the only success value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"FpgaProgrammingError", Value=2)]
            FpgaProgrammingError = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"RouteTableProgrammingError", Value=3)]
            RouteTableProgrammingError = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"UnclassifiedError", Value=4)]
            UnclassifiedError = 4
        }
  
        [global::ProtoBuf.ProtoContract(Name=@"TestType")]
        public enum TestType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"FpgaBitStream", Value=0)]
            FpgaBitStream = 0
        }
  
    }

    /// <summary>
    /// Initiate boot memory test
    /// </summary>
    [Serializable, ProtoContract(Name = @"DspfarmBootMemoryTestStart")]
    public class DspfarmBootMemoryTestStart : global::ProtoBuf.IExtensible
    {
        public DspfarmBootMemoryTestStart() {}
        
        /// <summary>
        /// The single member BootMemoryTest is 0, so a new start message already names the boot
        /// memory test.
        /// </summary>
        private TestType _testType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"testType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestType testType
        {
            get { return _testType; }
            set { _testType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"TestType")]
        public enum TestType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"BootMemoryTest", Value=0)]
            BootMemoryTest = 0
        }
  
    }

    /// <summary>
    /// Result of boot memory test
    /// </summary>
    [Serializable, ProtoContract(Name = @"DspfarmBootMemoryTestResult")]
    public class DspfarmBootMemoryTestResult : global::ProtoBuf.IExtensible
    {
        public DspfarmBootMemoryTestResult() {}
        
        /// <summary>
        /// This field is required and names the DSP the result concerns. A new result holds Dsp1
        /// because it is 0.
        /// </summary>
        private DspIdentifier _dspIdentifier;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"dspIdentifier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DspIdentifier dspIdentifier
        {
            get { return _dspIdentifier; }
            set { _dspIdentifier = value; }
        }

        /// <summary>
        /// This TestType is a separate enum from the start message's TestType, so copying between
        /// the two needs an explicit cast.
        /// </summary>
        private TestType _testType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"testType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestType testType
        {
            get { return _testType; }
            set { _testType = value; }
        }

        /// <summary>
        /// A new result holds 0 here, which matches no TestResult member because numbering starts
        /// at 2. That value stays until testResult is set.
        /// </summary>
        private TestResult _testResult;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"testResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestResult testResult
        {
            get { return _testResult; }
            set { _testResult = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoContract(Name=@"DspIdentifier")]
        public enum DspIdentifier
        {
            
            /// <summary>
            /// Identifiers are zero-based while their names count from one: Dsp1 is 0 and Dsp4 is
            /// 3. A one-based DSP number n therefore maps to (DspIdentifier)(n - 1); for example,
            /// DSP 3 becomes (DspIdentifier)2, which is Dsp3.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"Dsp1", Value=0)]
            Dsp1 = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"Dsp2", Value=1)]
            Dsp2 = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"Dsp3", Value=2)]
            Dsp3 = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"Dsp4", Value=3)]
            Dsp4 = 3
        }

        [global::ProtoBuf.ProtoContract(Name=@"TestResult")]
        public enum TestResult
        {
            
            /// <summary>
            /// This TestResult numbers differently from the FPGA one: Pass is 2 here against 1
            /// there. The same number means different outcomes in the two tests, so outcomes must
            /// be compared by member, not by number. Values 3 to 10 are the failure kinds.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"Pass", Value=2)]
            Pass = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"DataBusError", Value=3)]
            DataBusError = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"AddressBusError", Value=4)]
            AddressBusError = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"MemoryDeviceError", Value=5)]
            MemoryDeviceError = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"FpgaRouterDataBusError", Value=6)]
            FpgaRouterDataBusError = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"TimeoutError", Value=7)]
            TimeoutError = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"UnidentifiedFailure", Value=8)]
            UnidentifiedFailure = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"BootFailure", Value=9)]
            BootFailure = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"UnableToProgramRoutingScript", Value=10)]
            UnableToProgramRoutingScript = 10
        }

        [global::ProtoBuf.ProtoContract(Name=@"TestType")]
        public enum TestType
        {
            
            /// <summary>
            /// The single member at 0 means the test type is fixed, and a new result already holds
            /// it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"BootMemoryTest", Value=0)]
            BootMemoryTest = 0
        }
  
    }

}
