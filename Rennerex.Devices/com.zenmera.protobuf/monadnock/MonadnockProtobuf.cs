/*
 * Defines protobuf-net contracts for a message envelope (MonadnockMessage) and its Header. The
 * envelope always carries a Header and may carry a server, device or configure payload. Apart from
 * protocol_version, each Header field keeps a nullable backing value. This lets a field that was
 * never set be told apart from one set to zero, false or the first enum member. Specified
 * properties and ShouldSerialize methods expose that state, and only fields that are set get
 * written. Both classes keep any unrecognised wire fields in an extension object so they are not
 * lost.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.zenmera.protobuf.monadnock {
	/// <summary>
	/// Envelope contract. Header is tag 1; server, device and configure are tags 2, 3 and 4.
	/// Protobuf-net identifies members by these tag numbers, not by their order in the source, so
	/// reordering properties is harmless but renumbering breaks the wire format.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonadnockMessage")]
	public  class MonadnockMessage : global::ProtoBuf.IExtensible
	{
		public MonadnockMessage() {}
		
		private Header _header;
		/// <summary>
		/// The only member marked IsRequired, unlike the three payload members below.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"header", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Header header
		{
			get { return _header; }
			set { _header = value; }
		}
		private Configure _configure;
		/// <summary>
		/// Tag 4 is declared before tags 3 and 2. The wire format depends only on the numbers, so
		/// this order does not matter.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"configure", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public Configure configure
		{
			get { return _configure; }
			set { _configure = value; }
		}
		private DeviceMessage _device = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public DeviceMessage device
		{
			get { return _device; }
			set { _device = value; }
		}
		private ServerMessage _server = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"server", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public ServerMessage server
		{
			get { return _server; }
			set { _server = value; }
		}
		/// <summary>
		/// Holds fields read from the wire that this contract does not declare, so they can be
		/// written back out. Extensible.GetExtensionObject creates it only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Header")]
	public  class Header : global::ProtoBuf.IExtensible
	{
		public Header() {}
		
		/// <summary>
		/// Message kinds travel as these integer values. Changing a number breaks compatibility
		/// with peers, while adding new values is possible. MSG_TYPE_UNKNOWN (0) is also what
		/// message_type returns when the field was never set.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"MessageType")]
		public enum MessageType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_UNKNOWN", Value=0)]
			MSG_TYPE_UNKNOWN = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_CHECK_IN", Value=1)]
			MSG_TYPE_CHECK_IN = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_LOG_PULL", Value=2)]
			MSG_TYPE_LOG_PULL = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_CONFIG_PULL", Value=3)]
			MSG_TYPE_CONFIG_PULL = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_FOTA", Value=4)]
			MSG_TYPE_FOTA = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_FOTA_READY", Value=5)]
			MSG_TYPE_FOTA_READY = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_FOTA_PROCESSED", Value=6)]
			MSG_TYPE_FOTA_PROCESSED = 6,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_REBOOT_DEVICE", Value=7)]
			MSG_TYPE_REBOOT_DEVICE = 7,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_ACK_RESPONSE", Value=8)]
			MSG_TYPE_ACK_RESPONSE = 8,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_END_OF_TRIP", Value=9)]
			MSG_TYPE_END_OF_TRIP = 9,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_RUN_MODE_START", Value=10)]
			MSG_TYPE_RUN_MODE_START = 10,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_EVENT", Value=11)]
			MSG_TYPE_EVENT = 11,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_SENSOR_DATA", Value=12)]
			MSG_TYPE_SENSOR_DATA = 12,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_CONFIG_READ", Value=13)]
			MSG_TYPE_CONFIG_READ = 13,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_CONFIG_WRITE", Value=14)]
			MSG_TYPE_CONFIG_WRITE = 14,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_PHONE_HOME_MODE_START", Value=15)]
			MSG_TYPE_PHONE_HOME_MODE_START = 15,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_CONFIG_READ_RESPONSE", Value=16)]
			MSG_TYPE_CONFIG_READ_RESPONSE = 16,
			[global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_CONFIG_WRITE_RESPONSE", Value=17)]
			MSG_TYPE_CONFIG_WRITE_RESPONSE = 17
		}
		
	/// <summary>
	/// SUCCESS (0) is what result_code returns when no code was received. Use result_codeSpecified
	/// to tell an absent code from an explicit success.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RESULT_CODE")]
		public enum RESULT_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"GENERAL_FAILURE", Value=1)]
			GENERAL_FAILURE = 1
		}
		
		/// <summary>
		/// A plain int rather than a nullable one, so it always has a value (0 until assigned).
		/// ZigZag keeps small negatives short on the wire, e.g. -1 is sent as 1 and 1 as 2.
		/// </summary>
		private int _protocol_version;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"protocol_version", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int protocol_version
		{
			get { return _protocol_version; }
			set { _protocol_version = value; }
		}
		/// <summary>
		/// A null value means "not present". The getter maps null to 0, so read
		/// message_numberSpecified before treating 0 as a real message number.
		/// </summary>
		private int? _message_number;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"message_number", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int message_number
		{
			get { return _message_number ?? default(int); }
			set { _message_number = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool message_numberSpecified
		{
			get { return _message_number != null; }
			// Acts only when the requested state differs from the current one. Setting true while
			// null stores the getter's fallback, 0. Setting false clears the value to null.
			// Setting true when a value exists keeps it, e.g. 42 stays 42.
			set { if (value == (_message_number==null)) _message_number = value ? this.message_number : (int?)null; }
		}
		/// <summary>
		/// Protobuf-net finds ShouldSerializeX and ResetX by this naming convention. Renaming
		/// either one changes whether the field is omitted or reset.
		/// </summary>
		private bool ShouldSerializemessage_number() { return message_numberSpecified; }
		private void Resetmessage_number() { message_numberSpecified = false; }

		private int? _message_response_number;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message_response_number", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int message_response_number
		{
			get { return _message_response_number ?? default(int); }
			set { _message_response_number = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool message_response_numberSpecified
		{
			get { return _message_response_number != null; }
			set { if (value == (_message_response_number==null)) _message_response_number = value ? this.message_response_number : (int?)null; }
		}
		private bool ShouldSerializemessage_response_number() { return message_response_numberSpecified; }
		private void Resetmessage_response_number() { message_response_numberSpecified = false; }
		
		private Header.MessageType? _message_type;
		/// <summary>
		/// TwosComplement writes the enum as a plain varint of its integer value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="message_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Header.MessageType message_type
		{
			// An unset field and an explicit MSG_TYPE_UNKNOWN both read as MSG_TYPE_UNKNOWN here;
			// only message_typeSpecified tells them apart.
			get { return _message_type ?? Header.MessageType.MSG_TYPE_UNKNOWN; }
			set { _message_type = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool message_typeSpecified
		{
			get { return _message_type != null; }
			// Same toggle rule as message_numberSpecified. Enabling an unset field stores
			// MSG_TYPE_UNKNOWN.
			set { if (value == (_message_type==null)) _message_type = value ? this.message_type : (Header.MessageType?)null; }
		}
		private bool ShouldSerializemessage_type() { return message_typeSpecified; }
		private void Resetmessage_type() { message_typeSpecified = false; }
		
		private Header.RESULT_CODE? _result_code;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Header.RESULT_CODE result_code
		{
			get { return _result_code ?? Header.RESULT_CODE.SUCCESS; }
			set { _result_code = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool result_codeSpecified
		{
			get { return _result_code != null; }
			set { if (value == (_result_code==null)) _result_code = value ? this.result_code : (Header.RESULT_CODE?)null; }
		}
		private bool ShouldSerializeresult_code() { return result_codeSpecified; }
		private void Resetresult_code() { result_codeSpecified = false; }
		/// <summary>
		/// A signed 32-bit value with ZigZag encoding. Any value the code stores must fit in int
		/// range.
		/// </summary>
		private int? _timestamp;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int timestamp
		{
			get { return _timestamp ?? default(int); }
			set { _timestamp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool timestampSpecified
		{
			get { return _timestamp != null; }
			set { if (value == (_timestamp==null)) _timestamp = value ? this.timestamp : (int?)null; }
		}
		private bool ShouldSerializetimestamp() { return timestampSpecified; }
		private void Resettimestamp() { timestampSpecified = false; }
		
		/// <summary>
		/// Unset reads as false, so an omitted field and an explicit false look the same unless
		/// ack_requestedSpecified is checked.
		/// </summary>
		private bool? _ack_requested;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ack_requested", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool ack_requested
		{
			get { return _ack_requested ?? default(bool); }
			set { _ack_requested = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ack_requestedSpecified
		{
			get { return _ack_requested != null; }
			// Enabling an unset flag stores false. Disabling it drops the field from output.
			set { if (value == (_ack_requested==null)) _ack_requested = value ? this.ack_requested : (bool?)null; }
		}
		private bool ShouldSerializeack_requested() { return ack_requestedSpecified; }
		private void Resetack_requested() { ack_requestedSpecified = false; }

		/// <summary>
		/// Same unknown-field store as in MonadnockMessage, kept separately for the header.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
