/*
 * Models one cell-radio reading as a protobuf-net message: three optional scalar fields, a
 * repeated list of CellSector entries, and an extension slot for unknown field numbers. Each
 * optional field keeps a nullable backing value, so "never set" and "set to the default" stay
 * distinct. The matching XSpecified property exposes that presence, and ShouldSerializeX and
 * ResetX let the serializer skip or clear the field by the same flag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace com.zenmera.protobuf.greylock
{
    [Serializable, ProtoContract(Name=@"CellInfo")]
    public class CellInfo : IExtensible
    {
        /// <summary>
        /// The ProtoEnum attributes fix the wire numbers 0 to 6, so renumbering a member changes
        /// what already-encoded messages decode to.
        /// </summary>
        [ProtoContract(Name=@"RegistrationStatus")]
        public enum RegistrationStatus
        {
            [ProtoEnum(Name=@"NOT_REGISTERED_NOT_SEARCHING", Value=0)]
            NOT_REGISTERED_NOT_SEARCHING = 0,
            [ProtoEnum(Name=@"REGISTERED_HOME", Value=1)]
            REGISTERED_HOME = 1,
            [ProtoEnum(Name=@"NOT_REGISTERED_SEARCHING", Value=2)]
            NOT_REGISTERED_SEARCHING = 2,
            [ProtoEnum(Name=@"REGISTRATION_DENIED", Value=3)]
            REGISTRATION_DENIED = 3,
            [ProtoEnum(Name=@"UNKNOWN", Value=4)]
            UNKNOWN = 4,
            [ProtoEnum(Name=@"REGISTERED_ROAMING", Value=5)]
            REGISTERED_ROAMING = 5,
            [ProtoEnum(Name=@"NOT_REGISTERED_CELL_JAMMED", Value=6)]
            NOT_REGISTERED_CELL_JAMMED = 6
        }

        private uint? _timestamp;
        [ProtoMember(1, IsRequired = false, Name=@"timestamp", DataFormat = DataFormat.TwosComplement)]
        public uint timestamp
        {
            get { return _timestamp ?? default(uint); }
            set { _timestamp = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool timestampSpecified
        {
            get { return _timestamp != null; }
            // Only ever changes presence. Setting true on an unset field stores the getter's
            // fallback of 0, and setting false on a set field nulls it; setting the flag to the
            // state it already has leaves the stored value alone.
            set { if (value == (_timestamp==null)) _timestamp = value ? this.timestamp : (uint?)null; }
        }
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        private void Resettimestamp() { timestampSpecified = false; }

        private int? _rssi;
        /// <summary>
        /// ZigZag keeps negative readings short on the wire. For example, -70 becomes 139, a
        /// two-byte varint, where a two's-complement negative would take ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"rssi", DataFormat = DataFormat.ZigZag)]
        public int rssi
        {
            get { return _rssi ?? default(int); }
            set { _rssi = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool rssiSpecified
        {
            get { return _rssi != null; }
            set { if (value == (_rssi==null)) _rssi = value ? this.rssi : (int?)null; }
        }
        private bool ShouldSerializerssi() { return rssiSpecified; }
        private void Resetrssi() { rssiSpecified = false; }

        private RegistrationStatus? _registration_status;
        [ProtoMember(3, IsRequired = false, Name=@"registration_status", DataFormat = DataFormat.TwosComplement)]
        public RegistrationStatus registration_status
        {
            // An unset status reads as NOT_REGISTERED_NOT_SEARCHING, the zero member. Assigning
            // that same value explicitly makes registration_statusSpecified true, so it is then
            // written.
            get { return _registration_status ?? RegistrationStatus.NOT_REGISTERED_NOT_SEARCHING; }
            set { _registration_status = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool registration_statusSpecified
        {
            get { return _registration_status != null; }
            set { if (value == (_registration_status==null)) _registration_status = value ? this.registration_status : (RegistrationStatus?)null; }
        }
        private bool ShouldSerializeregistration_status() { return registration_statusSpecified; }
        private void Resetregistration_status() { registration_statusSpecified = false; }

        /// <summary>
        /// Readonly and exposed with only a getter, so callers and the deserializer add to this one
        /// list instead of replacing it. Field 4 appears once on the wire per element.
        /// </summary>
        private readonly List<global::com.zenmera.protobuf.greylock.CellSector> _cell_sector = new List<global::com.zenmera.protobuf.greylock.CellSector>();
        [ProtoMember(4, Name=@"cell_sector", DataFormat = DataFormat.Default)]
        public List<global::com.zenmera.protobuf.greylock.CellSector> cell_sector
        {
            get { return _cell_sector; }
        }
        /// <summary>
        /// Holds fields whose numbers this class does not declare. Extensible.GetExtensionObject
        /// creates it lazily, only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
