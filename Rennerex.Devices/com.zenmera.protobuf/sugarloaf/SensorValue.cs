/*
 * Defines a protobuf-net message for a single reading: an optional timestamp and an optional
 * value. Both are signed ZigZag integers, with presence tracked by nullable backing fields.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.zenmera.protobuf.sugarloaf
{
    [Serializable, ProtoContract(Name = @"SensorValue")]
    public class SensorValue : IExtensible
    {
        /// <summary>
        /// An absent timestamp reads as 0. timestampSpecified and ShouldSerializetimestamp keep an
        /// unset timestamp off the wire.
        /// </summary>
        private int? _timestamp;

        [ProtoMember(1, IsRequired = false, Name = @"timestamp", DataFormat = DataFormat.ZigZag)]
        public int timestamp { get { return _timestamp ?? default(int); } set { _timestamp = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool timestampSpecified { get { return _timestamp != null; } set { if (value == (_timestamp == null)) _timestamp = value ? this.timestamp : (int?)null; } }
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        private void Resettimestamp() { timestampSpecified = false; }

        /// <summary>
        /// Inside valueSpecified, the setter's own bool parameter hides the property named value,
        /// so the stored reading is reached through this.value. A reading of -1 is written as
        /// ZigZag 1, a single byte.
        /// </summary>
        private int? _value;

        [ProtoMember(2, IsRequired = false, Name = @"value", DataFormat = DataFormat.ZigZag)]
        public int value { get { return _value ?? default(int); } set { _value = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool valueSpecified { get { return _value != null; } set { if (value == (_value == null)) _value = value ? this.value : (int?)null; } }
        private bool ShouldSerializevalue() { return valueSpecified; }
        private void Resetvalue() { valueSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
