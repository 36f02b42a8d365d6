/*
 * Defines the protobuf-net header contract: a required protocol_version plus optional numbering,
 * type, result, timestamp and acknowledgement fields, with two nested enums for the type and
 * result values. Each optional scalar keeps a nullable backing field. The public property returns
 * a default when that field is null, and the Specified property reads or toggles presence.
 * protobuf-net uses the ShouldSerialize and Reset methods so that only present fields are written.
 * SugarloafMessage makes this header its required field 1.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.zenmera.protobuf.sugarloaf
{
    [Serializable, ProtoContract(Name = @"Header")]
    public class Header : IExtensible
    {

        /// <summary>
        /// The values are sparse (0, 1, 8, 9, 10, 12), and numbers 2 to 7 and 11 have no member
        /// here. The zero member is what message_type returns when the field is absent.
        /// </summary>
        [ProtoContract(Name = @"MessageType")]
        public enum MessageType
        {
            [ProtoEnum(Name = @"MSG_TYPE_UNKNOWN", Value = 0)]
            MSG_TYPE_UNKNOWN = 0,
            [ProtoEnum(Name = @"MSG_TYPE_CHECK_IN", Value = 1)]
            MSG_TYPE_CHECK_IN = 1,
            [ProtoEnum(Name = @"MSG_TYPE_ACK_RESPONSE", Value = 8)]
            MSG_TYPE_ACK_RESPONSE = 8,
            [ProtoEnum(Name = @"MSG_TYPE_END_OF_TRIP", Value = 9)]
            MSG_TYPE_END_OF_TRIP = 9,
            [ProtoEnum(Name = @"MSG_TYPE_RUN_MODE_START", Value = 10)]
            MSG_TYPE_RUN_MODE_START = 10,
            [ProtoEnum(Name = @"MSG_TYPE_SENSOR_DATA", Value = 12)]
            MSG_TYPE_SENSOR_DATA = 12
        }

        /// <summary>
        /// SUCCESS is 0, so it is also the value result_code reports when no result was sent.
        /// </summary>
        [ProtoContract(Name = @"RESULT_CODE")]
        public enum RESULT_CODE
        {
            [ProtoEnum(Name = @"SUCCESS", Value = 0)]
            SUCCESS = 0,
            [ProtoEnum(Name = @"GENERAL_FAILURE", Value = 1)]
            GENERAL_FAILURE = 1
        }

        /// <summary>
        /// The field is not nullable and is marked required, so protobuf-net writes it on every
        /// serialize, even when it is 0. There is no Specified property for it.
        /// </summary>
        private int _protocol_version;
        [ProtoMember(1, IsRequired = true, Name = @"protocol_version", DataFormat = DataFormat.ZigZag)]
        public int protocol_version { get { return _protocol_version; } set { _protocol_version = value; } }
        /// <summary>
        /// message_number and message_response_number share the ZigZag presence pattern. An
        /// explicitly set 0 is still written, because presence decides, not the value.
        /// </summary>
        private int? _message_number;

        [ProtoMember(2, IsRequired = false, Name = @"message_number", DataFormat = DataFormat.ZigZag)]
        public int message_number { get { return _message_number ?? default(int); } set { _message_number = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool message_numberSpecified { get { return _message_number != null; } set { if (value == (_message_number == null)) _message_number = value ? this.message_number : (int?)null; } }
        private bool ShouldSerializemessage_number() { return message_numberSpecified; }
        private void Resetmessage_number() { message_numberSpecified = false; }

        private int? _message_response_number;

        [ProtoMember(3, IsRequired = false, Name = @"message_response_number", DataFormat = DataFormat.ZigZag)]
        public int message_response_number { get { return _message_response_number ?? default(int); } set { _message_response_number = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool message_response_numberSpecified { get { return _message_response_number != null; } set { if (value == (_message_response_number == null)) _message_response_number = value ? this.message_response_number : (int?)null; } }
        private bool ShouldSerializemessage_response_number() { return message_response_numberSpecified; }
        private void Resetmessage_response_number() { message_response_numberSpecified = false; }

        /// <summary>
        /// Enums are written as plain varints (TwosComplement), so MSG_TYPE_SENSOR_DATA goes out as
        /// the single byte 12. An absent field reads as MSG_TYPE_UNKNOWN, the same as a sent 0, so
        /// only message_typeSpecified tells the two apart.
        /// </summary>
        private MessageType? _message_type;

        [ProtoMember(4, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.TwosComplement)]
        public MessageType message_type { get { return _message_type ?? MessageType.MSG_TYPE_UNKNOWN; } set { _message_type = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool message_typeSpecified { get { return _message_type != null; } set { if (value == (_message_type == null)) _message_type = value ? this.message_type : (MessageType?)null; } }
        private bool ShouldSerializemessage_type() { return message_typeSpecified; }
        private void Resetmessage_type() { message_typeSpecified = false; }

        /// <summary>
        /// An absent result reads as SUCCESS. Code that must know whether a result was actually
        /// sent should check result_codeSpecified first.
        /// </summary>
        private RESULT_CODE? _result_code;

        [ProtoMember(5, IsRequired = false, Name = @"result_code", DataFormat = DataFormat.TwosComplement)]
        public RESULT_CODE result_code { get { return _result_code ?? RESULT_CODE.SUCCESS; } set { _result_code = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool result_codeSpecified { get { return _result_code != null; } set { if (value == (_result_code == null)) _result_code = value ? this.result_code : (RESULT_CODE?)null; } }
        private bool ShouldSerializeresult_code() { return result_codeSpecified; }
        private void Resetresult_code() { result_codeSpecified = false; }

        /// <summary>
        /// Stored as a signed 32-bit value with ZigZag encoding. The code gives it no unit or
        /// epoch.
        /// </summary>
        private int? _timestamp;

        [ProtoMember(6, IsRequired = false, Name = @"timestamp", DataFormat = DataFormat.ZigZag)]
        public int timestamp { get { return _timestamp ?? default(int); } set { _timestamp = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool timestampSpecified { get { return _timestamp != null; } set { if (value == (_timestamp == null)) _timestamp = value ? this.timestamp : (int?)null; } }
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        private void Resettimestamp() { timestampSpecified = false; }

        /// <summary>
        /// An absent field reads as false, the same as an explicit false, and
        /// ack_requestedSpecified tells them apart. The value is encoded as a varint of 0 or 1.
        /// </summary>
        private bool? _ack_requested;

        [ProtoMember(7, IsRequired = false, Name = @"ack_requested", DataFormat = DataFormat.Default)]
        public bool ack_requested { get { return _ack_requested ?? default(bool); } set { _ack_requested = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool ack_requestedSpecified { get { return _ack_requested != null; } set { if (value == (_ack_requested == null)) _ack_requested = value ? this.ack_requested : (bool?)null; } }
        private bool ShouldSerializeack_requested() { return ack_requestedSpecified; }
        private void Resetack_requested() { ack_requestedSpecified = false; }
        /// <summary>
        /// Keeps fields with undeclared numbers so that re-serializing a parsed header does not
        /// drop them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
