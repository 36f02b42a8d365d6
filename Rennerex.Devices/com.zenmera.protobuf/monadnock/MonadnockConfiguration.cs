/*
 * Holds a device configuration message for protobuf-net. Each of its 44 settings is a nullable
 * private field behind a public property, and that property returns a fixed fallback while the
 * field is null. A companion ...Specified property reports whether the field is set and can set or
 * clear it. Private ShouldSerialize... and Reset... methods expose that same flag under names that
 * serializers and component-model tools look up by reflection, so only settings that were assigned
 * are written. Integers use ZigZag encoding, while booleans and strings use their default wire
 * forms. Fields with numbers not declared here are kept in an extension object through
 * IExtensible, so they can be written back out.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;


namespace com.zenmera.protobuf.monadnock {
	/// <summary>
	/// ProtoContract Name labels the message in schema output and does not appear in the binary
	/// data. Serializable lets formatters that copy private fields persist every nullable backing
	/// field as it is, including the null "unset" state.
	/// </summary>
	[Serializable, ProtoContract(Name="MonadnockConfiguration")]
	public class MonadnockConfiguration : IExtensible {
		/// <summary>
		/// Null means DEBUG_LOG_LEVEL was never set or has been cleared. Any non-null value counts
		/// as set, even one equal to the fallback. This two-state rule holds for every setting
		/// below.
		/// </summary>
		private int? _DEBUG_LOG_LEVEL;
		/// <summary>
		/// Field number 1 is the setting's identity on the wire, and Name only labels it in
		/// schemas. ZigZag maps signed to unsigned before varint encoding: the fallback 1 becomes 2
		/// and -1 becomes 1, each one byte. Changing the number or the DataFormat would make
		/// previously encoded data read back as a different field or value.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"DEBUG_LOG_LEVEL", DataFormat = DataFormat.ZigZag)]
		public int DEBUG_LOG_LEVEL {
			// Reading never stores anything. An unset field yields 1 on every call, and
			// DEBUG_LOG_LEVELSpecified stays false.
			get { return _DEBUG_LOG_LEVEL ?? 1; }
			// Any assignment marks the field as set. Writing 1 explicitly therefore makes it
			// serialize even though it matches the fallback.
			set { _DEBUG_LOG_LEVEL = value; }
		}
		/// <summary>
		/// XmlIgnore keeps the flag itself from becoming an XML element, and Browsable(false) hides
		/// it from property grids.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public bool DEBUG_LOG_LEVELSpecified {
			get { return (_DEBUG_LOG_LEVEL != null); }
			// Acts only when the request changes state. True on a null field stores the current
			// getter result, the fallback 1, and false on a set field nulls it. A repeated true or
			// false does nothing, so a stored value is never overwritten. Example: on a fresh
			// object, true stores 1, which is then written; false afterwards nulls it, the getter
			// still returns 1, and nothing is written.
			set { if (value == (_DEBUG_LOG_LEVEL==null)) _DEBUG_LOG_LEVEL = value ? DEBUG_LOG_LEVEL : (int?)null; }
		}
		/// <summary>
		/// Private and never called in this class. protobuf-net and System.ComponentModel find
		/// ShouldSerialize and Reset methods by name, so each pair must keep the exact property
		/// name to stay linked.
		/// </summary>
		private bool ShouldSerializeDEBUG_LOG_LEVEL() { return DEBUG_LOG_LEVELSpecified; }
		/// <summary>
		/// Clears through the Specified setter, which returns the field to null and the getter to
		/// 1.
		/// </summary>
		private void ResetDEBUG_LOG_LEVEL() { DEBUG_LOG_LEVELSpecified = false; }
		/// <summary>
		/// Unset, the getter falls back to 900.
		/// </summary>
		private int? _RUN_MODE_CHECK_IN_INTERVAL_S;
		/// <summary>
		/// ZigZag turns 900 into 1800, which takes two varint bytes after a one-byte tag.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"RUN_MODE_CHECK_IN_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int RUN_MODE_CHECK_IN_INTERVAL_S {
			get { return _RUN_MODE_CHECK_IN_INTERVAL_S ?? 900; }
			set { _RUN_MODE_CHECK_IN_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool RUN_MODE_CHECK_IN_INTERVAL_SSpecified {
			get { return (_RUN_MODE_CHECK_IN_INTERVAL_S != null); }
			set { if (value == (_RUN_MODE_CHECK_IN_INTERVAL_S==null)) _RUN_MODE_CHECK_IN_INTERVAL_S = value ? RUN_MODE_CHECK_IN_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializeRUN_MODE_CHECK_IN_INTERVAL_S() { return RUN_MODE_CHECK_IN_INTERVAL_SSpecified; }
		private void ResetRUN_MODE_CHECK_IN_INTERVAL_S() { RUN_MODE_CHECK_IN_INTERVAL_SSpecified = false; }
		/// <summary>
		/// Falls back to 86400 while null.
		/// </summary>
		private int? _PHONE_HOME_CHECK_IN_INTERVAL_S;
		/// <summary>
		/// ZigZag gives 172800, a three-byte varint. When unset, nothing at all is written, and a
		/// reader using this class sees 86400 again.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = @"PHONE_HOME_CHECK_IN_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int PHONE_HOME_CHECK_IN_INTERVAL_S {
			get { return _PHONE_HOME_CHECK_IN_INTERVAL_S ?? 86400; }
			set { _PHONE_HOME_CHECK_IN_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool PHONE_HOME_CHECK_IN_INTERVAL_SSpecified {
			get { return (_PHONE_HOME_CHECK_IN_INTERVAL_S != null); }
			set { if (value == (_PHONE_HOME_CHECK_IN_INTERVAL_S==null)) _PHONE_HOME_CHECK_IN_INTERVAL_S = value ? PHONE_HOME_CHECK_IN_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializePHONE_HOME_CHECK_IN_INTERVAL_S() { return PHONE_HOME_CHECK_IN_INTERVAL_SSpecified; }
		private void ResetPHONE_HOME_CHECK_IN_INTERVAL_S() { PHONE_HOME_CHECK_IN_INTERVAL_SSpecified = false; }
		/// <summary>
		/// A plain int with fallback 1. No range or enum check is made, so any int, negative
		/// included, is stored and encoded.
		/// </summary>
		private int? _CELL_SCAN_METHOD;
		[ProtoMember(4, IsRequired = false, Name = @"CELL_SCAN_METHOD", DataFormat = DataFormat.ZigZag)]
		public int CELL_SCAN_METHOD {
			get { return _CELL_SCAN_METHOD ?? 1; }
			set { _CELL_SCAN_METHOD = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool CELL_SCAN_METHODSpecified {
			get { return (_CELL_SCAN_METHOD != null); }
			set { if (value == (_CELL_SCAN_METHOD==null)) _CELL_SCAN_METHOD = value ? CELL_SCAN_METHOD : (int?)null; }
		}
		private bool ShouldSerializeCELL_SCAN_METHOD() { return CELL_SCAN_METHODSpecified; }
		private void ResetCELL_SCAN_METHOD() { CELL_SCAN_METHODSpecified = false; }
		/// <summary>
		/// Bool settings carry no DataFormat and go out as a varint 0 or 1.
		/// </summary>
		private bool? _BATTERY_EVENT_ENABLE;
		[ProtoMember(5, IsRequired = false, Name = @"BATTERY_EVENT_ENABLE")]
		public bool BATTERY_EVENT_ENABLE {
			// Because the fallback is true, clearing BATTERY_EVENT_ENABLE reads as enabled.
			// Turning it off takes an explicit false, which is then written as 0.
			get { return _BATTERY_EVENT_ENABLE ?? true; }
			set { _BATTERY_EVENT_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool BATTERY_EVENT_ENABLESpecified {
			get { return (_BATTERY_EVENT_ENABLE != null); }
			set { if (value == (_BATTERY_EVENT_ENABLE==null)) _BATTERY_EVENT_ENABLE = value ? BATTERY_EVENT_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeBATTERY_EVENT_ENABLE() { return BATTERY_EVENT_ENABLESpecified; }
		private void ResetBATTERY_EVENT_ENABLE() { BATTERY_EVENT_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 30. The class stores whatever int is assigned, and nothing here keeps it within
		/// 0 to 100 or relates it to the deadband below.
		/// </summary>
		private int? _BATTERY_EVENT_PERCENT_THRESHOLD;
		[ProtoMember(6, IsRequired = false, Name = @"BATTERY_EVENT_PERCENT_THRESHOLD", DataFormat = DataFormat.ZigZag)]
		public int BATTERY_EVENT_PERCENT_THRESHOLD {
			get { return _BATTERY_EVENT_PERCENT_THRESHOLD ?? 30; }
			set { _BATTERY_EVENT_PERCENT_THRESHOLD = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool BATTERY_EVENT_PERCENT_THRESHOLDSpecified {
			get { return (_BATTERY_EVENT_PERCENT_THRESHOLD != null); }
			set { if (value == (_BATTERY_EVENT_PERCENT_THRESHOLD==null)) _BATTERY_EVENT_PERCENT_THRESHOLD = value ? BATTERY_EVENT_PERCENT_THRESHOLD : (int?)null; }
		}
		private bool ShouldSerializeBATTERY_EVENT_PERCENT_THRESHOLD() { return BATTERY_EVENT_PERCENT_THRESHOLDSpecified; }
		private void ResetBATTERY_EVENT_PERCENT_THRESHOLD() { BATTERY_EVENT_PERCENT_THRESHOLDSpecified = false; }
		/// <summary>
		/// Fallback 5, read independently of BATTERY_EVENT_PERCENT_THRESHOLD; no check relates the
		/// two values.
		/// </summary>
		private int? _BATTERY_EVENT_PERCENT_DEADBAND;
		[ProtoMember(7, IsRequired = false, Name = @"BATTERY_EVENT_PERCENT_DEADBAND", DataFormat = DataFormat.ZigZag)]
		public int BATTERY_EVENT_PERCENT_DEADBAND {
			get { return _BATTERY_EVENT_PERCENT_DEADBAND ?? 5; }
			set { _BATTERY_EVENT_PERCENT_DEADBAND = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool BATTERY_EVENT_PERCENT_DEADBANDSpecified {
			get { return (_BATTERY_EVENT_PERCENT_DEADBAND != null); }
			set { if (value == (_BATTERY_EVENT_PERCENT_DEADBAND==null)) _BATTERY_EVENT_PERCENT_DEADBAND = value ? BATTERY_EVENT_PERCENT_DEADBAND : (int?)null; }
		}
		private bool ShouldSerializeBATTERY_EVENT_PERCENT_DEADBAND() { return BATTERY_EVENT_PERCENT_DEADBANDSpecified; }
		private void ResetBATTERY_EVENT_PERCENT_DEADBAND() { BATTERY_EVENT_PERCENT_DEADBANDSpecified = false; }
		/// <summary>
		/// Fallback 90. ZigZag gives 180, which is at least 128 and so needs two varint bytes.
		/// </summary>
		private int? _BATTERY_MIN_PERCENT_RUN_MODE_START;
		[ProtoMember(8, IsRequired = false, Name = @"BATTERY_MIN_PERCENT_RUN_MODE_START", DataFormat = DataFormat.ZigZag)]
		public int BATTERY_MIN_PERCENT_RUN_MODE_START {
			get { return _BATTERY_MIN_PERCENT_RUN_MODE_START ?? 90; }
			set { _BATTERY_MIN_PERCENT_RUN_MODE_START = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool BATTERY_MIN_PERCENT_RUN_MODE_STARTSpecified {
			get { return (_BATTERY_MIN_PERCENT_RUN_MODE_START != null); }
			set { if (value == (_BATTERY_MIN_PERCENT_RUN_MODE_START==null)) _BATTERY_MIN_PERCENT_RUN_MODE_START = value ? BATTERY_MIN_PERCENT_RUN_MODE_START : (int?)null; }
		}
		private bool ShouldSerializeBATTERY_MIN_PERCENT_RUN_MODE_START() { return BATTERY_MIN_PERCENT_RUN_MODE_STARTSpecified; }
		private void ResetBATTERY_MIN_PERCENT_RUN_MODE_START() { BATTERY_MIN_PERCENT_RUN_MODE_STARTSpecified = false; }
		/// <summary>
		/// Fallback true, so the unset state and an explicit true read the same. Only
		/// LIGHT_SENSOR_EVENT_ENABLESpecified tells them apart.
		/// </summary>
		private bool? _LIGHT_SENSOR_EVENT_ENABLE;
		[ProtoMember(9, IsRequired = false, Name = @"LIGHT_SENSOR_EVENT_ENABLE")]
		public bool LIGHT_SENSOR_EVENT_ENABLE {
			get { return _LIGHT_SENSOR_EVENT_ENABLE ?? true; }
			set { _LIGHT_SENSOR_EVENT_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool LIGHT_SENSOR_EVENT_ENABLESpecified {
			get { return (_LIGHT_SENSOR_EVENT_ENABLE != null); }
			set { if (value == (_LIGHT_SENSOR_EVENT_ENABLE==null)) _LIGHT_SENSOR_EVENT_ENABLE = value ? LIGHT_SENSOR_EVENT_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeLIGHT_SENSOR_EVENT_ENABLE() { return LIGHT_SENSOR_EVENT_ENABLESpecified; }
		private void ResetLIGHT_SENSOR_EVENT_ENABLE() { LIGHT_SENSOR_EVENT_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 150, written as ZigZag 300, which takes two bytes.
		/// </summary>
		private int? _LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD;
		[ProtoMember(10, IsRequired = false, Name = @"LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD", DataFormat = DataFormat.ZigZag)]
		public int LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD {
			get { return _LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD ?? 150; }
			set { _LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLDSpecified {
			get { return (_LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD != null); }
			set { if (value == (_LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD==null)) _LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD = value ? LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD : (int?)null; }
		}
		private bool ShouldSerializeLIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD() { return LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLDSpecified; }
		private void ResetLIGHT_SENSOR_EVENT_SAMPLE_THRESHOLD() { LIGHT_SENSOR_EVENT_SAMPLE_THRESHOLDSpecified = false; }
		/// <summary>
		/// Fallback 1. As with every int here, a negative assignment is accepted and still encodes
		/// compactly: -1 becomes 1.
		/// </summary>
		private int? _LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND;
		[ProtoMember(11, IsRequired = false, Name = @"LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND", DataFormat = DataFormat.ZigZag)]
		public int LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND {
			get { return _LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND ?? 1; }
			set { _LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool LIGHT_SENSOR_EVENT_SAMPLE_DEADBANDSpecified {
			get { return (_LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND != null); }
			set { if (value == (_LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND==null)) _LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND = value ? LIGHT_SENSOR_EVENT_SAMPLE_DEADBAND : (int?)null; }
		}
		private bool ShouldSerializeLIGHT_SENSOR_EVENT_SAMPLE_DEADBAND() { return LIGHT_SENSOR_EVENT_SAMPLE_DEADBANDSpecified; }
		private void ResetLIGHT_SENSOR_EVENT_SAMPLE_DEADBAND() { LIGHT_SENSOR_EVENT_SAMPLE_DEADBANDSpecified = false; }
		/// <summary>
		/// The fallback is 0. An explicit 0 still marks the field as set, so it goes on the wire as
		/// the tag plus one zero byte, while an unset field writes nothing. Only
		/// HIBERNATE_MODESpecified distinguishes the two after reading.
		/// </summary>
		private int? _HIBERNATE_MODE;
		[ProtoMember(12, IsRequired = false, Name = @"HIBERNATE_MODE", DataFormat = DataFormat.ZigZag)]
		public int HIBERNATE_MODE {
			get { return _HIBERNATE_MODE ?? 0; }
			set { _HIBERNATE_MODE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool HIBERNATE_MODESpecified {
			get { return (_HIBERNATE_MODE != null); }
			set { if (value == (_HIBERNATE_MODE==null)) _HIBERNATE_MODE = value ? HIBERNATE_MODE : (int?)null; }
		}
		private bool ShouldSerializeHIBERNATE_MODE() { return HIBERNATE_MODESpecified; }
		private void ResetHIBERNATE_MODE() { HIBERNATE_MODESpecified = false; }
		/// <summary>
		/// Fallback 3600, written as ZigZag 7200 in two bytes.
		/// </summary>
		private int? _HIBERNATE_CHECKIN_INTERVAL_S;
		[ProtoMember(13, IsRequired = false, Name = @"HIBERNATE_CHECKIN_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int HIBERNATE_CHECKIN_INTERVAL_S {
			get { return _HIBERNATE_CHECKIN_INTERVAL_S ?? 3600; }
			set { _HIBERNATE_CHECKIN_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool HIBERNATE_CHECKIN_INTERVAL_SSpecified {
			get { return (_HIBERNATE_CHECKIN_INTERVAL_S != null); }
			set { if (value == (_HIBERNATE_CHECKIN_INTERVAL_S==null)) _HIBERNATE_CHECKIN_INTERVAL_S = value ? HIBERNATE_CHECKIN_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializeHIBERNATE_CHECKIN_INTERVAL_S() { return HIBERNATE_CHECKIN_INTERVAL_SSpecified; }
		private void ResetHIBERNATE_CHECKIN_INTERVAL_S() { HIBERNATE_CHECKIN_INTERVAL_SSpecified = false; }
		/// <summary>
		/// Fallback 36000. ZigZag gives 72000, which is at least 16384 and so takes three varint
		/// bytes.
		/// </summary>
		private int? _OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S;
		[ProtoMember(14, IsRequired = false, Name = @"OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S {
			get { return _OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S ?? 36000; }
			set { _OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_SSpecified {
			get { return (_OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S != null); }
			set { if (value == (_OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S==null)) _OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S = value ? OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializeOUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S() { return OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_SSpecified; }
		private void ResetOUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_S() { OUT_OF_COVERAGE_MODE_WAKEUP_INTERVAL_SSpecified = false; }
		/// <summary>
		/// Fallback 14400. ZigZag gives 28800, which exceeds 16384 and so also takes three varint
		/// bytes.
		/// </summary>
		private int? _OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S;
		[ProtoMember(15, IsRequired = false, Name = @"OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S", DataFormat = DataFormat.ZigZag)]
		public int OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S {
			get { return _OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S ?? 14400; }
			set { _OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_SSpecified {
			get { return (_OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S != null); }
			set { if (value == (_OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S==null)) _OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S = value ? OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S : (int?)null; }
		}
		private bool ShouldSerializeOUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S() { return OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_SSpecified; }
		private void ResetOUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_S() { OUT_OF_COVERAGE_MIN_NO_NETWORK_TIME_SSpecified = false; }
		/// <summary>
		/// Field 16 is the first whose tag needs two bytes, because protobuf fits only field
		/// numbers 1 to 15 in a one-byte tag.
		/// </summary>
		private string _SOCKET_PRIMARY_IP_ADDRESS;
		/// <summary>
		/// Strings have no ZigZag format and are written length-prefixed as UTF-8.
		/// </summary>
		[ProtoMember(16, IsRequired = false, Name = @"SOCKET_PRIMARY_IP_ADDRESS")]
		public string SOCKET_PRIMARY_IP_ADDRESS {
			// While null, the getter returns a fixed literal address. Assigning null through the
			// setter is allowed and clears the field. The int and bool setters cannot take null,
			// so those settings clear only through Specified or Reset.
			get { return _SOCKET_PRIMARY_IP_ADDRESS ?? "192.168.100.132"; }
			set { _SOCKET_PRIMARY_IP_ADDRESS = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SOCKET_PRIMARY_IP_ADDRESSSpecified {
			get { return (_SOCKET_PRIMARY_IP_ADDRESS != null); }
			// Setting true while null copies the literal fallback into the field, so that string
			// starts being written.
			set { if (value == (_SOCKET_PRIMARY_IP_ADDRESS==null)) _SOCKET_PRIMARY_IP_ADDRESS = value ? SOCKET_PRIMARY_IP_ADDRESS : (string)null; }
		}
		private bool ShouldSerializeSOCKET_PRIMARY_IP_ADDRESS() { return SOCKET_PRIMARY_IP_ADDRESSSpecified; }
		private void ResetSOCKET_PRIMARY_IP_ADDRESS() { SOCKET_PRIMARY_IP_ADDRESSSpecified = false; }
		/// <summary>
		/// Fallback 2982, written as ZigZag 5964 in two bytes after a two-byte tag.
		/// </summary>
		private int? _SOCKET_PRIMARY_PORT;
		[ProtoMember(17, IsRequired = false, Name = @"SOCKET_PRIMARY_PORT", DataFormat = DataFormat.ZigZag)]
		public int SOCKET_PRIMARY_PORT {
			get { return _SOCKET_PRIMARY_PORT ?? 2982; }
			set { _SOCKET_PRIMARY_PORT = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SOCKET_PRIMARY_PORTSpecified {
			get { return (_SOCKET_PRIMARY_PORT != null); }
			set { if (value == (_SOCKET_PRIMARY_PORT==null)) _SOCKET_PRIMARY_PORT = value ? SOCKET_PRIMARY_PORT : (int?)null; }
		}
		private bool ShouldSerializeSOCKET_PRIMARY_PORT() { return SOCKET_PRIMARY_PORTSpecified; }
		private void ResetSOCKET_PRIMARY_PORT() { SOCKET_PRIMARY_PORTSpecified = false; }
		/// <summary>
		/// Fallback 10, written as ZigZag 20 in one byte.
		/// </summary>
		private int? _SOCKET_TIMEOUT_S;
		[ProtoMember(18, IsRequired = false, Name = @"SOCKET_TIMEOUT_S", DataFormat = DataFormat.ZigZag)]
		public int SOCKET_TIMEOUT_S {
			get { return _SOCKET_TIMEOUT_S ?? 10; }
			set { _SOCKET_TIMEOUT_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SOCKET_TIMEOUT_SSpecified {
			get { return (_SOCKET_TIMEOUT_S != null); }
			set { if (value == (_SOCKET_TIMEOUT_S==null)) _SOCKET_TIMEOUT_S = value ? SOCKET_TIMEOUT_S : (int?)null; }
		}
		private bool ShouldSerializeSOCKET_TIMEOUT_S() { return SOCKET_TIMEOUT_SSpecified; }
		private void ResetSOCKET_TIMEOUT_S() { SOCKET_TIMEOUT_SSpecified = false; }
		/// <summary>
		/// default(bool) is false, so the unset state and an explicit false read the same.
		/// ACKNOWLEDGEMENT_ENABLESpecified is the only way to tell them apart, and only the
		/// explicit false is written, as 0.
		/// </summary>
		private bool? _ACKNOWLEDGEMENT_ENABLE;
		[ProtoMember(19, IsRequired = false, Name = @"ACKNOWLEDGEMENT_ENABLE")]
		public bool ACKNOWLEDGEMENT_ENABLE {
			get { return _ACKNOWLEDGEMENT_ENABLE ?? default(bool); }
			set { _ACKNOWLEDGEMENT_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool ACKNOWLEDGEMENT_ENABLESpecified {
			get { return (_ACKNOWLEDGEMENT_ENABLE != null); }
			set { if (value == (_ACKNOWLEDGEMENT_ENABLE==null)) _ACKNOWLEDGEMENT_ENABLE = value ? ACKNOWLEDGEMENT_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeACKNOWLEDGEMENT_ENABLE() { return ACKNOWLEDGEMENT_ENABLESpecified; }
		private void ResetACKNOWLEDGEMENT_ENABLE() { ACKNOWLEDGEMENT_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 30, unrelated in code to SOCKET_TIMEOUT_S or MAXIMUM_RETRIES.
		/// </summary>
		private int? _MESSAGE_ACK_TIMEOUT_S;
		[ProtoMember(20, IsRequired = false, Name = @"MESSAGE_ACK_TIMEOUT_S", DataFormat = DataFormat.ZigZag)]
		public int MESSAGE_ACK_TIMEOUT_S {
			get { return _MESSAGE_ACK_TIMEOUT_S ?? 30; }
			set { _MESSAGE_ACK_TIMEOUT_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MESSAGE_ACK_TIMEOUT_SSpecified {
			get { return (_MESSAGE_ACK_TIMEOUT_S != null); }
			set { if (value == (_MESSAGE_ACK_TIMEOUT_S==null)) _MESSAGE_ACK_TIMEOUT_S = value ? MESSAGE_ACK_TIMEOUT_S : (int?)null; }
		}
		private bool ShouldSerializeMESSAGE_ACK_TIMEOUT_S() { return MESSAGE_ACK_TIMEOUT_SSpecified; }
		private void ResetMESSAGE_ACK_TIMEOUT_S() { MESSAGE_ACK_TIMEOUT_SSpecified = false; }
		/// <summary>
		/// Fallback 3, written as ZigZag 6. Zero and negative values are stored as given.
		/// </summary>
		private int? _MAXIMUM_RETRIES;
		[ProtoMember(21, IsRequired = false, Name = @"MAXIMUM_RETRIES", DataFormat = DataFormat.ZigZag)]
		public int MAXIMUM_RETRIES {
			get { return _MAXIMUM_RETRIES ?? 3; }
			set { _MAXIMUM_RETRIES = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MAXIMUM_RETRIESSpecified {
			get { return (_MAXIMUM_RETRIES != null); }
			set { if (value == (_MAXIMUM_RETRIES==null)) _MAXIMUM_RETRIES = value ? MAXIMUM_RETRIES : (int?)null; }
		}
		private bool ShouldSerializeMAXIMUM_RETRIES() { return MAXIMUM_RETRIESSpecified; }
		private void ResetMAXIMUM_RETRIES() { MAXIMUM_RETRIESSpecified = false; }
		/// <summary>
		/// Fallback 7, written as ZigZag 14 in a single byte.
		/// </summary>
		private int? _MINIMUM_SIGNAL;
		[ProtoMember(22, IsRequired = false, Name = @"MINIMUM_SIGNAL", DataFormat = DataFormat.ZigZag)]
		public int MINIMUM_SIGNAL {
			get { return _MINIMUM_SIGNAL ?? 7; }
			set { _MINIMUM_SIGNAL = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MINIMUM_SIGNALSpecified {
			get { return (_MINIMUM_SIGNAL != null); }
			set { if (value == (_MINIMUM_SIGNAL==null)) _MINIMUM_SIGNAL = value ? MINIMUM_SIGNAL : (int?)null; }
		}
		private bool ShouldSerializeMINIMUM_SIGNAL() { return MINIMUM_SIGNALSpecified; }
		private void ResetMINIMUM_SIGNAL() { MINIMUM_SIGNALSpecified = false; }
		/// <summary>
		/// Fallback 180. No ordering is enforced against NETWORK_REGISTRATION_TIMEOUT_SHORT_S.
		/// </summary>
		private int? _NETWORK_REGISTRATION_TIMEOUT_S;
		[ProtoMember(23, IsRequired = false, Name = @"NETWORK_REGISTRATION_TIMEOUT_S", DataFormat = DataFormat.ZigZag)]
		public int NETWORK_REGISTRATION_TIMEOUT_S {
			get { return _NETWORK_REGISTRATION_TIMEOUT_S ?? 180; }
			set { _NETWORK_REGISTRATION_TIMEOUT_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool NETWORK_REGISTRATION_TIMEOUT_SSpecified {
			get { return (_NETWORK_REGISTRATION_TIMEOUT_S != null); }
			set { if (value == (_NETWORK_REGISTRATION_TIMEOUT_S==null)) _NETWORK_REGISTRATION_TIMEOUT_S = value ? NETWORK_REGISTRATION_TIMEOUT_S : (int?)null; }
		}
		private bool ShouldSerializeNETWORK_REGISTRATION_TIMEOUT_S() { return NETWORK_REGISTRATION_TIMEOUT_SSpecified; }
		private void ResetNETWORK_REGISTRATION_TIMEOUT_S() { NETWORK_REGISTRATION_TIMEOUT_SSpecified = false; }
		/// <summary>
		/// Shares its literal fallback with SOCKET_PRIMARY_IP_ADDRESS, but each string keeps its
		/// own field, so setting one leaves the other unset.
		/// </summary>
		private string _NTP_IP_ADDRESS;
		[ProtoMember(24, IsRequired = false, Name = @"NTP_IP_ADDRESS")]
		public string NTP_IP_ADDRESS {
			get { return _NTP_IP_ADDRESS ?? "192.168.100.132"; }
			set { _NTP_IP_ADDRESS = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool NTP_IP_ADDRESSSpecified {
			get { return (_NTP_IP_ADDRESS != null); }
			set { if (value == (_NTP_IP_ADDRESS==null)) _NTP_IP_ADDRESS = value ? NTP_IP_ADDRESS : (string)null; }
		}
		private bool ShouldSerializeNTP_IP_ADDRESS() { return NTP_IP_ADDRESSSpecified; }
		private void ResetNTP_IP_ADDRESS() { NTP_IP_ADDRESSSpecified = false; }
		/// <summary>
		/// Fallback 123, the standard NTP port.
		/// </summary>
		private int? _NTP_PORT;
		[ProtoMember(25, IsRequired = false, Name = @"NTP_PORT", DataFormat = DataFormat.ZigZag)]
		public int NTP_PORT {
			get { return _NTP_PORT ?? 123; }
			set { _NTP_PORT = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool NTP_PORTSpecified {
			get { return (_NTP_PORT != null); }
			set { if (value == (_NTP_PORT==null)) _NTP_PORT = value ? NTP_PORT : (int?)null; }
		}
		private bool ShouldSerializeNTP_PORT() { return NTP_PORTSpecified; }
		private void ResetNTP_PORT() { NTP_PORTSpecified = false; }
		/// <summary>
		/// Fallback 7200. Nothing checks it against NTP_SYNCH_INTERVAL_S.
		/// </summary>
		private int? _NTP_SYNCH_RETRY_INTERVAL_S;
		[ProtoMember(26, IsRequired = false, Name = @"NTP_SYNCH_RETRY_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int NTP_SYNCH_RETRY_INTERVAL_S {
			get { return _NTP_SYNCH_RETRY_INTERVAL_S ?? 7200; }
			set { _NTP_SYNCH_RETRY_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool NTP_SYNCH_RETRY_INTERVAL_SSpecified {
			get { return (_NTP_SYNCH_RETRY_INTERVAL_S != null); }
			set { if (value == (_NTP_SYNCH_RETRY_INTERVAL_S==null)) _NTP_SYNCH_RETRY_INTERVAL_S = value ? NTP_SYNCH_RETRY_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializeNTP_SYNCH_RETRY_INTERVAL_S() { return NTP_SYNCH_RETRY_INTERVAL_SSpecified; }
		private void ResetNTP_SYNCH_RETRY_INTERVAL_S() { NTP_SYNCH_RETRY_INTERVAL_SSpecified = false; }
		/// <summary>
		/// Fallback 86400, which takes three varint bytes once ZigZag has doubled it.
		/// </summary>
		private int? _NTP_SYNCH_INTERVAL_S;
		[ProtoMember(27, IsRequired = false, Name = @"NTP_SYNCH_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int NTP_SYNCH_INTERVAL_S {
			get { return _NTP_SYNCH_INTERVAL_S ?? 86400; }
			set { _NTP_SYNCH_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool NTP_SYNCH_INTERVAL_SSpecified {
			get { return (_NTP_SYNCH_INTERVAL_S != null); }
			set { if (value == (_NTP_SYNCH_INTERVAL_S==null)) _NTP_SYNCH_INTERVAL_S = value ? NTP_SYNCH_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializeNTP_SYNCH_INTERVAL_S() { return NTP_SYNCH_INTERVAL_SSpecified; }
		private void ResetNTP_SYNCH_INTERVAL_S() { NTP_SYNCH_INTERVAL_SSpecified = false; }
		/// <summary>
		/// While unset, the getter returns a fixed literal, and nothing is written for this field.
		/// </summary>
		private string _SIM_APN;
		[ProtoMember(28, IsRequired = false, Name = @"SIM_APN")]
		public string SIM_APN {
			get { return _SIM_APN ?? "zenmera.cxn"; }
			set { _SIM_APN = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SIM_APNSpecified {
			get { return (_SIM_APN != null); }
			set { if (value == (_SIM_APN==null)) _SIM_APN = value ? SIM_APN : (string)null; }
		}
		private bool ShouldSerializeSIM_APN() { return SIM_APNSpecified; }
		private void ResetSIM_APN() { SIM_APNSpecified = false; }
		/// <summary>
		/// Same string rules as SIM_APN: null reads as the literal fallback, and only an assigned
		/// value is written.
		/// </summary>
		private string _SIM_USERNAME;
		[ProtoMember(29, IsRequired = false, Name = @"SIM_USERNAME")]
		public string SIM_USERNAME {
			get { return _SIM_USERNAME ?? "apnuser"; }
			set { _SIM_USERNAME = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SIM_USERNAMESpecified {
			get { return (_SIM_USERNAME != null); }
			set { if (value == (_SIM_USERNAME==null)) _SIM_USERNAME = value ? SIM_USERNAME : (string)null; }
		}
		private bool ShouldSerializeSIM_USERNAME() { return SIM_USERNAMESpecified; }
		private void ResetSIM_USERNAME() { SIM_USERNAMESpecified = false; }
		/// <summary>
		/// Unset, the getter returns a fixed literal that is never written. Only a value assigned
		/// through the setter, or materialized by setting SIM_PASSWORDSpecified to true, goes on
		/// the wire.
		/// </summary>
		private string _SIM_PASSWORD;
		[ProtoMember(30, IsRequired = false, Name = @"SIM_PASSWORD")]
		public string SIM_PASSWORD {
			get { return _SIM_PASSWORD ?? "<SIM_PASSWORD>"; }
			set { _SIM_PASSWORD = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SIM_PASSWORDSpecified {
			get { return (_SIM_PASSWORD != null); }
			set { if (value == (_SIM_PASSWORD==null)) _SIM_PASSWORD = value ? SIM_PASSWORD : (string)null; }
		}
		private bool ShouldSerializeSIM_PASSWORD() { return SIM_PASSWORDSpecified; }
		private void ResetSIM_PASSWORD() { SIM_PASSWORDSpecified = false; }
		/// <summary>
		/// Fallback 2. This class attaches no meaning to the number and accepts any int.
		/// </summary>
		private int? _SIM_AUTHENTICATION_TYPE;
		[ProtoMember(31, IsRequired = false, Name = @"SIM_AUTHENTICATION_TYPE", DataFormat = DataFormat.ZigZag)]
		public int SIM_AUTHENTICATION_TYPE {
			get { return _SIM_AUTHENTICATION_TYPE ?? 2; }
			set { _SIM_AUTHENTICATION_TYPE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool SIM_AUTHENTICATION_TYPESpecified {
			get { return (_SIM_AUTHENTICATION_TYPE != null); }
			set { if (value == (_SIM_AUTHENTICATION_TYPE==null)) _SIM_AUTHENTICATION_TYPE = value ? SIM_AUTHENTICATION_TYPE : (int?)null; }
		}
		private bool ShouldSerializeSIM_AUTHENTICATION_TYPE() { return SIM_AUTHENTICATION_TYPESpecified; }
		private void ResetSIM_AUTHENTICATION_TYPE() { SIM_AUTHENTICATION_TYPESpecified = false; }
		/// <summary>
		/// Fallback false, so only an explicit true or an explicit false reaches the wire.
		/// </summary>
		private bool? _CALL_AUTO_ANSWER_ENABLE;
		[ProtoMember(32, IsRequired = false, Name = @"CALL_AUTO_ANSWER_ENABLE")]
		public bool CALL_AUTO_ANSWER_ENABLE {
			get { return _CALL_AUTO_ANSWER_ENABLE ?? default(bool); }
			set { _CALL_AUTO_ANSWER_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool CALL_AUTO_ANSWER_ENABLESpecified {
			get { return (_CALL_AUTO_ANSWER_ENABLE != null); }
			set { if (value == (_CALL_AUTO_ANSWER_ENABLE==null)) _CALL_AUTO_ANSWER_ENABLE = value ? CALL_AUTO_ANSWER_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeCALL_AUTO_ANSWER_ENABLE() { return CALL_AUTO_ANSWER_ENABLESpecified; }
		private void ResetCALL_AUTO_ANSWER_ENABLE() { CALL_AUTO_ANSWER_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 60, written as ZigZag 120 in one byte.
		/// </summary>
		private int? _MAX_MODEM_ON_TIME_S;
		[ProtoMember(33, IsRequired = false, Name = @"MAX_MODEM_ON_TIME_S", DataFormat = DataFormat.ZigZag)]
		public int MAX_MODEM_ON_TIME_S {
			get { return _MAX_MODEM_ON_TIME_S ?? 60; }
			set { _MAX_MODEM_ON_TIME_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MAX_MODEM_ON_TIME_SSpecified {
			get { return (_MAX_MODEM_ON_TIME_S != null); }
			set { if (value == (_MAX_MODEM_ON_TIME_S==null)) _MAX_MODEM_ON_TIME_S = value ? MAX_MODEM_ON_TIME_S : (int?)null; }
		}
		private bool ShouldSerializeMAX_MODEM_ON_TIME_S() { return MAX_MODEM_ON_TIME_SSpecified; }
		private void ResetMAX_MODEM_ON_TIME_S() { MAX_MODEM_ON_TIME_SSpecified = false; }
		/// <summary>
		/// Fallback true, like the other event-enable flags above, so clearing it reads as enabled.
		/// </summary>
		private bool? _RUN_MODE_START_EVENT_ENABLE;
		[ProtoMember(34, IsRequired = false, Name = @"RUN_MODE_START_EVENT_ENABLE")]
		public bool RUN_MODE_START_EVENT_ENABLE {
			get { return _RUN_MODE_START_EVENT_ENABLE ?? true; }
			set { _RUN_MODE_START_EVENT_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool RUN_MODE_START_EVENT_ENABLESpecified {
			get { return (_RUN_MODE_START_EVENT_ENABLE != null); }
			set { if (value == (_RUN_MODE_START_EVENT_ENABLE==null)) _RUN_MODE_START_EVENT_ENABLE = value ? RUN_MODE_START_EVENT_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeRUN_MODE_START_EVENT_ENABLE() { return RUN_MODE_START_EVENT_ENABLESpecified; }
		private void ResetRUN_MODE_START_EVENT_ENABLE() { RUN_MODE_START_EVENT_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 10, written as ZigZag 20.
		/// </summary>
		private int? _INPUT_MONITOR_INTERVAL_S;
		[ProtoMember(35, IsRequired = false, Name = @"INPUT_MONITOR_INTERVAL_S", DataFormat = DataFormat.ZigZag)]
		public int INPUT_MONITOR_INTERVAL_S {
			get { return _INPUT_MONITOR_INTERVAL_S ?? 10; }
			set { _INPUT_MONITOR_INTERVAL_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool INPUT_MONITOR_INTERVAL_SSpecified {
			get { return (_INPUT_MONITOR_INTERVAL_S != null); }
			set { if (value == (_INPUT_MONITOR_INTERVAL_S==null)) _INPUT_MONITOR_INTERVAL_S = value ? INPUT_MONITOR_INTERVAL_S : (int?)null; }
		}
		private bool ShouldSerializeINPUT_MONITOR_INTERVAL_S() { return INPUT_MONITOR_INTERVAL_SSpecified; }
		private void ResetINPUT_MONITOR_INTERVAL_S() { INPUT_MONITOR_INTERVAL_SSpecified = false; }
		/// <summary>
		/// Fallback false via default(bool).
		/// </summary>
		private bool? _RT_STAND_ALONE_MODE_ENABLE;
		[ProtoMember(36, IsRequired = false, Name = @"RT_STAND_ALONE_MODE_ENABLE")]
		public bool RT_STAND_ALONE_MODE_ENABLE {
			get { return _RT_STAND_ALONE_MODE_ENABLE ?? default(bool); }
			set { _RT_STAND_ALONE_MODE_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool RT_STAND_ALONE_MODE_ENABLESpecified {
			get { return (_RT_STAND_ALONE_MODE_ENABLE != null); }
			set { if (value == (_RT_STAND_ALONE_MODE_ENABLE==null)) _RT_STAND_ALONE_MODE_ENABLE = value ? RT_STAND_ALONE_MODE_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeRT_STAND_ALONE_MODE_ENABLE() { return RT_STAND_ALONE_MODE_ENABLESpecified; }
		private void ResetRT_STAND_ALONE_MODE_ENABLE() { RT_STAND_ALONE_MODE_ENABLESpecified = false; }
		/// <summary>
		/// Fallback false. Assigning false still marks the field as set and writes a 0 byte.
		/// </summary>
		private bool? _ANALOG_DEBUG_ENABLE;
		[ProtoMember(37, IsRequired = false, Name = @"ANALOG_DEBUG_ENABLE")]
		public bool ANALOG_DEBUG_ENABLE {
			get { return _ANALOG_DEBUG_ENABLE ?? default(bool); }
			set { _ANALOG_DEBUG_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool ANALOG_DEBUG_ENABLESpecified {
			get { return (_ANALOG_DEBUG_ENABLE != null); }
			set { if (value == (_ANALOG_DEBUG_ENABLE==null)) _ANALOG_DEBUG_ENABLE = value ? ANALOG_DEBUG_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeANALOG_DEBUG_ENABLE() { return ANALOG_DEBUG_ENABLESpecified; }
		private void ResetANALOG_DEBUG_ENABLE() { ANALOG_DEBUG_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 10.
		/// </summary>
		private int? _MODEM_ACTIVITY_TIMEOUT_S;
		[ProtoMember(38, IsRequired = false, Name = @"MODEM_ACTIVITY_TIMEOUT_S", DataFormat = DataFormat.ZigZag)]
		public int MODEM_ACTIVITY_TIMEOUT_S {
			get { return _MODEM_ACTIVITY_TIMEOUT_S ?? 10; }
			set { _MODEM_ACTIVITY_TIMEOUT_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MODEM_ACTIVITY_TIMEOUT_SSpecified {
			get { return (_MODEM_ACTIVITY_TIMEOUT_S != null); }
			set { if (value == (_MODEM_ACTIVITY_TIMEOUT_S==null)) _MODEM_ACTIVITY_TIMEOUT_S = value ? MODEM_ACTIVITY_TIMEOUT_S : (int?)null; }
		}
		private bool ShouldSerializeMODEM_ACTIVITY_TIMEOUT_S() { return MODEM_ACTIVITY_TIMEOUT_SSpecified; }
		private void ResetMODEM_ACTIVITY_TIMEOUT_S() { MODEM_ACTIVITY_TIMEOUT_SSpecified = false; }
		/// <summary>
		/// Fallback 540, written as ZigZag 1080 in two bytes.
		/// </summary>
		private int? _MODEM_OFF_TIME_S;
		[ProtoMember(39, IsRequired = false, Name = @"MODEM_OFF_TIME_S", DataFormat = DataFormat.ZigZag)]
		public int MODEM_OFF_TIME_S {
			get { return _MODEM_OFF_TIME_S ?? 540; }
			set { _MODEM_OFF_TIME_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MODEM_OFF_TIME_SSpecified {
			get { return (_MODEM_OFF_TIME_S != null); }
			set { if (value == (_MODEM_OFF_TIME_S==null)) _MODEM_OFF_TIME_S = value ? MODEM_OFF_TIME_S : (int?)null; }
		}
		private bool ShouldSerializeMODEM_OFF_TIME_S() { return MODEM_OFF_TIME_SSpecified; }
		private void ResetMODEM_OFF_TIME_S() { MODEM_OFF_TIME_SSpecified = false; }
		/// <summary>
		/// Fallback 20. No check relates it to BATTERY_MIN_PERCENT_RUN_MODE_START.
		/// </summary>
		private int? _BATTERY_MIN_PERCENT_MODEM_USAGE;
		[ProtoMember(40, IsRequired = false, Name = @"BATTERY_MIN_PERCENT_MODEM_USAGE", DataFormat = DataFormat.ZigZag)]
		public int BATTERY_MIN_PERCENT_MODEM_USAGE {
			get { return _BATTERY_MIN_PERCENT_MODEM_USAGE ?? 20; }
			set { _BATTERY_MIN_PERCENT_MODEM_USAGE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool BATTERY_MIN_PERCENT_MODEM_USAGESpecified {
			get { return (_BATTERY_MIN_PERCENT_MODEM_USAGE != null); }
			set { if (value == (_BATTERY_MIN_PERCENT_MODEM_USAGE==null)) _BATTERY_MIN_PERCENT_MODEM_USAGE = value ? BATTERY_MIN_PERCENT_MODEM_USAGE : (int?)null; }
		}
		private bool ShouldSerializeBATTERY_MIN_PERCENT_MODEM_USAGE() { return BATTERY_MIN_PERCENT_MODEM_USAGESpecified; }
		private void ResetBATTERY_MIN_PERCENT_MODEM_USAGE() { BATTERY_MIN_PERCENT_MODEM_USAGESpecified = false; }
		/// <summary>
		/// Fallback false via default(bool).
		/// </summary>
		private bool? _IMMEDIATE_ALARMS_ENABLE;
		[ProtoMember(41, IsRequired = false, Name = @"IMMEDIATE_ALARMS_ENABLE")]
		public bool IMMEDIATE_ALARMS_ENABLE {
			get { return _IMMEDIATE_ALARMS_ENABLE ?? default(bool); }
			set { _IMMEDIATE_ALARMS_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool IMMEDIATE_ALARMS_ENABLESpecified {
			get { return (_IMMEDIATE_ALARMS_ENABLE != null); }
			set { if (value == (_IMMEDIATE_ALARMS_ENABLE==null)) _IMMEDIATE_ALARMS_ENABLE = value ? IMMEDIATE_ALARMS_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeIMMEDIATE_ALARMS_ENABLE() { return IMMEDIATE_ALARMS_ENABLESpecified; }
		private void ResetIMMEDIATE_ALARMS_ENABLE() { IMMEDIATE_ALARMS_ENABLESpecified = false; }
		/// <summary>
		/// Fallback 60, a third of the 180 that NETWORK_REGISTRATION_TIMEOUT_S falls back to. No
		/// code keeps the two in order.
		/// </summary>
		private int? _NETWORK_REGISTRATION_TIMEOUT_SHORT_S;
		[ProtoMember(42, IsRequired = false, Name = @"NETWORK_REGISTRATION_TIMEOUT_SHORT_S", DataFormat = DataFormat.ZigZag)]
		public int NETWORK_REGISTRATION_TIMEOUT_SHORT_S {
			get { return _NETWORK_REGISTRATION_TIMEOUT_SHORT_S ?? 60; }
			set { _NETWORK_REGISTRATION_TIMEOUT_SHORT_S = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool NETWORK_REGISTRATION_TIMEOUT_SHORT_SSpecified {
			get { return (_NETWORK_REGISTRATION_TIMEOUT_SHORT_S != null); }
			set { if (value == (_NETWORK_REGISTRATION_TIMEOUT_SHORT_S==null)) _NETWORK_REGISTRATION_TIMEOUT_SHORT_S = value ? NETWORK_REGISTRATION_TIMEOUT_SHORT_S : (int?)null; }
		}
		private bool ShouldSerializeNETWORK_REGISTRATION_TIMEOUT_SHORT_S() { return NETWORK_REGISTRATION_TIMEOUT_SHORT_SSpecified; }
		private void ResetNETWORK_REGISTRATION_TIMEOUT_SHORT_S() { NETWORK_REGISTRATION_TIMEOUT_SHORT_SSpecified = false; }
		/// <summary>
		/// Falls back to the same literal address as the other address settings, while keeping its
		/// own set or unset state.
		/// </summary>
		private string _MODEM_SOCKET_DNS_SERVER_IP_ADDRESS;
		[ProtoMember(43, IsRequired = false, Name = @"MODEM_SOCKET_DNS_SERVER_IP_ADDRESS")]
		public string MODEM_SOCKET_DNS_SERVER_IP_ADDRESS {
			get { return _MODEM_SOCKET_DNS_SERVER_IP_ADDRESS ?? "192.168.100.132"; }
			set { _MODEM_SOCKET_DNS_SERVER_IP_ADDRESS = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool MODEM_SOCKET_DNS_SERVER_IP_ADDRESSSpecified {
			get { return (_MODEM_SOCKET_DNS_SERVER_IP_ADDRESS != null); }
			set { if (value == (_MODEM_SOCKET_DNS_SERVER_IP_ADDRESS==null)) _MODEM_SOCKET_DNS_SERVER_IP_ADDRESS = value ? MODEM_SOCKET_DNS_SERVER_IP_ADDRESS : (string)null; }
		}
		private bool ShouldSerializeMODEM_SOCKET_DNS_SERVER_IP_ADDRESS() { return MODEM_SOCKET_DNS_SERVER_IP_ADDRESSSpecified; }
		private void ResetMODEM_SOCKET_DNS_SERVER_IP_ADDRESS() { MODEM_SOCKET_DNS_SERVER_IP_ADDRESSSpecified = false; }
		/// <summary>
		/// Fallback false. It is the last declared field, number 44.
		/// </summary>
		private bool? _INITIAL_IMMEDIATE_RETRY_ENABLE;
		[ProtoMember(44, IsRequired = false, Name = @"INITIAL_IMMEDIATE_RETRY_ENABLE")]
		public bool INITIAL_IMMEDIATE_RETRY_ENABLE {
			get { return _INITIAL_IMMEDIATE_RETRY_ENABLE ?? default(bool); }
			set { _INITIAL_IMMEDIATE_RETRY_ENABLE = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool INITIAL_IMMEDIATE_RETRY_ENABLESpecified {
			get { return (_INITIAL_IMMEDIATE_RETRY_ENABLE != null); }
			set { if (value == (_INITIAL_IMMEDIATE_RETRY_ENABLE==null)) _INITIAL_IMMEDIATE_RETRY_ENABLE = value ? INITIAL_IMMEDIATE_RETRY_ENABLE : (bool?)null; }
		}
		private bool ShouldSerializeINITIAL_IMMEDIATE_RETRY_ENABLE() { return INITIAL_IMMEDIATE_RETRY_ENABLESpecified; }
		private void ResetINITIAL_IMMEDIATE_RETRY_ENABLE() { INITIAL_IMMEDIATE_RETRY_ENABLESpecified = false; }
		/// <summary>
		/// Holds extension data for fields whose numbers this class does not declare, so they
		/// survive a read and write cycle. It stays null until something asks for it with
		/// createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IExtensible
		/// reference. Extensible.GetExtensionObject returns the existing object. When none exists
		/// and createIfMissing is true, it creates one and stores it back through the ref
		/// parameter.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
