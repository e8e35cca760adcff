/*
 * Wire message reporting DSP resource use: two float measures, an int channel count and three
 * exceeded flags, all optional. Each field keeps a nullable backing value. The public getter reads
 * unset as 0 or false, and the Specified flag reports and changes presence. The ShouldSerialize
 * methods let protobuf-net write only the fields that are set, and the Reset methods clear
 * presence through the same flag. Unknown fields from decoded data are kept in the extension
 * object.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"DSP")]
    public class DSP : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the field was neither set nor received. This is what separates a sent 0 from
        /// no value at all.
        /// </summary>
        private global::System.Nullable<float> _DSPPower;
        private global::System.Nullable<float> _DelayMemoryUsed;
        private global::System.Nullable<int> _ExpOutputChannelCount;
        private global::System.Nullable<bool> _maxClockExceeded;
        private global::System.Nullable<bool> _maxDelayExceeded;
        private global::System.Nullable<bool> _maxExpOutExceeded;
        private global::ProtoBuf.IExtension extensionObject;

        public DSP()
        {
        }

        /// <summary>
        /// A float in Default format is a 4-byte fixed32 body after tag byte 0x0D. A set DSPPower
        /// therefore costs 5 bytes whatever its value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"DSPPower", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public float DSPPower
        {
            get
            {
                // Both branches give 0 when unset, so a 0 read here may mean sent as 0 or absent.
                // Check DSPPowerSpecified to tell them apart.
                return this._DSPPower == null ? default(float) : _DSPPower.GetValueOrDefault();
            }
            set
            {
                this._DSPPower = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of XML output, and Browsable(false) hides it from
        /// property grids. The flag only mirrors whether _DSPPower holds a value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DSPPowerSpecified
        {
            get { return this._DSPPower != null; }
            set
            {
                // Acts only on a change of state. On a new DSP, DSPPowerSpecified = true stores
                // DSPPower, which is 0f, so 0 is then written. Setting false drops the value back
                // to null. Setting the state it already has does nothing.
                if (value == (this._DSPPower == null))
                {
                    this._DSPPower = value ? this.DSPPower : (global::System.Nullable<float>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize{name} by convention and skips field 1 when this
        /// returns false.
        /// </summary>
        private bool ShouldSerializeDSPPower() { return DSPPowerSpecified; }
        /// <summary>
        /// Reset{name} follows the System.ComponentModel naming convention and unsets the field
        /// through its Specified flag.
        /// </summary>
        private void ResetDSPPower() { DSPPowerSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"DelayMemoryUsed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public float DelayMemoryUsed
        {
            get
            {
                return this._DelayMemoryUsed == null ? default(float) : _DelayMemoryUsed.GetValueOrDefault();
            }
            set
            {
                this._DelayMemoryUsed = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DelayMemoryUsedSpecified
        {
            get { return this._DelayMemoryUsed != null; }
            set
            {
                if (value == (this._DelayMemoryUsed == null))
                {
                    this._DelayMemoryUsed = value ? this.DelayMemoryUsed : (global::System.Nullable<float>)null;
                }
            }
        }
        private bool ShouldSerializeDelayMemoryUsed() { return DelayMemoryUsedSpecified; }
        private void ResetDelayMemoryUsed() { DelayMemoryUsedSpecified = false; }

        /// <summary>
        /// Field 3 is an int in TwosComplement format. A -1 is written as a ten-byte varint, while
        /// a small count such as 8 takes one byte after tag 0x18.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"ExpOutputChannelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ExpOutputChannelCount
        {
            get
            {
                return this._ExpOutputChannelCount == null ? default(int) : _ExpOutputChannelCount.GetValueOrDefault();
            }
            set
            {
                this._ExpOutputChannelCount = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ExpOutputChannelCountSpecified
        {
            get { return this._ExpOutputChannelCount != null; }
            set
            {
                if (value == (this._ExpOutputChannelCount == null))
                {
                    this._ExpOutputChannelCount = value ? this.ExpOutputChannelCount : (global::System.Nullable<int>)null;
                }
            }
        }
        private bool ShouldSerializeExpOutputChannelCount() { return ExpOutputChannelCountSpecified; }
        private void ResetExpOutputChannelCount() { ExpOutputChannelCountSpecified = false; }

        /// <summary>
        /// Bools go out as a one-byte varint, 0 or 1, after their tag. A false that was set is
        /// still written, while an unset one is not.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"maxClockExceeded", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool maxClockExceeded
        {
            get
            {
                return this._maxClockExceeded == null ? default(bool) : _maxClockExceeded.GetValueOrDefault();
            }
            set
            {
                this._maxClockExceeded = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool maxClockExceededSpecified
        {
            get { return this._maxClockExceeded != null; }
            set
            {
                if (value == (this._maxClockExceeded == null))
                {
                    this._maxClockExceeded = value ? this.maxClockExceeded : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializemaxClockExceeded() { return maxClockExceededSpecified; }
        private void ResetmaxClockExceeded() { maxClockExceededSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"maxDelayExceeded", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool maxDelayExceeded
        {
            get
            {
                return this._maxDelayExceeded == null ? default(bool) : _maxDelayExceeded.GetValueOrDefault();
            }
            set
            {
                this._maxDelayExceeded = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool maxDelayExceededSpecified
        {
            get { return this._maxDelayExceeded != null; }
            set
            {
                if (value == (this._maxDelayExceeded == null))
                {
                    this._maxDelayExceeded = value ? this.maxDelayExceeded : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializemaxDelayExceeded() { return maxDelayExceededSpecified; }
        private void ResetmaxDelayExceeded() { maxDelayExceededSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"maxExpOutExceeded", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool maxExpOutExceeded
        {
            get
            {
                return this._maxExpOutExceeded == null ? default(bool) : _maxExpOutExceeded.GetValueOrDefault();
            }
            set
            {
                this._maxExpOutExceeded = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool maxExpOutExceededSpecified
        {
            get { return this._maxExpOutExceeded != null; }
            set
            {
                if (value == (this._maxExpOutExceeded == null))
                {
                    this._maxExpOutExceeded = value ? this.maxExpOutExceeded : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializemaxExpOutExceeded() { return maxExpOutExceededSpecified; }
        private void ResetmaxExpOutExceeded() { maxExpOutExceededSpecified = false; }

        /// <summary>
        /// Returns the store protobuf-net uses for fields it does not recognise. The store is
        /// created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
