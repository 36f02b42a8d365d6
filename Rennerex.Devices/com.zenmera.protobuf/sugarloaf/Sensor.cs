/*
 * Defines a protobuf-net message for one sensor entry: optional index and signature integers plus
 * a repeated list of SensorValue readings. DeviceMessage holds these entries in its sensor list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.zenmera.protobuf.sugarloaf
{
    [Serializable, ProtoContract(Name = @"Sensor")]
    public class Sensor : IExtensible
    {
        /// <summary>
        /// The field is nullable so that an absent index differs from index 0. indexSpecified
        /// exposes that difference, and protobuf-net writes field 1 only when ShouldSerializeindex
        /// returns true.
        /// </summary>
        private int? _index;

        [ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = DataFormat.ZigZag)]
        public int index { get { return _index ?? default(int); } set { _index = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool indexSpecified { get { return _index != null; } set { if (value == (_index == null)) _index = value ? this.index : (int?)null; } }
        private bool ShouldSerializeindex() { return indexSpecified; }
        private void Resetindex() { indexSpecified = false; }

        /// <summary>
        /// Follows the same presence pattern as index. The code treats it only as a signed ZigZag
        /// integer under field 2.
        /// </summary>
        private int? _signature;

        [ProtoMember(2, IsRequired = false, Name = @"signature", DataFormat = DataFormat.ZigZag)]
        public int signature { get { return _signature ?? default(int); } set { _signature = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool signatureSpecified { get { return _signature != null; } set { if (value == (_signature == null)) _signature = value ? this.signature : (int?)null; } }
        private bool ShouldSerializesignature() { return signatureSpecified; }
        private void Resetsignature() { signatureSpecified = false; }

        /// <summary>
        /// The list is getter-only and never null. protobuf-net appends one SensorValue for each
        /// field 3 it reads, so merging into an existing instance adds to the readings it already
        /// holds.
        /// </summary>
        private readonly List<SensorValue> _sensor_value = new List<SensorValue>();
        [ProtoMember(3, Name = @"sensor_value", DataFormat = DataFormat.Default)]
        public List<SensorValue> sensor_value { get { return _sensor_value; } }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
