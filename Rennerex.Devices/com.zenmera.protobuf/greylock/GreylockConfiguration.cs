/*
 * Holds a flat set of optional device settings as one protobuf-net message, each in a nullable
 * backing field so that "never set" can be told apart from any real value. Reading a property
 * returns the stored value, or a fixed fallback when nothing is stored. The paired Specified flag
 * and the ShouldSerialize and Reset methods report or clear that presence, and serializers check
 * them so that only explicitly set settings are written. On decode, tags found on the wire fill
 * their fields and missing tags leave them null, so the fallbacks come back. Tags not declared
 * here go to an extension object rather than being dropped.
 */
namespace com.zenmera.protobuf.greylock
{
    /// <summary>
    /// The wire format identifies each setting only by its ProtoMember number, so renaming a
    /// property or moving members around leaves encoded bytes unchanged. Changing a number makes
    /// existing data land in a different property, or in the extension object. The contract Name is
    /// only the message name used for schema purposes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GreylockConfiguration")]
    public class GreylockConfiguration : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A null value here is the single marker for "not set". The public int property never
        /// exposes that null, so presence must be read through DEBUG_LOG_LEVELSpecified, not by
        /// comparing the value with its fallback.
        /// </summary>
        private int? _DEBUG_LOG_LEVEL;
        /// <summary>
        /// Tag 1 uses ZigZag varint encoding, which maps n to (n &lt;&lt; 1) ^ (n &gt;&gt; 31). For
        /// example, 31 becomes 62 and fits one byte after the one-byte key 8, and -1 becomes 1, so
        /// small negative values stay short. Because IsRequired is false, a message without this
        /// tag decodes with the field left null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"DEBUG_LOG_LEVEL", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int DEBUG_LOG_LEVEL
        {
          // When unset, the getter returns 31 without storing it. Reading the property therefore
          // never changes DEBUG_LOG_LEVELSpecified, and a later serialize still omits the tag.
          get { return _DEBUG_LOG_LEVEL ?? 31; }
          // Any assignment makes the setting present, even one equal to the fallback. Setting 31
          // explicitly means tag 1 is written, while leaving it unset writes nothing. No range
          // check happens here, so negative or very large values are stored as given.
          set { _DEBUG_LOG_LEVEL = value; }
        }
        /// <summary>
        /// XmlSerializer's "Specified" convention reads this flag to decide whether DEBUG_LOG_LEVEL
        /// is emitted. XmlIgnore keeps the flag itself out of the XML, and Browsable(false) hides
        /// it from property grids.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DEBUG_LOG_LEVELSpecified
        {
          // Presence is nothing more than whether the backing field is non-null, so it stays
          // consistent with ShouldSerializeDEBUG_LOG_LEVEL by construction.
          get { return _DEBUG_LOG_LEVEL != null; }
          // The condition is true only when the request changes the current state. On a fresh
          // object, Specified = true stores the getter's fallback 31, so the tag will then be
          // written with 31. Setting true again is ignored, so a stored 7 stays 7. Setting false
          // on a stored 7 clears the field to null and the getter falls back to 31.
          set { if (value == (_DEBUG_LOG_LEVEL == null)) _DEBUG_LOG_LEVEL = value ? this.DEBUG_LOG_LEVEL : (int?)null; }
        }
        /// <summary>
        /// protobuf-net and System.ComponentModel find this private method by its name through
        /// reflection and skip the member when it returns false. Renaming the property without
        /// renaming this method silently drops the presence check for that member.
        /// </summary>
        private bool ShouldSerializeDEBUG_LOG_LEVEL() { return DEBUG_LOG_LEVELSpecified; }
        /// <summary>
        /// Clearing goes through the Specified setter, so it shares the same state-change check.
        /// After it runs, the getter reports the fallback 31 and the tag is no longer written.
        /// </summary>
        private void ResetDEBUG_LOG_LEVEL() { DEBUG_LOG_LEVELSpecified = false; }
        
        /// <summary>
        /// For strings, null alone means unset. An empty string is non-null, so it counts as set
        /// and is written.
        /// </summary>
        private string _SERVER_PRIMARY_ADDRESS;
        /// <summary>
        /// Tag 2 uses the length-delimited wire type: the key byte (2 &lt;&lt; 3) | 2 = 18, then a
        /// varint byte length, then the UTF-8 text.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SERVER_PRIMARY_ADDRESS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SERVER_PRIMARY_ADDRESS
        {
          // When the field is null, a fixed default address string is returned. Unlike the int
          // properties, this setter accepts null, so assigning null directly makes the setting
          // unset again.
          get { return _SERVER_PRIMARY_ADDRESS ?? "192.168.100.132"; }
          // The reference is stored as given, with no trimming or format check, so any text,
          // including malformed addresses, is serialized verbatim.
          set { _SERVER_PRIMARY_ADDRESS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_PRIMARY_ADDRESSSpecified
        {
          get { return _SERVER_PRIMARY_ADDRESS != null; }
          // Switching to specified on an unset field copies the default string into the field. The
          // tag is then written with text identical to the fallback, which a reader cannot tell
          // apart by value alone.
          set { if (value == (_SERVER_PRIMARY_ADDRESS == null)) _SERVER_PRIMARY_ADDRESS = value ? this.SERVER_PRIMARY_ADDRESS : (string)null; }
        }
        private bool ShouldSerializeSERVER_PRIMARY_ADDRESS() { return SERVER_PRIMARY_ADDRESSSpecified; }
        private void ResetSERVER_PRIMARY_ADDRESS() { SERVER_PRIMARY_ADDRESSSpecified = false; }
        
        /// <summary>
        /// Unset is null. On read the port comes back as an int and is never range-checked against
        /// valid port numbers here.
        /// </summary>
        private int? _SERVER_PRIMARY_PORT;
        /// <summary>
        /// Tag 3 is ZigZag-encoded. The fallback 2982 would become 5964 on the wire, which needs
        /// two varint bytes because it is at least 128 and below 16384, but it is only written once
        /// explicitly set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"SERVER_PRIMARY_PORT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int SERVER_PRIMARY_PORT
        {
          // An unset port reads as 2982, the same fallback SERVER_SECONDARY_PORT uses, so equal
          // values do not prove either was configured.
          get { return _SERVER_PRIMARY_PORT ?? 2982; }
          set { _SERVER_PRIMARY_PORT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_PRIMARY_PORTSpecified
        {
          get { return _SERVER_PRIMARY_PORT != null; }
          // Same toggle rule as the other Specified setters: true on an unset port pins 2982 into
          // the field, false discards whatever port was stored.
          set { if (value == (_SERVER_PRIMARY_PORT == null)) _SERVER_PRIMARY_PORT = value ? this.SERVER_PRIMARY_PORT : (int?)null; }
        }
        private bool ShouldSerializeSERVER_PRIMARY_PORT() { return SERVER_PRIMARY_PORTSpecified; }
        private void ResetSERVER_PRIMARY_PORT() { SERVER_PRIMARY_PORTSpecified = false; }
        
        /// <summary>
        /// Null means no timeout was configured. The getter then supplies 10, and that value is not
        /// stored.
        /// </summary>
        private int? _SERVER_PRIMARY_SOCKET_TIMEOUT_S;
        /// <summary>
        /// ProtoMemberAttribute is the same attribute as ProtoMember, spelled with its suffix, so
        /// the switch in spelling from here on has no effect on encoding. Tag 4 with value 10
        /// encodes as ZigZag 20 in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"SERVER_PRIMARY_SOCKET_TIMEOUT_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int SERVER_PRIMARY_SOCKET_TIMEOUT_S
        {
          // The returned 10 is used only for reading. The class itself never applies it to any
          // socket.
          get { return _SERVER_PRIMARY_SOCKET_TIMEOUT_S ?? 10; }
          set { _SERVER_PRIMARY_SOCKET_TIMEOUT_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_PRIMARY_SOCKET_TIMEOUT_SSpecified
        {
          get { return _SERVER_PRIMARY_SOCKET_TIMEOUT_S != null; }
          // Turning this flag off after an assignment drops the stored value entirely, so a later
          // read yields 10 again.
          set { if (value == (_SERVER_PRIMARY_SOCKET_TIMEOUT_S == null)) _SERVER_PRIMARY_SOCKET_TIMEOUT_S = value ? this.SERVER_PRIMARY_SOCKET_TIMEOUT_S : (int?)null; }
        }
        private bool ShouldSerializeSERVER_PRIMARY_SOCKET_TIMEOUT_S() { return SERVER_PRIMARY_SOCKET_TIMEOUT_SSpecified; }
        private void ResetSERVER_PRIMARY_SOCKET_TIMEOUT_S() { SERVER_PRIMARY_SOCKET_TIMEOUT_SSpecified = false; }
        
        /// <summary>
        /// The secondary address has its own tag and its own null state, independent of the
        /// primary. Clearing one never affects the other.
        /// </summary>
        private string _SERVER_SECONDARY_ADDRESS;
        /// <summary>
        /// Tag 5 is length-delimited like tag 2, with key byte (5 &lt;&lt; 3) | 2 = 42.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"SERVER_SECONDARY_ADDRESS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SERVER_SECONDARY_ADDRESS
        {
          // The fallback string is identical to the primary address fallback. With both unset, the
          // two properties read equal, and only the Specified flags show that neither was set.
          get { return _SERVER_SECONDARY_ADDRESS ?? "192.168.100.132"; }
          set { _SERVER_SECONDARY_ADDRESS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_SECONDARY_ADDRESSSpecified
        {
          get { return _SERVER_SECONDARY_ADDRESS != null; }
          // Marking the secondary address specified stores that shared fallback string as an
          // explicit value, which is then written under tag 5.
          set { if (value == (_SERVER_SECONDARY_ADDRESS == null)) _SERVER_SECONDARY_ADDRESS = value ? this.SERVER_SECONDARY_ADDRESS : (string)null; }
        }
        private bool ShouldSerializeSERVER_SECONDARY_ADDRESS() { return SERVER_SECONDARY_ADDRESSSpecified; }
        private void ResetSERVER_SECONDARY_ADDRESS() { SERVER_SECONDARY_ADDRESSSpecified = false; }
        
        /// <summary>
        /// Unset is null and the getter supplies 2982. No logic here ties this value to
        /// SERVER_PRIMARY_PORT.
        /// </summary>
        private int? _SERVER_SECONDARY_PORT;
        /// <summary>
        /// Tag 6 is ZigZag-encoded, so an explicit negative port would still encode compactly; for
        /// example, -5 becomes 9.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"SERVER_SECONDARY_PORT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int SERVER_SECONDARY_PORT
        {
          // Same fallback as the primary port, so reading alone cannot show whether a distinct
          // secondary port exists.
          get { return _SERVER_SECONDARY_PORT ?? 2982; }
          set { _SERVER_SECONDARY_PORT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_SECONDARY_PORTSpecified
        {
          get { return _SERVER_SECONDARY_PORT != null; }
          set { if (value == (_SERVER_SECONDARY_PORT == null)) _SERVER_SECONDARY_PORT = value ? this.SERVER_SECONDARY_PORT : (int?)null; }
        }
        private bool ShouldSerializeSERVER_SECONDARY_PORT() { return SERVER_SECONDARY_PORTSpecified; }
        private void ResetSERVER_SECONDARY_PORT() { SERVER_SECONDARY_PORTSpecified = false; }
        
        /// <summary>
        /// Null means unset. A stored 0 is a real value, written on the wire and distinct from
        /// unset even though both are small.
        /// </summary>
        private int? _SERVER_SECONDARY_SOCKET_TIMEOUT_S;
        /// <summary>
        /// Tag 7, ZigZag. An explicit 0 encodes as a single 0 byte after the key, so setting 0
        /// still costs two bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"SERVER_SECONDARY_SOCKET_TIMEOUT_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int SERVER_SECONDARY_SOCKET_TIMEOUT_S
        {
          // Falls back to 10, like the primary timeout. Each keeps its own presence flag, so
          // setting one does not set the other.
          get { return _SERVER_SECONDARY_SOCKET_TIMEOUT_S ?? 10; }
          set { _SERVER_SECONDARY_SOCKET_TIMEOUT_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_SECONDARY_SOCKET_TIMEOUT_SSpecified
        {
          get { return _SERVER_SECONDARY_SOCKET_TIMEOUT_S != null; }
          set { if (value == (_SERVER_SECONDARY_SOCKET_TIMEOUT_S == null)) _SERVER_SECONDARY_SOCKET_TIMEOUT_S = value ? this.SERVER_SECONDARY_SOCKET_TIMEOUT_S : (int?)null; }
        }
        private bool ShouldSerializeSERVER_SECONDARY_SOCKET_TIMEOUT_S() { return SERVER_SECONDARY_SOCKET_TIMEOUT_SSpecified; }
        private void ResetSERVER_SECONDARY_SOCKET_TIMEOUT_S() { SERVER_SECONDARY_SOCKET_TIMEOUT_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The property exposes the text only, and nothing here resolves or
        /// parses it.
        /// </summary>
        private string _NTP_IP_ADDRESS;
        /// <summary>
        /// Tag 8 uses key byte (8 &lt;&lt; 3) | 2 = 66, followed by the length-prefixed UTF-8 text.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"NTP_IP_ADDRESS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string NTP_IP_ADDRESS
        {
          // This is the third property sharing the same fallback address string, alongside both
          // server addresses and, further down, the DNS server address.
          get { return _NTP_IP_ADDRESS ?? "192.168.100.132"; }
          set { _NTP_IP_ADDRESS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NTP_IP_ADDRESSSpecified
        {
          get { return _NTP_IP_ADDRESS != null; }
          // A true assignment on an unset field copies the shared fallback string in, so it is
          // sent explicitly under tag 8.
          set { if (value == (_NTP_IP_ADDRESS == null)) _NTP_IP_ADDRESS = value ? this.NTP_IP_ADDRESS : (string)null; }
        }
        private bool ShouldSerializeNTP_IP_ADDRESS() { return NTP_IP_ADDRESSSpecified; }
        private void ResetNTP_IP_ADDRESS() { NTP_IP_ADDRESSSpecified = false; }
        
        /// <summary>
        /// Null means unset. The stored int has no bounds check, so values outside the port range
        /// are kept and encoded.
        /// </summary>
        private int? _NTP_PORT;
        /// <summary>
        /// Tag 9, ZigZag. The fallback 123 maps to 246, which needs two varint bytes because it
        /// exceeds 127.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"NTP_PORT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int NTP_PORT
        {
          // The fallback 123 is returned only while the field is null.
          get { return _NTP_PORT ?? 123; }
          set { _NTP_PORT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NTP_PORTSpecified
        {
          get { return _NTP_PORT != null; }
          set { if (value == (_NTP_PORT == null)) _NTP_PORT = value ? this.NTP_PORT : (int?)null; }
        }
        private bool ShouldSerializeNTP_PORT() { return NTP_PORTSpecified; }
        private void ResetNTP_PORT() { NTP_PORTSpecified = false; }
        
        /// <summary>
        /// Holds one of two related interval settings. The class keeps no ordering between this
        /// value and NTP_SYNCH_INTERVAL_S, so either may be larger.
        /// </summary>
        private int? _NTP_SYNCH_RETRY_INTERVAL_S;
        /// <summary>
        /// Tag 10, ZigZag. The fallback 7200 becomes 14400, two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"NTP_SYNCH_RETRY_INTERVAL_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int NTP_SYNCH_RETRY_INTERVAL_S
        {
          // Unset reads as 7200. An explicit 7200 reads the same but is written, because presence
          // is tracked separately from the value.
          get { return _NTP_SYNCH_RETRY_INTERVAL_S ?? 7200; }
          set { _NTP_SYNCH_RETRY_INTERVAL_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NTP_SYNCH_RETRY_INTERVAL_SSpecified
        {
          get { return _NTP_SYNCH_RETRY_INTERVAL_S != null; }
          set { if (value == (_NTP_SYNCH_RETRY_INTERVAL_S == null)) _NTP_SYNCH_RETRY_INTERVAL_S = value ? this.NTP_SYNCH_RETRY_INTERVAL_S : (int?)null; }
        }
        private bool ShouldSerializeNTP_SYNCH_RETRY_INTERVAL_S() { return NTP_SYNCH_RETRY_INTERVAL_SSpecified; }
        private void ResetNTP_SYNCH_RETRY_INTERVAL_S() { NTP_SYNCH_RETRY_INTERVAL_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. Both interval properties can be set, cleared and serialized
        /// independently of each other.
        /// </summary>
        private int? _NTP_SYNCH_INTERVAL_S;
        /// <summary>
        /// Tag 11, ZigZag. The fallback 86400 becomes 172800, which exceeds 16383 and so needs
        /// three varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"NTP_SYNCH_INTERVAL_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int NTP_SYNCH_INTERVAL_S
        {
          // Returns 86400 when nothing is stored. This is the largest int fallback in the class,
          // and it still fits in a 32-bit int.
          get { return _NTP_SYNCH_INTERVAL_S ?? 86400; }
          set { _NTP_SYNCH_INTERVAL_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NTP_SYNCH_INTERVAL_SSpecified
        {
          get { return _NTP_SYNCH_INTERVAL_S != null; }
          set { if (value == (_NTP_SYNCH_INTERVAL_S == null)) _NTP_SYNCH_INTERVAL_S = value ? this.NTP_SYNCH_INTERVAL_S : (int?)null; }
        }
        private bool ShouldSerializeNTP_SYNCH_INTERVAL_S() { return NTP_SYNCH_INTERVAL_SSpecified; }
        private void ResetNTP_SYNCH_INTERVAL_S() { NTP_SYNCH_INTERVAL_SSpecified = false; }
        
        /// <summary>
        /// The fallback for this field is 0, so a read of 0 cannot distinguish "unset" from
        /// "explicitly 0".
        /// </summary>
        private int? _MODEM_MINIMUM_SIGNAL;
        /// <summary>
        /// Tag 12, ZigZag, so negative thresholds are compact: -1 becomes 1.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"MODEM_MINIMUM_SIGNAL", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MODEM_MINIMUM_SIGNAL
        {
          // Check MODEM_MINIMUM_SIGNALSpecified before treating 0 as a chosen value. An explicit 0
          // is serialized, while an unset one is not.
          get { return _MODEM_MINIMUM_SIGNAL ?? 0; }
          set { _MODEM_MINIMUM_SIGNAL = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_MINIMUM_SIGNALSpecified
        {
          get { return _MODEM_MINIMUM_SIGNAL != null; }
          set { if (value == (_MODEM_MINIMUM_SIGNAL == null)) _MODEM_MINIMUM_SIGNAL = value ? this.MODEM_MINIMUM_SIGNAL : (int?)null; }
        }
        private bool ShouldSerializeMODEM_MINIMUM_SIGNAL() { return MODEM_MINIMUM_SIGNALSpecified; }
        private void ResetMODEM_MINIMUM_SIGNAL() { MODEM_MINIMUM_SIGNALSpecified = false; }
        
        /// <summary>
        /// Null means unset. The property has no link to the extended variant below, so setting one
        /// leaves the other unchanged.
        /// </summary>
        private int? _MODEM_NETWORK_REGISTRATION_TIMEOUT_S;
        /// <summary>
        /// Tag 13, ZigZag. The fallback 60 becomes 120, which still fits one varint byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"MODEM_NETWORK_REGISTRATION_TIMEOUT_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MODEM_NETWORK_REGISTRATION_TIMEOUT_S
        {
          // Unset reads as 60. Clearing with ResetMODEM_NETWORK_REGISTRATION_TIMEOUT_S restores
          // this reading and stops the tag being written.
          get { return _MODEM_NETWORK_REGISTRATION_TIMEOUT_S ?? 60; }
          set { _MODEM_NETWORK_REGISTRATION_TIMEOUT_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_NETWORK_REGISTRATION_TIMEOUT_SSpecified
        {
          get { return _MODEM_NETWORK_REGISTRATION_TIMEOUT_S != null; }
          set { if (value == (_MODEM_NETWORK_REGISTRATION_TIMEOUT_S == null)) _MODEM_NETWORK_REGISTRATION_TIMEOUT_S = value ? this.MODEM_NETWORK_REGISTRATION_TIMEOUT_S : (int?)null; }
        }
        private bool ShouldSerializeMODEM_NETWORK_REGISTRATION_TIMEOUT_S() { return MODEM_NETWORK_REGISTRATION_TIMEOUT_SSpecified; }
        private void ResetMODEM_NETWORK_REGISTRATION_TIMEOUT_S() { MODEM_NETWORK_REGISTRATION_TIMEOUT_SSpecified = false; }
        
        /// <summary>
        /// An independent nullable value. Nothing here requires it to be larger than
        /// MODEM_NETWORK_REGISTRATION_TIMEOUT_S.
        /// </summary>
        private int? _MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S;
        /// <summary>
        /// Tag 14, ZigZag. The fallback 180 becomes 360, which needs two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S
        {
          // Returns 180 when unset, three times the non-extended fallback. Explicitly stored pairs
          // are kept exactly as set.
          get { return _MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S ?? 180; }
          set { _MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_SSpecified
        {
          get { return _MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S != null; }
          set { if (value == (_MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S == null)) _MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S = value ? this.MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S : (int?)null; }
        }
        private bool ShouldSerializeMODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S() { return MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_SSpecified; }
        private void ResetMODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_S() { MODEM_NETWORK_REGISTRATION_TIMEOUT_EXTENDED_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. Any non-null string, including an empty one, is written under tag 15.
        /// </summary>
        private string _MODEM_SIM_APN;
        /// <summary>
        /// Tag 15 is the last tag with a one-byte key here: (15 &lt;&lt; 3) | 2 = 122. From tag 16
        /// on, keys take two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"MODEM_SIM_APN", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MODEM_SIM_APN
        {
          // The getter returns a fixed default string when the field is null. Any text stored
          // through the setter is returned unchanged.
          get { return _MODEM_SIM_APN ?? "zenmera.cxn"; }
          set { _MODEM_SIM_APN = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_SIM_APNSpecified
        {
          get { return _MODEM_SIM_APN != null; }
          // Marking this specified on an unset field copies the default string in, so it is
          // transmitted even though it matches the fallback.
          set { if (value == (_MODEM_SIM_APN == null)) _MODEM_SIM_APN = value ? this.MODEM_SIM_APN : (string)null; }
        }
        private bool ShouldSerializeMODEM_SIM_APN() { return MODEM_SIM_APNSpecified; }
        private void ResetMODEM_SIM_APN() { MODEM_SIM_APNSpecified = false; }
        
        /// <summary>
        /// Null means unset. Clearing the field restores the fixed default string on read.
        /// </summary>
        private string _MODEM_SIM_USERNAME;
        /// <summary>
        /// Tag 16 needs a two-byte key, since (16 &lt;&lt; 3) | 2 = 130 is at least 128, so each
        /// string here costs one byte more overhead than tags up to 15.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"MODEM_SIM_USERNAME", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MODEM_SIM_USERNAME
        {
          // A fixed default string is returned while unset. Assigning null through the setter
          // returns the field to that state.
          get { return _MODEM_SIM_USERNAME ?? "apnuser"; }
          set { _MODEM_SIM_USERNAME = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_SIM_USERNAMESpecified
        {
          get { return _MODEM_SIM_USERNAME != null; }
          set { if (value == (_MODEM_SIM_USERNAME == null)) _MODEM_SIM_USERNAME = value ? this.MODEM_SIM_USERNAME : (string)null; }
        }
        private bool ShouldSerializeMODEM_SIM_USERNAME() { return MODEM_SIM_USERNAMESpecified; }
        private void ResetMODEM_SIM_USERNAME() { MODEM_SIM_USERNAMESpecified = false; }
        
        /// <summary>
        /// The value is held as a plain string in memory and encoded as ordinary length-prefixed
        /// text under tag 17, with no transformation.
        /// </summary>
        private string _MODEM_SIM_PASSWORD;
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"MODEM_SIM_PASSWORD", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MODEM_SIM_PASSWORD
        {
          // When unset, a fixed default string is returned. Whatever the caller assigns is
          // returned and serialized exactly as stored.
          get { return _MODEM_SIM_PASSWORD ?? "APN_PASSWORD"; }
          set { _MODEM_SIM_PASSWORD = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_SIM_PASSWORDSpecified
        {
          get { return _MODEM_SIM_PASSWORD != null; }
          // Setting false discards the stored text, and setting true on an unset field stores the
          // default string explicitly.
          set { if (value == (_MODEM_SIM_PASSWORD == null)) _MODEM_SIM_PASSWORD = value ? this.MODEM_SIM_PASSWORD : (string)null; }
        }
        private bool ShouldSerializeMODEM_SIM_PASSWORD() { return MODEM_SIM_PASSWORDSpecified; }
        private void ResetMODEM_SIM_PASSWORD() { MODEM_SIM_PASSWORDSpecified = false; }
        
        /// <summary>
        /// Null means unset. The stored int is not checked against any list of allowed values here.
        /// </summary>
        private int? _MODEM_SIM_AUTHENTICATION_TYPE;
        /// <summary>
        /// Tag 18, ZigZag. The fallback 2 would encode as 4.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name=@"MODEM_SIM_AUTHENTICATION_TYPE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MODEM_SIM_AUTHENTICATION_TYPE
        {
          // Returns 2 when nothing is stored. An unknown number assigned by a caller is kept and
          // encoded as is.
          get { return _MODEM_SIM_AUTHENTICATION_TYPE ?? 2; }
          set { _MODEM_SIM_AUTHENTICATION_TYPE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_SIM_AUTHENTICATION_TYPESpecified
        {
          get { return _MODEM_SIM_AUTHENTICATION_TYPE != null; }
          set { if (value == (_MODEM_SIM_AUTHENTICATION_TYPE == null)) _MODEM_SIM_AUTHENTICATION_TYPE = value ? this.MODEM_SIM_AUTHENTICATION_TYPE : (int?)null; }
        }
        private bool ShouldSerializeMODEM_SIM_AUTHENTICATION_TYPE() { return MODEM_SIM_AUTHENTICATION_TYPESpecified; }
        private void ResetMODEM_SIM_AUTHENTICATION_TYPE() { MODEM_SIM_AUTHENTICATION_TYPESpecified = false; }
        
        /// <summary>
        /// Null means unset. This is independent of the other address fields even though they share
        /// one fallback.
        /// </summary>
        private string _MODEM_DNS_SERVER_IP_ADDRESS;
        /// <summary>
        /// Tag 19, length-delimited with a two-byte key.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name=@"MODEM_DNS_SERVER_IP_ADDRESS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MODEM_DNS_SERVER_IP_ADDRESS
        {
          // The fallback string is the same as the server and time-server address fallbacks.
          get { return _MODEM_DNS_SERVER_IP_ADDRESS ?? "192.168.100.132"; }
          set { _MODEM_DNS_SERVER_IP_ADDRESS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_DNS_SERVER_IP_ADDRESSSpecified
        {
          get { return _MODEM_DNS_SERVER_IP_ADDRESS != null; }
          set { if (value == (_MODEM_DNS_SERVER_IP_ADDRESS == null)) _MODEM_DNS_SERVER_IP_ADDRESS = value ? this.MODEM_DNS_SERVER_IP_ADDRESS : (string)null; }
        }
        private bool ShouldSerializeMODEM_DNS_SERVER_IP_ADDRESS() { return MODEM_DNS_SERVER_IP_ADDRESSSpecified; }
        private void ResetMODEM_DNS_SERVER_IP_ADDRESS() { MODEM_DNS_SERVER_IP_ADDRESSSpecified = false; }
        
        /// <summary>
        /// The fallback is 0, so reading alone cannot show whether 0 was chosen. Use the Specified
        /// flag.
        /// </summary>
        private int? _MODEM_ACTIVITY_TIMEOUT_S;
        /// <summary>
        /// Tag 20, ZigZag. An explicit 0 is written as a zero varint, while an unset value writes
        /// nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"MODEM_ACTIVITY_TIMEOUT_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MODEM_ACTIVITY_TIMEOUT_S
        {
          // Returns 0 while unset. No logic here treats 0 specially beyond that.
          get { return _MODEM_ACTIVITY_TIMEOUT_S ?? 0; }
          set { _MODEM_ACTIVITY_TIMEOUT_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_ACTIVITY_TIMEOUT_SSpecified
        {
          get { return _MODEM_ACTIVITY_TIMEOUT_S != null; }
          set { if (value == (_MODEM_ACTIVITY_TIMEOUT_S == null)) _MODEM_ACTIVITY_TIMEOUT_S = value ? this.MODEM_ACTIVITY_TIMEOUT_S : (int?)null; }
        }
        private bool ShouldSerializeMODEM_ACTIVITY_TIMEOUT_S() { return MODEM_ACTIVITY_TIMEOUT_SSpecified; }
        private void ResetMODEM_ACTIVITY_TIMEOUT_S() { MODEM_ACTIVITY_TIMEOUT_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The value is a plain int with no clamping, so 150 or -10 are stored
        /// and serialized unchanged.
        /// </summary>
        private int? _MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE;
        /// <summary>
        /// Tag 21, ZigZag. For example, 20 encodes as 40 in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE
        {
          // Unset reads as 0, the same reading as an explicit 0.
          get { return _MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE ?? 0; }
          set { _MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGESpecified
        {
          get { return _MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE != null; }
          set { if (value == (_MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE == null)) _MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE = value ? this.MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE : (int?)null; }
        }
        private bool ShouldSerializeMODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE() { return MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGESpecified; }
        private void ResetMODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE() { MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGESpecified = false; }
        
        /// <summary>
        /// Declared ahead of the tag-22 field but numbered 23. Declaration order plays no part in
        /// which property a tag fills on decode, and swapping these two numbers would swap the
        /// values read from existing data.
        /// </summary>
        private int? _POSITION_MODE;
        /// <summary>
        /// Tag 23, ZigZag. The fallback 1 would encode as 2.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name=@"POSITION_MODE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MODE
        {
          // Returns 1 when nothing is stored. Other ints assigned by callers are kept without
          // validation.
          get { return _POSITION_MODE ?? 1; }
          set { _POSITION_MODE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MODESpecified
        {
          get { return _POSITION_MODE != null; }
          set { if (value == (_POSITION_MODE == null)) _POSITION_MODE = value ? this.POSITION_MODE : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MODE() { return POSITION_MODESpecified; }
        private void ResetPOSITION_MODE() { POSITION_MODESpecified = false; }
        
        /// <summary>
        /// Null means unset. Its tag number is lower than the preceding field's, but each tag maps
        /// to exactly one property.
        /// </summary>
        private int? _POSITION_2D_FIX_TIMEOUT;
        /// <summary>
        /// Tag 22, ZigZag. The fallback 180 would encode as 360 in two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name=@"POSITION_2D_FIX_TIMEOUT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_2D_FIX_TIMEOUT
        {
          // Unset reads as 180, while POSITION_3D_FIX_TIMEOUT falls back to 60. No relation
          // between the two is enforced.
          get { return _POSITION_2D_FIX_TIMEOUT ?? 180; }
          set { _POSITION_2D_FIX_TIMEOUT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_2D_FIX_TIMEOUTSpecified
        {
          get { return _POSITION_2D_FIX_TIMEOUT != null; }
          set { if (value == (_POSITION_2D_FIX_TIMEOUT == null)) _POSITION_2D_FIX_TIMEOUT = value ? this.POSITION_2D_FIX_TIMEOUT : (int?)null; }
        }
        private bool ShouldSerializePOSITION_2D_FIX_TIMEOUT() { return POSITION_2D_FIX_TIMEOUTSpecified; }
        private void ResetPOSITION_2D_FIX_TIMEOUT() { POSITION_2D_FIX_TIMEOUTSpecified = false; }
        
        /// <summary>
        /// Null means unset. Stored as an int, so any fractional scale must be agreed outside this
        /// class.
        /// </summary>
        private int? _POSITION_MAX_3D_FIX_HDOP;
        /// <summary>
        /// Tag 24, ZigZag. The fallback 500 becomes 1000, two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name=@"POSITION_MAX_3D_FIX_HDOP", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MAX_3D_FIX_HDOP
        {
          // Returns 500 when nothing is stored.
          get { return _POSITION_MAX_3D_FIX_HDOP ?? 500; }
          set { _POSITION_MAX_3D_FIX_HDOP = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MAX_3D_FIX_HDOPSpecified
        {
          get { return _POSITION_MAX_3D_FIX_HDOP != null; }
          set { if (value == (_POSITION_MAX_3D_FIX_HDOP == null)) _POSITION_MAX_3D_FIX_HDOP = value ? this.POSITION_MAX_3D_FIX_HDOP : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MAX_3D_FIX_HDOP() { return POSITION_MAX_3D_FIX_HDOPSpecified; }
        private void ResetPOSITION_MAX_3D_FIX_HDOP() { POSITION_MAX_3D_FIX_HDOPSpecified = false; }
        
        /// <summary>
        /// Null means unset. Negative values are accepted and would encode compactly through
        /// ZigZag.
        /// </summary>
        private int? _POSITION_MINIMUM_SATELLITE_SNR;
        /// <summary>
        /// Tag 25, ZigZag. The fallback 99 becomes 198, which needs two bytes because it exceeds
        /// 127.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name=@"POSITION_MINIMUM_SATELLITE_SNR", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MINIMUM_SATELLITE_SNR
        {
          // Unset reads as 99. Explicitly storing 99 produces the same reading but makes the tag
          // appear on the wire.
          get { return _POSITION_MINIMUM_SATELLITE_SNR ?? 99; }
          set { _POSITION_MINIMUM_SATELLITE_SNR = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MINIMUM_SATELLITE_SNRSpecified
        {
          get { return _POSITION_MINIMUM_SATELLITE_SNR != null; }
          set { if (value == (_POSITION_MINIMUM_SATELLITE_SNR == null)) _POSITION_MINIMUM_SATELLITE_SNR = value ? this.POSITION_MINIMUM_SATELLITE_SNR : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MINIMUM_SATELLITE_SNR() { return POSITION_MINIMUM_SATELLITE_SNRSpecified; }
        private void ResetPOSITION_MINIMUM_SATELLITE_SNR() { POSITION_MINIMUM_SATELLITE_SNRSpecified = false; }
        
        /// <summary>
        /// An independent nullable setting. Clearing POSITION_MINIMUM_SATELLITE_SNR does not clear
        /// this one.
        /// </summary>
        private int? _POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S;
        [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name=@"POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S
        {
          // Returns 60 when unset. In ZigZag form that is 120, a single byte.
          get { return _POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S ?? 60; }
          set { _POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_SSpecified
        {
          get { return _POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S != null; }
          set { if (value == (_POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S == null)) _POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S = value ? this.POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S() { return POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_SSpecified; }
        private void ResetPOSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_S() { POSITION_MINIMUM_SATELLITE_SNR_TIMEOUT_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The int is not checked against a fixed set of method values.
        /// </summary>
        private int? _CELL_SCAN_METHOD;
        [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name=@"CELL_SCAN_METHOD", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int CELL_SCAN_METHOD
        {
          // Returns 1 while unset. Any other int is stored and sent as given.
          get { return _CELL_SCAN_METHOD ?? 1; }
          set { _CELL_SCAN_METHOD = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool CELL_SCAN_METHODSpecified
        {
          get { return _CELL_SCAN_METHOD != null; }
          set { if (value == (_CELL_SCAN_METHOD == null)) _CELL_SCAN_METHOD = value ? this.CELL_SCAN_METHOD : (int?)null; }
        }
        private bool ShouldSerializeCELL_SCAN_METHOD() { return CELL_SCAN_METHODSpecified; }
        private void ResetCELL_SCAN_METHOD() { CELL_SCAN_METHODSpecified = false; }
        
        /// <summary>
        /// Null means unset. A stored 0 or negative count is kept as is, with no lower bound
        /// applied here.
        /// </summary>
        private int? _MESSAGE_MAXIMUM_RETRIES;
        /// <summary>
        /// Tag 28, ZigZag. The fallback 3 would encode as 6.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = false, Name=@"MESSAGE_MAXIMUM_RETRIES", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MESSAGE_MAXIMUM_RETRIES
        {
          // Returns 3 when nothing is stored.
          get { return _MESSAGE_MAXIMUM_RETRIES ?? 3; }
          set { _MESSAGE_MAXIMUM_RETRIES = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MESSAGE_MAXIMUM_RETRIESSpecified
        {
          get { return _MESSAGE_MAXIMUM_RETRIES != null; }
          set { if (value == (_MESSAGE_MAXIMUM_RETRIES == null)) _MESSAGE_MAXIMUM_RETRIES = value ? this.MESSAGE_MAXIMUM_RETRIES : (int?)null; }
        }
        private bool ShouldSerializeMESSAGE_MAXIMUM_RETRIES() { return MESSAGE_MAXIMUM_RETRIESSpecified; }
        private void ResetMESSAGE_MAXIMUM_RETRIES() { MESSAGE_MAXIMUM_RETRIESSpecified = false; }
        
        /// <summary>
        /// Null means unset. The value is independent of MESSAGE_RETRY_INITIAL_DELAY, and no
        /// ordering between them is enforced.
        /// </summary>
        private int? _MESSAGE_MAXIMUM_DELAY_S;
        [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = false, Name=@"MESSAGE_MAXIMUM_DELAY_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MESSAGE_MAXIMUM_DELAY_S
        {
          // Returns 300 while unset. In ZigZag form that is 600, two bytes.
          get { return _MESSAGE_MAXIMUM_DELAY_S ?? 300; }
          set { _MESSAGE_MAXIMUM_DELAY_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MESSAGE_MAXIMUM_DELAY_SSpecified
        {
          get { return _MESSAGE_MAXIMUM_DELAY_S != null; }
          set { if (value == (_MESSAGE_MAXIMUM_DELAY_S == null)) _MESSAGE_MAXIMUM_DELAY_S = value ? this.MESSAGE_MAXIMUM_DELAY_S : (int?)null; }
        }
        private bool ShouldSerializeMESSAGE_MAXIMUM_DELAY_S() { return MESSAGE_MAXIMUM_DELAY_SSpecified; }
        private void ResetMESSAGE_MAXIMUM_DELAY_S() { MESSAGE_MAXIMUM_DELAY_SSpecified = false; }
        
        /// <summary>
        /// Heads a run of four interval settings with the same fallback. Each keeps its own null
        /// state, so setting one does not affect the others.
        /// </summary>
        private int? _INTERVAL_SENSOR_DATA_S;
        /// <summary>
        /// Tag 30, ZigZag. The fallback 600 becomes 1200, which needs two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name=@"INTERVAL_SENSOR_DATA_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int INTERVAL_SENSOR_DATA_S
        {
          // Returns 600 when unset. This matches the other INTERVAL_ fallbacks, so equal readings
          // do not imply any of them was set.
          get { return _INTERVAL_SENSOR_DATA_S ?? 600; }
          set { _INTERVAL_SENSOR_DATA_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool INTERVAL_SENSOR_DATA_SSpecified
        {
          get { return _INTERVAL_SENSOR_DATA_S != null; }
          set { if (value == (_INTERVAL_SENSOR_DATA_S == null)) _INTERVAL_SENSOR_DATA_S = value ? this.INTERVAL_SENSOR_DATA_S : (int?)null; }
        }
        private bool ShouldSerializeINTERVAL_SENSOR_DATA_S() { return INTERVAL_SENSOR_DATA_SSpecified; }
        private void ResetINTERVAL_SENSOR_DATA_S() { INTERVAL_SENSOR_DATA_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The value can be set or cleared without touching the neighbouring
        /// interval properties.
        /// </summary>
        private int? _INTERVAL_CELL_INFO_S;
        [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name=@"INTERVAL_CELL_INFO_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int INTERVAL_CELL_INFO_S
        {
          // Returns 600 while unset.
          get { return _INTERVAL_CELL_INFO_S ?? 600; }
          set { _INTERVAL_CELL_INFO_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool INTERVAL_CELL_INFO_SSpecified
        {
          get { return _INTERVAL_CELL_INFO_S != null; }
          set { if (value == (_INTERVAL_CELL_INFO_S == null)) _INTERVAL_CELL_INFO_S = value ? this.INTERVAL_CELL_INFO_S : (int?)null; }
        }
        private bool ShouldSerializeINTERVAL_CELL_INFO_S() { return INTERVAL_CELL_INFO_SSpecified; }
        private void ResetINTERVAL_CELL_INFO_S() { INTERVAL_CELL_INFO_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. Only an explicit assignment or Specified = true causes tag 32 to be
        /// written.
        /// </summary>
        private int? _INTERVAL_POSITION_S;
        [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = false, Name=@"INTERVAL_POSITION_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int INTERVAL_POSITION_S
        {
          // Returns 600 when nothing is stored.
          get { return _INTERVAL_POSITION_S ?? 600; }
          set { _INTERVAL_POSITION_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool INTERVAL_POSITION_SSpecified
        {
          get { return _INTERVAL_POSITION_S != null; }
          set { if (value == (_INTERVAL_POSITION_S == null)) _INTERVAL_POSITION_S = value ? this.INTERVAL_POSITION_S : (int?)null; }
        }
        private bool ShouldSerializeINTERVAL_POSITION_S() { return INTERVAL_POSITION_SSpecified; }
        private void ResetINTERVAL_POSITION_S() { INTERVAL_POSITION_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The last of the four intervals sharing the 600 fallback.
        /// </summary>
        private int? _INTERVAL_MESSAGE_SEND_S;
        [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = false, Name=@"INTERVAL_MESSAGE_SEND_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int INTERVAL_MESSAGE_SEND_S
        {
          // Returns 600 while unset. In ZigZag form that is 1200 on the wire.
          get { return _INTERVAL_MESSAGE_SEND_S ?? 600; }
          set { _INTERVAL_MESSAGE_SEND_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool INTERVAL_MESSAGE_SEND_SSpecified
        {
          get { return _INTERVAL_MESSAGE_SEND_S != null; }
          set { if (value == (_INTERVAL_MESSAGE_SEND_S == null)) _INTERVAL_MESSAGE_SEND_S = value ? this.INTERVAL_MESSAGE_SEND_S : (int?)null; }
        }
        private bool ShouldSerializeINTERVAL_MESSAGE_SEND_S() { return INTERVAL_MESSAGE_SEND_SSpecified; }
        private void ResetINTERVAL_MESSAGE_SEND_S() { INTERVAL_MESSAGE_SEND_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The percentage is a raw int with no clamp to 0–100 here.
        /// </summary>
        private int? _TRIP_START_MIN_BATTERY_PERCENTAGE;
        /// <summary>
        /// Tag 34, ZigZag. The fallback 90 would encode as 180, two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = false, Name=@"TRIP_START_MIN_BATTERY_PERCENTAGE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_START_MIN_BATTERY_PERCENTAGE
        {
          // Returns 90 when unset, unlike the other battery-percentage settings, which fall back
          // to 0.
          get { return _TRIP_START_MIN_BATTERY_PERCENTAGE ?? 90; }
          set { _TRIP_START_MIN_BATTERY_PERCENTAGE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_START_MIN_BATTERY_PERCENTAGESpecified
        {
          get { return _TRIP_START_MIN_BATTERY_PERCENTAGE != null; }
          set { if (value == (_TRIP_START_MIN_BATTERY_PERCENTAGE == null)) _TRIP_START_MIN_BATTERY_PERCENTAGE = value ? this.TRIP_START_MIN_BATTERY_PERCENTAGE : (int?)null; }
        }
        private bool ShouldSerializeTRIP_START_MIN_BATTERY_PERCENTAGE() { return TRIP_START_MIN_BATTERY_PERCENTAGESpecified; }
        private void ResetTRIP_START_MIN_BATTERY_PERCENTAGE() { TRIP_START_MIN_BATTERY_PERCENTAGESpecified = false; }
        
        /// <summary>
        /// For nullable bools, null means unset and both true and false are real, serializable
        /// values.
        /// </summary>
        private bool? _TRIP_IMMEDIATE_ALARMS_ENABLE;
        /// <summary>
        /// Bools use the plain varint format, 0 or 1. With the key (35 &lt;&lt; 3) | 0 = 280, which
        /// takes two bytes, an explicit value costs three bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = false, Name=@"TRIP_IMMEDIATE_ALARMS_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_IMMEDIATE_ALARMS_ENABLE
        {
          // Returns true when unset. Storing false is the only way to make this read false, and
          // that false is then written.
          get { return _TRIP_IMMEDIATE_ALARMS_ENABLE ?? true; }
          set { _TRIP_IMMEDIATE_ALARMS_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_IMMEDIATE_ALARMS_ENABLESpecified
        {
          get { return _TRIP_IMMEDIATE_ALARMS_ENABLE != null; }
          // Setting true on an unset field stores the fallback true, so true is then written
          // explicitly. Setting false clears the field rather than storing false.
          set { if (value == (_TRIP_IMMEDIATE_ALARMS_ENABLE == null)) _TRIP_IMMEDIATE_ALARMS_ENABLE = value ? this.TRIP_IMMEDIATE_ALARMS_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_IMMEDIATE_ALARMS_ENABLE() { return TRIP_IMMEDIATE_ALARMS_ENABLESpecified; }
        private void ResetTRIP_IMMEDIATE_ALARMS_ENABLE() { TRIP_IMMEDIATE_ALARMS_ENABLESpecified = false; }
        
        /// <summary>
        /// Null means unset. The count has no upper bound here.
        /// </summary>
        private int? _MOTION_MOVING_MIN_EVENTS;
        [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = false, Name=@"MOTION_MOVING_MIN_EVENTS", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MOTION_MOVING_MIN_EVENTS
        {
          // Returns 100 while unset. ZigZag gives 200, which needs two bytes.
          get { return _MOTION_MOVING_MIN_EVENTS ?? 100; }
          set { _MOTION_MOVING_MIN_EVENTS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MOTION_MOVING_MIN_EVENTSSpecified
        {
          get { return _MOTION_MOVING_MIN_EVENTS != null; }
          set { if (value == (_MOTION_MOVING_MIN_EVENTS == null)) _MOTION_MOVING_MIN_EVENTS = value ? this.MOTION_MOVING_MIN_EVENTS : (int?)null; }
        }
        private bool ShouldSerializeMOTION_MOVING_MIN_EVENTS() { return MOTION_MOVING_MIN_EVENTSSpecified; }
        private void ResetMOTION_MOVING_MIN_EVENTS() { MOTION_MOVING_MIN_EVENTSSpecified = false; }
        
        /// <summary>
        /// Null means unset. Independent of MOTION_MOVING_MIN_EVENTS; no relation is enforced
        /// between them.
        /// </summary>
        private int? _MOTION_MOVING_MIN_PERIOD_S;
        [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = false, Name=@"MOTION_MOVING_MIN_PERIOD_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MOTION_MOVING_MIN_PERIOD_S
        {
          // Returns 60 when unset.
          get { return _MOTION_MOVING_MIN_PERIOD_S ?? 60; }
          set { _MOTION_MOVING_MIN_PERIOD_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MOTION_MOVING_MIN_PERIOD_SSpecified
        {
          get { return _MOTION_MOVING_MIN_PERIOD_S != null; }
          set { if (value == (_MOTION_MOVING_MIN_PERIOD_S == null)) _MOTION_MOVING_MIN_PERIOD_S = value ? this.MOTION_MOVING_MIN_PERIOD_S : (int?)null; }
        }
        private bool ShouldSerializeMOTION_MOVING_MIN_PERIOD_S() { return MOTION_MOVING_MIN_PERIOD_SSpecified; }
        private void ResetMOTION_MOVING_MIN_PERIOD_S() { MOTION_MOVING_MIN_PERIOD_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. Nothing requires it to be below MOTION_MOVING_MIN_EVENTS.
        /// </summary>
        private int? _MOTION_STATIONARY_MAX_EVENTS;
        [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = false, Name=@"MOTION_STATIONARY_MAX_EVENTS", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MOTION_STATIONARY_MAX_EVENTS
        {
          // Returns 30 while unset. ZigZag gives 60, one byte.
          get { return _MOTION_STATIONARY_MAX_EVENTS ?? 30; }
          set { _MOTION_STATIONARY_MAX_EVENTS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MOTION_STATIONARY_MAX_EVENTSSpecified
        {
          get { return _MOTION_STATIONARY_MAX_EVENTS != null; }
          set { if (value == (_MOTION_STATIONARY_MAX_EVENTS == null)) _MOTION_STATIONARY_MAX_EVENTS = value ? this.MOTION_STATIONARY_MAX_EVENTS : (int?)null; }
        }
        private bool ShouldSerializeMOTION_STATIONARY_MAX_EVENTS() { return MOTION_STATIONARY_MAX_EVENTSSpecified; }
        private void ResetMOTION_STATIONARY_MAX_EVENTS() { MOTION_STATIONARY_MAX_EVENTSSpecified = false; }
        
        /// <summary>
        /// Null means unset. Set and cleared independently of the other MOTION_ periods.
        /// </summary>
        private int? _MOTION_STATIONARY_MIN_PERIOD_S;
        [global::ProtoBuf.ProtoMemberAttribute(39, IsRequired = false, Name=@"MOTION_STATIONARY_MIN_PERIOD_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MOTION_STATIONARY_MIN_PERIOD_S
        {
          // Returns 240 when nothing is stored. ZigZag gives 480, two bytes.
          get { return _MOTION_STATIONARY_MIN_PERIOD_S ?? 240; }
          set { _MOTION_STATIONARY_MIN_PERIOD_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MOTION_STATIONARY_MIN_PERIOD_SSpecified
        {
          get { return _MOTION_STATIONARY_MIN_PERIOD_S != null; }
          set { if (value == (_MOTION_STATIONARY_MIN_PERIOD_S == null)) _MOTION_STATIONARY_MIN_PERIOD_S = value ? this.MOTION_STATIONARY_MIN_PERIOD_S : (int?)null; }
        }
        private bool ShouldSerializeMOTION_STATIONARY_MIN_PERIOD_S() { return MOTION_STATIONARY_MIN_PERIOD_SSpecified; }
        private void ResetMOTION_STATIONARY_MIN_PERIOD_S() { MOTION_STATIONARY_MIN_PERIOD_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. A plain int with no bounds check here.
        /// </summary>
        private int? _MOTION_STATIONARY_DELAY_PERIOD_S;
        [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name=@"MOTION_STATIONARY_DELAY_PERIOD_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MOTION_STATIONARY_DELAY_PERIOD_S
        {
          // Returns 60 while unset.
          get { return _MOTION_STATIONARY_DELAY_PERIOD_S ?? 60; }
          set { _MOTION_STATIONARY_DELAY_PERIOD_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MOTION_STATIONARY_DELAY_PERIOD_SSpecified
        {
          get { return _MOTION_STATIONARY_DELAY_PERIOD_S != null; }
          set { if (value == (_MOTION_STATIONARY_DELAY_PERIOD_S == null)) _MOTION_STATIONARY_DELAY_PERIOD_S = value ? this.MOTION_STATIONARY_DELAY_PERIOD_S : (int?)null; }
        }
        private bool ShouldSerializeMOTION_STATIONARY_DELAY_PERIOD_S() { return MOTION_STATIONARY_DELAY_PERIOD_SSpecified; }
        private void ResetMOTION_STATIONARY_DELAY_PERIOD_S() { MOTION_STATIONARY_DELAY_PERIOD_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The fallback true means an unset field and an explicit true read
        /// alike.
        /// </summary>
        private bool? _MOTION_DETECTION_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = false, Name=@"MOTION_DETECTION_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool MOTION_DETECTION_ENABLE
        {
          // Returns true when unset. Only an assigned false reads as false.
          get { return _MOTION_DETECTION_ENABLE ?? true; }
          set { _MOTION_DETECTION_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MOTION_DETECTION_ENABLESpecified
        {
          get { return _MOTION_DETECTION_ENABLE != null; }
          set { if (value == (_MOTION_DETECTION_ENABLE == null)) _MOTION_DETECTION_ENABLE = value ? this.MOTION_DETECTION_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeMOTION_DETECTION_ENABLE() { return MOTION_DETECTION_ENABLESpecified; }
        private void ResetMOTION_DETECTION_ENABLE() { MOTION_DETECTION_ENABLESpecified = false; }
        
        /// <summary>
        /// The fallback is 0, so an unset field and an explicit 0 read the same. Check the
        /// Specified flag to separate them.
        /// </summary>
        private int? _INTERVAL_COVERAGE_CHECK_S;
        [global::ProtoBuf.ProtoMemberAttribute(42, IsRequired = false, Name=@"INTERVAL_COVERAGE_CHECK_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int INTERVAL_COVERAGE_CHECK_S
        {
          // Returns 0 while unset. An explicit 0 is still written, as a zero varint.
          get { return _INTERVAL_COVERAGE_CHECK_S ?? 0; }
          set { _INTERVAL_COVERAGE_CHECK_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool INTERVAL_COVERAGE_CHECK_SSpecified
        {
          get { return _INTERVAL_COVERAGE_CHECK_S != null; }
          set { if (value == (_INTERVAL_COVERAGE_CHECK_S == null)) _INTERVAL_COVERAGE_CHECK_S = value ? this.INTERVAL_COVERAGE_CHECK_S : (int?)null; }
        }
        private bool ShouldSerializeINTERVAL_COVERAGE_CHECK_S() { return INTERVAL_COVERAGE_CHECK_SSpecified; }
        private void ResetINTERVAL_COVERAGE_CHECK_S() { INTERVAL_COVERAGE_CHECK_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. The stored int is not validated against known algorithm numbers.
        /// </summary>
        private int? _MESSAGE_SOCKET_RETRY_ALGORITHM;
        [global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = false, Name=@"MESSAGE_SOCKET_RETRY_ALGORITHM", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MESSAGE_SOCKET_RETRY_ALGORITHM
        {
          // Returns 3 when unset, while MESSAGE_SMS_RETRY_ALGORITHM falls back to 1. The two are
          // configured separately.
          get { return _MESSAGE_SOCKET_RETRY_ALGORITHM ?? 3; }
          set { _MESSAGE_SOCKET_RETRY_ALGORITHM = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MESSAGE_SOCKET_RETRY_ALGORITHMSpecified
        {
          get { return _MESSAGE_SOCKET_RETRY_ALGORITHM != null; }
          set { if (value == (_MESSAGE_SOCKET_RETRY_ALGORITHM == null)) _MESSAGE_SOCKET_RETRY_ALGORITHM = value ? this.MESSAGE_SOCKET_RETRY_ALGORITHM : (int?)null; }
        }
        private bool ShouldSerializeMESSAGE_SOCKET_RETRY_ALGORITHM() { return MESSAGE_SOCKET_RETRY_ALGORITHMSpecified; }
        private void ResetMESSAGE_SOCKET_RETRY_ALGORITHM() { MESSAGE_SOCKET_RETRY_ALGORITHMSpecified = false; }
        
        /// <summary>
        /// Null means unset. Independent of the socket variant's presence and value.
        /// </summary>
        private int? _MESSAGE_SMS_RETRY_ALGORITHM;
        [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name=@"MESSAGE_SMS_RETRY_ALGORITHM", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MESSAGE_SMS_RETRY_ALGORITHM
        {
          // Returns 1 while unset. ZigZag gives 2.
          get { return _MESSAGE_SMS_RETRY_ALGORITHM ?? 1; }
          set { _MESSAGE_SMS_RETRY_ALGORITHM = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MESSAGE_SMS_RETRY_ALGORITHMSpecified
        {
          get { return _MESSAGE_SMS_RETRY_ALGORITHM != null; }
          set { if (value == (_MESSAGE_SMS_RETRY_ALGORITHM == null)) _MESSAGE_SMS_RETRY_ALGORITHM = value ? this.MESSAGE_SMS_RETRY_ALGORITHM : (int?)null; }
        }
        private bool ShouldSerializeMESSAGE_SMS_RETRY_ALGORITHM() { return MESSAGE_SMS_RETRY_ALGORITHMSpecified; }
        private void ResetMESSAGE_SMS_RETRY_ALGORITHM() { MESSAGE_SMS_RETRY_ALGORITHMSpecified = false; }
        
        /// <summary>
        /// The fallback false matches an explicit false on read. Only the Specified flag shows
        /// whether false was chosen.
        /// </summary>
        private bool? _MESSAGE_JAMMING_EVENT_SMS_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(45, IsRequired = false, Name=@"MESSAGE_JAMMING_EVENT_SMS_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool MESSAGE_JAMMING_EVENT_SMS_ENABLE
        {
          // Returns false when unset. Specified = true on an unset field stores false explicitly.
          get { return _MESSAGE_JAMMING_EVENT_SMS_ENABLE ?? false; }
          set { _MESSAGE_JAMMING_EVENT_SMS_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MESSAGE_JAMMING_EVENT_SMS_ENABLESpecified
        {
          get { return _MESSAGE_JAMMING_EVENT_SMS_ENABLE != null; }
          set { if (value == (_MESSAGE_JAMMING_EVENT_SMS_ENABLE == null)) _MESSAGE_JAMMING_EVENT_SMS_ENABLE = value ? this.MESSAGE_JAMMING_EVENT_SMS_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeMESSAGE_JAMMING_EVENT_SMS_ENABLE() { return MESSAGE_JAMMING_EVENT_SMS_ENABLESpecified; }
        private void ResetMESSAGE_JAMMING_EVENT_SMS_ENABLE() { MESSAGE_JAMMING_EVENT_SMS_ENABLESpecified = false; }
        
        /// <summary>
        /// Held as a string, so the value's characters, including leading zeros, are kept exactly
        /// rather than parsed as a number.
        /// </summary>
        private string _SERVER_SMS_GATEWAY;
        [global::ProtoBuf.ProtoMemberAttribute(46, IsRequired = false, Name=@"SERVER_SMS_GATEWAY", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SERVER_SMS_GATEWAY
        {
          // Returns a fixed string of zero digits while unset. Callers get text, not an int.
          get { return _SERVER_SMS_GATEWAY ?? "00000"; }
          set { _SERVER_SMS_GATEWAY = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SERVER_SMS_GATEWAYSpecified
        {
          get { return _SERVER_SMS_GATEWAY != null; }
          set { if (value == (_SERVER_SMS_GATEWAY == null)) _SERVER_SMS_GATEWAY = value ? this.SERVER_SMS_GATEWAY : (string)null; }
        }
        private bool ShouldSerializeSERVER_SMS_GATEWAY() { return SERVER_SMS_GATEWAYSpecified; }
        private void ResetSERVER_SMS_GATEWAY() { SERVER_SMS_GATEWAYSpecified = false; }
        
        /// <summary>
        /// Null means unset. Independent of POSITION_2D_FIX_TIMEOUT even though the settings look
        /// related.
        /// </summary>
        private int? _POSITION_3D_FIX_TIMEOUT;
        [global::ProtoBuf.ProtoMemberAttribute(47, IsRequired = false, Name=@"POSITION_3D_FIX_TIMEOUT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_3D_FIX_TIMEOUT
        {
          // Returns 60 when unset. ZigZag gives 120, one byte.
          get { return _POSITION_3D_FIX_TIMEOUT ?? 60; }
          set { _POSITION_3D_FIX_TIMEOUT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_3D_FIX_TIMEOUTSpecified
        {
          get { return _POSITION_3D_FIX_TIMEOUT != null; }
          set { if (value == (_POSITION_3D_FIX_TIMEOUT == null)) _POSITION_3D_FIX_TIMEOUT = value ? this.POSITION_3D_FIX_TIMEOUT : (int?)null; }
        }
        private bool ShouldSerializePOSITION_3D_FIX_TIMEOUT() { return POSITION_3D_FIX_TIMEOUTSpecified; }
        private void ResetPOSITION_3D_FIX_TIMEOUT() { POSITION_3D_FIX_TIMEOUTSpecified = false; }
        
        /// <summary>
        /// Null means unset. Set and cleared separately from POSITION_MAX_3D_FIX_HDOP.
        /// </summary>
        private int? _POSITION_MAX_3D_FIX_HDOP_TIMEOUT;
        [global::ProtoBuf.ProtoMemberAttribute(48, IsRequired = false, Name=@"POSITION_MAX_3D_FIX_HDOP_TIMEOUT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MAX_3D_FIX_HDOP_TIMEOUT
        {
          // Returns 60 while unset.
          get { return _POSITION_MAX_3D_FIX_HDOP_TIMEOUT ?? 60; }
          set { _POSITION_MAX_3D_FIX_HDOP_TIMEOUT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MAX_3D_FIX_HDOP_TIMEOUTSpecified
        {
          get { return _POSITION_MAX_3D_FIX_HDOP_TIMEOUT != null; }
          set { if (value == (_POSITION_MAX_3D_FIX_HDOP_TIMEOUT == null)) _POSITION_MAX_3D_FIX_HDOP_TIMEOUT = value ? this.POSITION_MAX_3D_FIX_HDOP_TIMEOUT : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MAX_3D_FIX_HDOP_TIMEOUT() { return POSITION_MAX_3D_FIX_HDOP_TIMEOUTSpecified; }
        private void ResetPOSITION_MAX_3D_FIX_HDOP_TIMEOUT() { POSITION_MAX_3D_FIX_HDOP_TIMEOUTSpecified = false; }
        
        /// <summary>
        /// Null means unset. Nothing here checks it against MESSAGE_MAXIMUM_DELAY_S.
        /// </summary>
        private int? _MESSAGE_RETRY_INITIAL_DELAY;
        [global::ProtoBuf.ProtoMemberAttribute(49, IsRequired = false, Name=@"MESSAGE_RETRY_INITIAL_DELAY", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MESSAGE_RETRY_INITIAL_DELAY
        {
          // Returns 5 when unset. ZigZag gives 10.
          get { return _MESSAGE_RETRY_INITIAL_DELAY ?? 5; }
          set { _MESSAGE_RETRY_INITIAL_DELAY = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MESSAGE_RETRY_INITIAL_DELAYSpecified
        {
          get { return _MESSAGE_RETRY_INITIAL_DELAY != null; }
          set { if (value == (_MESSAGE_RETRY_INITIAL_DELAY == null)) _MESSAGE_RETRY_INITIAL_DELAY = value ? this.MESSAGE_RETRY_INITIAL_DELAY : (int?)null; }
        }
        private bool ShouldSerializeMESSAGE_RETRY_INITIAL_DELAY() { return MESSAGE_RETRY_INITIAL_DELAYSpecified; }
        private void ResetMESSAGE_RETRY_INITIAL_DELAY() { MESSAGE_RETRY_INITIAL_DELAYSpecified = false; }
        
        /// <summary>
        /// Null means unset. Any int, including negatives, is stored as given.
        /// </summary>
        private int? _TRIP_STOP_BUTTON_DELAY_S;
        [global::ProtoBuf.ProtoMemberAttribute(50, IsRequired = false, Name=@"TRIP_STOP_BUTTON_DELAY_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_STOP_BUTTON_DELAY_S
        {
          // Returns 3 while unset, while TRIP_START_BUTTON_DELAY_S falls back to 0.
          get { return _TRIP_STOP_BUTTON_DELAY_S ?? 3; }
          set { _TRIP_STOP_BUTTON_DELAY_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_STOP_BUTTON_DELAY_SSpecified
        {
          get { return _TRIP_STOP_BUTTON_DELAY_S != null; }
          set { if (value == (_TRIP_STOP_BUTTON_DELAY_S == null)) _TRIP_STOP_BUTTON_DELAY_S = value ? this.TRIP_STOP_BUTTON_DELAY_S : (int?)null; }
        }
        private bool ShouldSerializeTRIP_STOP_BUTTON_DELAY_S() { return TRIP_STOP_BUTTON_DELAY_SSpecified; }
        private void ResetTRIP_STOP_BUTTON_DELAY_S() { TRIP_STOP_BUTTON_DELAY_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. Explicit true and false are both written under tag 51.
        /// </summary>
        private bool? _POSITION_CELL_INFO_ON_FAIL_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(51, IsRequired = false, Name=@"POSITION_CELL_INFO_ON_FAIL_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool POSITION_CELL_INFO_ON_FAIL_ENABLE
        {
          // Returns true when unset.
          get { return _POSITION_CELL_INFO_ON_FAIL_ENABLE ?? true; }
          set { _POSITION_CELL_INFO_ON_FAIL_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_CELL_INFO_ON_FAIL_ENABLESpecified
        {
          get { return _POSITION_CELL_INFO_ON_FAIL_ENABLE != null; }
          set { if (value == (_POSITION_CELL_INFO_ON_FAIL_ENABLE == null)) _POSITION_CELL_INFO_ON_FAIL_ENABLE = value ? this.POSITION_CELL_INFO_ON_FAIL_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializePOSITION_CELL_INFO_ON_FAIL_ENABLE() { return POSITION_CELL_INFO_ON_FAIL_ENABLESpecified; }
        private void ResetPOSITION_CELL_INFO_ON_FAIL_ENABLE() { POSITION_CELL_INFO_ON_FAIL_ENABLESpecified = false; }
        
        /// <summary>
        /// The fallback is 0, so reading 0 does not tell whether a delay was configured.
        /// </summary>
        private int? _TRIP_START_BUTTON_DELAY_S;
        [global::ProtoBuf.ProtoMemberAttribute(52, IsRequired = false, Name=@"TRIP_START_BUTTON_DELAY_S", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_START_BUTTON_DELAY_S
        {
          // Returns 0 while unset. Specified = true stores that 0 explicitly so it is sent.
          get { return _TRIP_START_BUTTON_DELAY_S ?? 0; }
          set { _TRIP_START_BUTTON_DELAY_S = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_START_BUTTON_DELAY_SSpecified
        {
          get { return _TRIP_START_BUTTON_DELAY_S != null; }
          set { if (value == (_TRIP_START_BUTTON_DELAY_S == null)) _TRIP_START_BUTTON_DELAY_S = value ? this.TRIP_START_BUTTON_DELAY_S : (int?)null; }
        }
        private bool ShouldSerializeTRIP_START_BUTTON_DELAY_S() { return TRIP_START_BUTTON_DELAY_SSpecified; }
        private void ResetTRIP_START_BUTTON_DELAY_S() { TRIP_START_BUTTON_DELAY_SSpecified = false; }
        
        /// <summary>
        /// Null means unset. Separate from TRIP_STOP_BUTTON_ENABLE, so one can be false while the
        /// other reads true.
        /// </summary>
        private bool? _TRIP_START_BUTTON_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(53, IsRequired = false, Name=@"TRIP_START_BUTTON_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_START_BUTTON_ENABLE
        {
          // Returns true when unset.
          get { return _TRIP_START_BUTTON_ENABLE ?? true; }
          set { _TRIP_START_BUTTON_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_START_BUTTON_ENABLESpecified
        {
          get { return _TRIP_START_BUTTON_ENABLE != null; }
          set { if (value == (_TRIP_START_BUTTON_ENABLE == null)) _TRIP_START_BUTTON_ENABLE = value ? this.TRIP_START_BUTTON_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_START_BUTTON_ENABLE() { return TRIP_START_BUTTON_ENABLESpecified; }
        private void ResetTRIP_START_BUTTON_ENABLE() { TRIP_START_BUTTON_ENABLESpecified = false; }
        
        /// <summary>
        /// Null means unset, with its own presence flag.
        /// </summary>
        private bool? _TRIP_STOP_BUTTON_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(54, IsRequired = false, Name=@"TRIP_STOP_BUTTON_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_STOP_BUTTON_ENABLE
        {
          // Returns true while unset.
          get { return _TRIP_STOP_BUTTON_ENABLE ?? true; }
          set { _TRIP_STOP_BUTTON_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_STOP_BUTTON_ENABLESpecified
        {
          get { return _TRIP_STOP_BUTTON_ENABLE != null; }
          set { if (value == (_TRIP_STOP_BUTTON_ENABLE == null)) _TRIP_STOP_BUTTON_ENABLE = value ? this.TRIP_STOP_BUTTON_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_STOP_BUTTON_ENABLE() { return TRIP_STOP_BUTTON_ENABLESpecified; }
        private void ResetTRIP_STOP_BUTTON_ENABLE() { TRIP_STOP_BUTTON_ENABLESpecified = false; }
        
        /// <summary>
        /// The fallback false reads the same as an explicit false.
        /// </summary>
        private bool? _TRIP_AUTO_START_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(55, IsRequired = false, Name=@"TRIP_AUTO_START_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_AUTO_START_ENABLE
        {
          // Returns false when unset.
          get { return _TRIP_AUTO_START_ENABLE ?? false; }
          set { _TRIP_AUTO_START_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_AUTO_START_ENABLESpecified
        {
          get { return _TRIP_AUTO_START_ENABLE != null; }
          set { if (value == (_TRIP_AUTO_START_ENABLE == null)) _TRIP_AUTO_START_ENABLE = value ? this.TRIP_AUTO_START_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_AUTO_START_ENABLE() { return TRIP_AUTO_START_ENABLESpecified; }
        private void ResetTRIP_AUTO_START_ENABLE() { TRIP_AUTO_START_ENABLESpecified = false; }
        
        /// <summary>
        /// Null means unset. Only the Specified flag shows whether false was chosen on purpose.
        /// </summary>
        private bool? _TRIP_RESTART_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(56, IsRequired = false, Name=@"TRIP_RESTART_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_RESTART_ENABLE
        {
          // Returns false while unset.
          get { return _TRIP_RESTART_ENABLE ?? false; }
          set { _TRIP_RESTART_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_RESTART_ENABLESpecified
        {
          get { return _TRIP_RESTART_ENABLE != null; }
          set { if (value == (_TRIP_RESTART_ENABLE == null)) _TRIP_RESTART_ENABLE = value ? this.TRIP_RESTART_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_RESTART_ENABLE() { return TRIP_RESTART_ENABLESpecified; }
        private void ResetTRIP_RESTART_ENABLE() { TRIP_RESTART_ENABLESpecified = false; }
        
        /// <summary>
        /// The fallback is 0. An explicit 0 is written, while an unset field is omitted.
        /// </summary>
        private int? _TRIP_START_DELAY;
        [global::ProtoBuf.ProtoMemberAttribute(57, IsRequired = false, Name=@"TRIP_START_DELAY", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_START_DELAY
        {
          // Returns 0 when nothing is stored.
          get { return _TRIP_START_DELAY ?? 0; }
          set { _TRIP_START_DELAY = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_START_DELAYSpecified
        {
          get { return _TRIP_START_DELAY != null; }
          set { if (value == (_TRIP_START_DELAY == null)) _TRIP_START_DELAY = value ? this.TRIP_START_DELAY : (int?)null; }
        }
        private bool ShouldSerializeTRIP_START_DELAY() { return TRIP_START_DELAYSpecified; }
        private void ResetTRIP_START_DELAY() { TRIP_START_DELAYSpecified = false; }
        
        /// <summary>
        /// Null means unset. Explicit false must be assigned to turn this off.
        /// </summary>
        private bool? _TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(58, IsRequired = false, Name=@"TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE
        {
          // Returns true while unset.
          get { return _TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE ?? true; }
          set { _TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLESpecified
        {
          get { return _TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE != null; }
          set { if (value == (_TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE == null)) _TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE = value ? this.TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE() { return TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLESpecified; }
        private void ResetTRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLE() { TRIP_CUSTOMER_READY_HEARTBEAT_ICON_ENABLESpecified = false; }
        
        /// <summary>
        /// First of three LED settings that all fall back to 0 and are stored independently.
        /// </summary>
        private int? _TRIP_LED_MODE_GREEN;
        [global::ProtoBuf.ProtoMemberAttribute(59, IsRequired = false, Name=@"TRIP_LED_MODE_GREEN", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_LED_MODE_GREEN
        {
          // Returns 0 while unset, so an unset and an explicit 0 look the same without the
          // Specified flag.
          get { return _TRIP_LED_MODE_GREEN ?? 0; }
          set { _TRIP_LED_MODE_GREEN = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_LED_MODE_GREENSpecified
        {
          get { return _TRIP_LED_MODE_GREEN != null; }
          set { if (value == (_TRIP_LED_MODE_GREEN == null)) _TRIP_LED_MODE_GREEN = value ? this.TRIP_LED_MODE_GREEN : (int?)null; }
        }
        private bool ShouldSerializeTRIP_LED_MODE_GREEN() { return TRIP_LED_MODE_GREENSpecified; }
        private void ResetTRIP_LED_MODE_GREEN() { TRIP_LED_MODE_GREENSpecified = false; }
        
        /// <summary>
        /// Same pattern as TRIP_LED_MODE_GREEN, with its own tag 60 and null state.
        /// </summary>
        private int? _TRIP_LED_MODE_RED;
        [global::ProtoBuf.ProtoMemberAttribute(60, IsRequired = false, Name=@"TRIP_LED_MODE_RED", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_LED_MODE_RED
        {
          // Returns 0 when unset.
          get { return _TRIP_LED_MODE_RED ?? 0; }
          set { _TRIP_LED_MODE_RED = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_LED_MODE_REDSpecified
        {
          get { return _TRIP_LED_MODE_RED != null; }
          set { if (value == (_TRIP_LED_MODE_RED == null)) _TRIP_LED_MODE_RED = value ? this.TRIP_LED_MODE_RED : (int?)null; }
        }
        private bool ShouldSerializeTRIP_LED_MODE_RED() { return TRIP_LED_MODE_REDSpecified; }
        private void ResetTRIP_LED_MODE_RED() { TRIP_LED_MODE_REDSpecified = false; }
        
        /// <summary>
        /// Last of the LED trio. Clearing it leaves the other two unchanged.
        /// </summary>
        private int? _TRIP_LED_MODE_BLUE;
        [global::ProtoBuf.ProtoMemberAttribute(61, IsRequired = false, Name=@"TRIP_LED_MODE_BLUE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TRIP_LED_MODE_BLUE
        {
          // Returns 0 while unset.
          get { return _TRIP_LED_MODE_BLUE ?? 0; }
          set { _TRIP_LED_MODE_BLUE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_LED_MODE_BLUESpecified
        {
          get { return _TRIP_LED_MODE_BLUE != null; }
          set { if (value == (_TRIP_LED_MODE_BLUE == null)) _TRIP_LED_MODE_BLUE = value ? this.TRIP_LED_MODE_BLUE : (int?)null; }
        }
        private bool ShouldSerializeTRIP_LED_MODE_BLUE() { return TRIP_LED_MODE_BLUESpecified; }
        private void ResetTRIP_LED_MODE_BLUE() { TRIP_LED_MODE_BLUESpecified = false; }

        /// <summary>
        /// Null means unset. The different spacing in the attribute from here on has no effect on
        /// encoding.
        /// </summary>
        private string _TT_SERIAL_NUMBER;
        /// <summary>
        /// Tag 62, length-delimited. Held as text, so its characters, including leading zeros,
        /// survive unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(62, IsRequired = false, Name = @"TT_SERIAL_NUMBER", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_SERIAL_NUMBER
        {
            // Returns a fixed string of zero digits while unset. No format check is applied to
            // stored values.
            get { return _TT_SERIAL_NUMBER ?? "0000000000"; }
            set { _TT_SERIAL_NUMBER = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_SERIAL_NUMBERSpecified
        {
            get { return _TT_SERIAL_NUMBER != null; }
            set { if (value == (_TT_SERIAL_NUMBER == null)) _TT_SERIAL_NUMBER = value ? this.TT_SERIAL_NUMBER : (string)null; }
        }
        private bool ShouldSerializeTT_SERIAL_NUMBER() { return TT_SERIAL_NUMBERSpecified; }
        private void ResetTT_SERIAL_NUMBER() { TT_SERIAL_NUMBERSpecified = false; }

        /// <summary>
        /// Null means unset. A stored 0 and an unset field read alike.
        /// </summary>
        private int? _TT_TRIP_NUMBER;
        [global::ProtoBuf.ProtoMemberAttribute(63, IsRequired = false, Name = @"TT_TRIP_NUMBER", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_TRIP_NUMBER
        {
            // Returns 0 when nothing is stored. Negative values are accepted and ZigZag-encoded.
            get { return _TT_TRIP_NUMBER ?? 0; }
            set { _TT_TRIP_NUMBER = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_TRIP_NUMBERSpecified
        {
            get { return _TT_TRIP_NUMBER != null; }
            set { if (value == (_TT_TRIP_NUMBER == null)) _TT_TRIP_NUMBER = value ? this.TT_TRIP_NUMBER : (int?)null; }
        }
        private bool ShouldSerializeTT_TRIP_NUMBER() { return TT_TRIP_NUMBERSpecified; }
        private void ResetTT_TRIP_NUMBER() { TT_TRIP_NUMBERSpecified = false; }

        /// <summary>
        /// Null means unset. No bound is enforced on the count.
        /// </summary>
        private int? _TT_TRIP_MAX_RESETS;
        [global::ProtoBuf.ProtoMemberAttribute(64, IsRequired = false, Name = @"TT_TRIP_MAX_RESETS", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_TRIP_MAX_RESETS
        {
            // Returns 0 while unset.
            get { return _TT_TRIP_MAX_RESETS ?? 0; }
            set { _TT_TRIP_MAX_RESETS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_TRIP_MAX_RESETSSpecified
        {
            get { return _TT_TRIP_MAX_RESETS != null; }
            set { if (value == (_TT_TRIP_MAX_RESETS == null)) _TT_TRIP_MAX_RESETS = value ? this.TT_TRIP_MAX_RESETS : (int?)null; }
        }
        private bool ShouldSerializeTT_TRIP_MAX_RESETS() { return TT_TRIP_MAX_RESETSSpecified; }
        private void ResetTT_TRIP_MAX_RESETS() { TT_TRIP_MAX_RESETSSpecified = false; }

        /// <summary>
        /// Null means unset. The value is a raw int with no conversion here, so its meaning is
        /// fixed by whoever reads it.
        /// </summary>
        private int? _TT_USER_DEFINED_START_TIME;
        [global::ProtoBuf.ProtoMemberAttribute(65, IsRequired = false, Name = @"TT_USER_DEFINED_START_TIME", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_USER_DEFINED_START_TIME
        {
            // Returns 0 when unset.
            get { return _TT_USER_DEFINED_START_TIME ?? 0; }
            set { _TT_USER_DEFINED_START_TIME = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_USER_DEFINED_START_TIMESpecified
        {
            get { return _TT_USER_DEFINED_START_TIME != null; }
            set { if (value == (_TT_USER_DEFINED_START_TIME == null)) _TT_USER_DEFINED_START_TIME = value ? this.TT_USER_DEFINED_START_TIME : (int?)null; }
        }
        private bool ShouldSerializeTT_USER_DEFINED_START_TIME() { return TT_USER_DEFINED_START_TIMESpecified; }
        private void ResetTT_USER_DEFINED_START_TIME() { TT_USER_DEFINED_START_TIMESpecified = false; }

        /// <summary>
        /// Null means unset, and an empty string stored by a caller counts as set.
        /// </summary>
        private string _TT_CONFIGURATION_NOTES;
        /// <summary>
        /// Tag 66 has a two-byte key, (66 &lt;&lt; 3) | 2 = 530. An explicit empty string therefore
        /// costs three bytes: key plus a zero length.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(66, IsRequired = false, Name = @"TT_CONFIGURATION_NOTES", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_CONFIGURATION_NOTES
        {
            // Returns an empty string while unset, so callers never receive null from this
            // property.
            get { return _TT_CONFIGURATION_NOTES ?? ""; }
            set { _TT_CONFIGURATION_NOTES = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_CONFIGURATION_NOTESSpecified
        {
            get { return _TT_CONFIGURATION_NOTES != null; }
            set { if (value == (_TT_CONFIGURATION_NOTES == null)) _TT_CONFIGURATION_NOTES = value ? this.TT_CONFIGURATION_NOTES : (string)null; }
        }
        private bool ShouldSerializeTT_CONFIGURATION_NOTES() { return TT_CONFIGURATION_NOTESSpecified; }
        private void ResetTT_CONFIGURATION_NOTES() { TT_CONFIGURATION_NOTESSpecified = false; }

        /// <summary>
        /// Null means unset. Text is stored and returned exactly as assigned.
        /// </summary>
        private string _TT_PROGRAMMER_NAME;
        [global::ProtoBuf.ProtoMemberAttribute(67, IsRequired = false, Name = @"TT_PROGRAMMER_NAME", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_PROGRAMMER_NAME
        {
            // Returns an empty string when unset.
            get { return _TT_PROGRAMMER_NAME ?? ""; }
            set { _TT_PROGRAMMER_NAME = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_PROGRAMMER_NAMESpecified
        {
            get { return _TT_PROGRAMMER_NAME != null; }
            set { if (value == (_TT_PROGRAMMER_NAME == null)) _TT_PROGRAMMER_NAME = value ? this.TT_PROGRAMMER_NAME : (string)null; }
        }
        private bool ShouldSerializeTT_PROGRAMMER_NAME() { return TT_PROGRAMMER_NAMESpecified; }
        private void ResetTT_PROGRAMMER_NAME() { TT_PROGRAMMER_NAMESpecified = false; }

        /// <summary>
        /// Null means unset. Only the Specified flag separates an explicit false from the fallback.
        /// </summary>
        private bool? _TT_MULTI_DROP_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(68, IsRequired = false, Name = @"TT_MULTI_DROP_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TT_MULTI_DROP_ENABLE
        {
            // Returns false while unset.
            get { return _TT_MULTI_DROP_ENABLE ?? false; }
            set { _TT_MULTI_DROP_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_MULTI_DROP_ENABLESpecified
        {
            get { return _TT_MULTI_DROP_ENABLE != null; }
            set { if (value == (_TT_MULTI_DROP_ENABLE == null)) _TT_MULTI_DROP_ENABLE = value ? this.TT_MULTI_DROP_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTT_MULTI_DROP_ENABLE() { return TT_MULTI_DROP_ENABLESpecified; }
        private void ResetTT_MULTI_DROP_ENABLE() { TT_MULTI_DROP_ENABLESpecified = false; }

        /// <summary>
        /// Numbering jumps from 68 to 89 here. Tags 69 to 88 arriving on the wire match no property
        /// and are kept in the extension object.
        /// </summary>
        private int? _TT_PDF_TIME_ZONE;
        /// <summary>
        /// Tag 89, ZigZag. A negative offset such as -5 encodes as 9.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(89, IsRequired = false, Name = @"TT_PDF_TIME_ZONE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_PDF_TIME_ZONE
        {
            // Returns 0 when unset.
            get { return _TT_PDF_TIME_ZONE ?? 0; }
            set { _TT_PDF_TIME_ZONE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_PDF_TIME_ZONESpecified
        {
            get { return _TT_PDF_TIME_ZONE != null; }
            set { if (value == (_TT_PDF_TIME_ZONE == null)) _TT_PDF_TIME_ZONE = value ? this.TT_PDF_TIME_ZONE : (int?)null; }
        }
        private bool ShouldSerializeTT_PDF_TIME_ZONE() { return TT_PDF_TIME_ZONESpecified; }
        private void ResetTT_PDF_TIME_ZONE() { TT_PDF_TIME_ZONESpecified = false; }

        /// <summary>
        /// Null means unset. Held as a plain int, so any bit meaning is interpreted elsewhere.
        /// </summary>
        private int? _TT_PDF_OPTIONS;
        [global::ProtoBuf.ProtoMemberAttribute(90, IsRequired = false, Name = @"TT_PDF_OPTIONS", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_PDF_OPTIONS
        {
            // Returns 0 while unset.
            get { return _TT_PDF_OPTIONS ?? 0; }
            set { _TT_PDF_OPTIONS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_PDF_OPTIONSSpecified
        {
            get { return _TT_PDF_OPTIONS != null; }
            set { if (value == (_TT_PDF_OPTIONS == null)) _TT_PDF_OPTIONS = value ? this.TT_PDF_OPTIONS : (int?)null; }
        }
        private bool ShouldSerializeTT_PDF_OPTIONS() { return TT_PDF_OPTIONSSpecified; }
        private void ResetTT_PDF_OPTIONS() { TT_PDF_OPTIONSSpecified = false; }

        /// <summary>
        /// Null means unset, independent of TT_PDF_OPTIONS.
        /// </summary>
        private int? _TT_PDF_DISPLAY_CONFIG;
        [global::ProtoBuf.ProtoMemberAttribute(91, IsRequired = false, Name = @"TT_PDF_DISPLAY_CONFIG", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_PDF_DISPLAY_CONFIG
        {
            // Returns 0 when nothing is stored.
            get { return _TT_PDF_DISPLAY_CONFIG ?? 0; }
            set { _TT_PDF_DISPLAY_CONFIG = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_PDF_DISPLAY_CONFIGSpecified
        {
            get { return _TT_PDF_DISPLAY_CONFIG != null; }
            set { if (value == (_TT_PDF_DISPLAY_CONFIG == null)) _TT_PDF_DISPLAY_CONFIG = value ? this.TT_PDF_DISPLAY_CONFIG : (int?)null; }
        }
        private bool ShouldSerializeTT_PDF_DISPLAY_CONFIG() { return TT_PDF_DISPLAY_CONFIGSpecified; }
        private void ResetTT_PDF_DISPLAY_CONFIG() { TT_PDF_DISPLAY_CONFIGSpecified = false; }

        /// <summary>
        /// Tag 95 skips 92 to 94. Like the earlier gap, values decoded under those numbers go to
        /// the extension object, not to a property.
        /// </summary>
        private int? _TT_GENERAL_OPTIONS;
        [global::ProtoBuf.ProtoMemberAttribute(95, IsRequired = false, Name = @"TT_GENERAL_OPTIONS", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_GENERAL_OPTIONS
        {
            // Returns 0 while unset.
            get { return _TT_GENERAL_OPTIONS ?? 0; }
            set { _TT_GENERAL_OPTIONS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_GENERAL_OPTIONSSpecified
        {
            get { return _TT_GENERAL_OPTIONS != null; }
            set { if (value == (_TT_GENERAL_OPTIONS == null)) _TT_GENERAL_OPTIONS = value ? this.TT_GENERAL_OPTIONS : (int?)null; }
        }
        private bool ShouldSerializeTT_GENERAL_OPTIONS() { return TT_GENERAL_OPTIONSSpecified; }
        private void ResetTT_GENERAL_OPTIONS() { TT_GENERAL_OPTIONSSpecified = false; }

        /// <summary>
        /// Null means unset. Independent of POSITION_MAX_VERTICAL_ERROR.
        /// </summary>
        private int? _POSITION_MAX_HORIZONTAL_ERROR;
        /// <summary>
        /// Tag 96, ZigZag. The fallback 25 would encode as 50, one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(96, IsRequired = false, Name = @"POSITION_MAX_HORIZONTAL_ERROR", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MAX_HORIZONTAL_ERROR
        {
            // Returns 25 when unset.
            get { return _POSITION_MAX_HORIZONTAL_ERROR ?? 25; }
            set { _POSITION_MAX_HORIZONTAL_ERROR = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MAX_HORIZONTAL_ERRORSpecified
        {
            get { return _POSITION_MAX_HORIZONTAL_ERROR != null; }
            set { if (value == (_POSITION_MAX_HORIZONTAL_ERROR == null)) _POSITION_MAX_HORIZONTAL_ERROR = value ? this.POSITION_MAX_HORIZONTAL_ERROR : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MAX_HORIZONTAL_ERROR() { return POSITION_MAX_HORIZONTAL_ERRORSpecified; }
        private void ResetPOSITION_MAX_HORIZONTAL_ERROR() { POSITION_MAX_HORIZONTAL_ERRORSpecified = false; }

        /// <summary>
        /// Null means unset, with its own presence flag.
        /// </summary>
        private int? _POSITION_MAX_VERTICAL_ERROR;
        [global::ProtoBuf.ProtoMemberAttribute(97, IsRequired = false, Name = @"POSITION_MAX_VERTICAL_ERROR", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MAX_VERTICAL_ERROR
        {
            // Returns 25 while unset, the same as the horizontal fallback.
            get { return _POSITION_MAX_VERTICAL_ERROR ?? 25; }
            set { _POSITION_MAX_VERTICAL_ERROR = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MAX_VERTICAL_ERRORSpecified
        {
            get { return _POSITION_MAX_VERTICAL_ERROR != null; }
            set { if (value == (_POSITION_MAX_VERTICAL_ERROR == null)) _POSITION_MAX_VERTICAL_ERROR = value ? this.POSITION_MAX_VERTICAL_ERROR : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MAX_VERTICAL_ERROR() { return POSITION_MAX_VERTICAL_ERRORSpecified; }
        private void ResetPOSITION_MAX_VERTICAL_ERROR() { POSITION_MAX_VERTICAL_ERRORSpecified = false; }

        /// <summary>
        /// The only float setting. Null means unset.
        /// </summary>
        private float? _TT_MKT_ACTIVATION_ENERGY;
        /// <summary>
        /// FixedSize stores the float as four little-endian bytes (wire type 5) rather than a
        /// varint. With the two-byte key (98 &lt;&lt; 3) | 5 = 789, an explicit value costs six
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(98, IsRequired = false, Name = @"TT_MKT_ACTIVATION_ENERGY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_MKT_ACTIVATION_ENERGY
        {
            // The int literal 0 converts to 0.0f, so an unset field reads as 0.0. NaN or infinity
            // assigned by a caller is stored and written as given.
            get { return _TT_MKT_ACTIVATION_ENERGY ?? 0; }
            set { _TT_MKT_ACTIVATION_ENERGY = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_MKT_ACTIVATION_ENERGYSpecified
        {
            get { return _TT_MKT_ACTIVATION_ENERGY != null; }
            // The float? cast lets the conditional produce null when clearing. Setting true stores
            // the current reading, 0.0 if unset.
            set { if (value == (_TT_MKT_ACTIVATION_ENERGY == null)) _TT_MKT_ACTIVATION_ENERGY = value ? this.TT_MKT_ACTIVATION_ENERGY : (float?)null; }
        }
        private bool ShouldSerializeTT_MKT_ACTIVATION_ENERGY() { return TT_MKT_ACTIVATION_ENERGYSpecified; }
        private void ResetTT_MKT_ACTIVATION_ENERGY() { TT_MKT_ACTIVATION_ENERGYSpecified = false; }

        /// <summary>
        /// Null means unset. Explicit true and false are both serialized once set.
        /// </summary>
        private bool? _POSITION_GNSS_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(99, IsRequired = false, Name = @"POSITION_GNSS_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool POSITION_GNSS_ENABLE
        {
            // Returns true when unset.
            get { return _POSITION_GNSS_ENABLE ?? true; }
            set { _POSITION_GNSS_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_GNSS_ENABLESpecified
        {
            get { return _POSITION_GNSS_ENABLE != null; }
            set { if (value == (_POSITION_GNSS_ENABLE == null)) _POSITION_GNSS_ENABLE = value ? this.POSITION_GNSS_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializePOSITION_GNSS_ENABLE() { return POSITION_GNSS_ENABLESpecified; }
        private void ResetPOSITION_GNSS_ENABLE() { POSITION_GNSS_ENABLESpecified = false; }

        /// <summary>
        /// Null means unset. Tag 100 is the first three-digit tag, still with a two-byte key.
        /// </summary>
        private bool? _TRIP_LCD_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(100, IsRequired = false, Name = @"TRIP_LCD_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_LCD_ENABLE
        {
            // Returns true while unset.
            get { return _TRIP_LCD_ENABLE ?? true; }
            set { _TRIP_LCD_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_LCD_ENABLESpecified
        {
            get { return _TRIP_LCD_ENABLE != null; }
            set { if (value == (_TRIP_LCD_ENABLE == null)) _TRIP_LCD_ENABLE = value ? this.TRIP_LCD_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_LCD_ENABLE() { return TRIP_LCD_ENABLESpecified; }
        private void ResetTRIP_LCD_ENABLE() { TRIP_LCD_ENABLESpecified = false; }

        /// <summary>
        /// Null means unset, independent of TRIP_START_DELAY.
        /// </summary>
        private bool? _TRIP_START_DELAY_HOURGLASS_ICON_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(101, IsRequired = false, Name = @"TRIP_START_DELAY_HOURGLASS_ICON_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_START_DELAY_HOURGLASS_ICON_ENABLE
        {
            // Returns true when unset.
            get { return _TRIP_START_DELAY_HOURGLASS_ICON_ENABLE ?? true; }
            set { _TRIP_START_DELAY_HOURGLASS_ICON_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_START_DELAY_HOURGLASS_ICON_ENABLESpecified
        {
            get { return _TRIP_START_DELAY_HOURGLASS_ICON_ENABLE != null; }
            set { if (value == (_TRIP_START_DELAY_HOURGLASS_ICON_ENABLE == null)) _TRIP_START_DELAY_HOURGLASS_ICON_ENABLE = value ? this.TRIP_START_DELAY_HOURGLASS_ICON_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_START_DELAY_HOURGLASS_ICON_ENABLE() { return TRIP_START_DELAY_HOURGLASS_ICON_ENABLESpecified; }
        private void ResetTRIP_START_DELAY_HOURGLASS_ICON_ENABLE() { TRIP_START_DELAY_HOURGLASS_ICON_ENABLESpecified = false; }

        /// <summary>
        /// The fallback false reads the same as an explicit false.
        /// </summary>
        private bool? _TRIP_BLINK_DISPLAY_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(102, IsRequired = false, Name = @"TRIP_BLINK_DISPLAY_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TRIP_BLINK_DISPLAY_ENABLE
        {
            // Returns false while unset.
            get { return _TRIP_BLINK_DISPLAY_ENABLE ?? false; }
            set { _TRIP_BLINK_DISPLAY_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TRIP_BLINK_DISPLAY_ENABLESpecified
        {
            get { return _TRIP_BLINK_DISPLAY_ENABLE != null; }
            set { if (value == (_TRIP_BLINK_DISPLAY_ENABLE == null)) _TRIP_BLINK_DISPLAY_ENABLE = value ? this.TRIP_BLINK_DISPLAY_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTRIP_BLINK_DISPLAY_ENABLE() { return TRIP_BLINK_DISPLAY_ENABLESpecified; }
        private void ResetTRIP_BLINK_DISPLAY_ENABLE() { TRIP_BLINK_DISPLAY_ENABLESpecified = false; }

        /// <summary>
        /// Null means unset. The limit is a raw int with no bounds check.
        /// </summary>
        private int? _TT_TRIP_LENGTH_LIMIT;
        [global::ProtoBuf.ProtoMemberAttribute(103, IsRequired = false, Name = @"TT_TRIP_LENGTH_LIMIT", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_TRIP_LENGTH_LIMIT
        {
            // Returns 0 when unset, which reads the same as an explicit 0.
            get { return _TT_TRIP_LENGTH_LIMIT ?? 0; }
            set { _TT_TRIP_LENGTH_LIMIT = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_TRIP_LENGTH_LIMITSpecified
        {
            get { return _TT_TRIP_LENGTH_LIMIT != null; }
            set { if (value == (_TT_TRIP_LENGTH_LIMIT == null)) _TT_TRIP_LENGTH_LIMIT = value ? this.TT_TRIP_LENGTH_LIMIT : (int?)null; }
        }
        private bool ShouldSerializeTT_TRIP_LENGTH_LIMIT() { return TT_TRIP_LENGTH_LIMITSpecified; }
        private void ResetTT_TRIP_LENGTH_LIMIT() { TT_TRIP_LENGTH_LIMITSpecified = false; }

        /// <summary>
        /// Null means unset. No clamp is applied to the percentage.
        /// </summary>
        private int? _POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE;
        [global::ProtoBuf.ProtoMemberAttribute(104, IsRequired = false, Name = @"POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE
        {
            // Returns 0 while unset, the same fallback as MODEM_MIN_BATTERY_PERCENTAGE_FOR_USAGE.
            get { return _POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE ?? 0; }
            set { _POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGESpecified
        {
            get { return _POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE != null; }
            set { if (value == (_POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE == null)) _POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE = value ? this.POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE : (int?)null; }
        }
        private bool ShouldSerializePOSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE() { return POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGESpecified; }
        private void ResetPOSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGE() { POSITION_MIN_BATTERY_PERCENTAGE_GNSS_USAGESpecified = false; }

        /// <summary>
        /// Null means unset. Tag 105 is the highest number declared here, and higher tags on the
        /// wire go to the extension object.
        /// </summary>
        private bool? _TT_ALARM_BELL_ICON_ENABLE;
        [global::ProtoBuf.ProtoMemberAttribute(105, IsRequired = false, Name = @"TT_ALARM_BELL_ICON_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TT_ALARM_BELL_ICON_ENABLE
        {
            // Returns false when unset.
            get { return _TT_ALARM_BELL_ICON_ENABLE ?? false; }
            set { _TT_ALARM_BELL_ICON_ENABLE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_ALARM_BELL_ICON_ENABLESpecified
        {
            get { return _TT_ALARM_BELL_ICON_ENABLE != null; }
            set { if (value == (_TT_ALARM_BELL_ICON_ENABLE == null)) _TT_ALARM_BELL_ICON_ENABLE = value ? this.TT_ALARM_BELL_ICON_ENABLE : (bool?)null; }
        }
        private bool ShouldSerializeTT_ALARM_BELL_ICON_ENABLE() { return TT_ALARM_BELL_ICON_ENABLESpecified; }
        private void ResetTT_ALARM_BELL_ICON_ENABLE() { TT_ALARM_BELL_ICON_ENABLESpecified = false; }

        /// <summary>
        /// Stays null until protobuf-net needs to keep fields it cannot map to a declared tag. It
        /// then holds their raw data so a round trip can write them back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// As an explicit interface member, this is reachable only through an IExtensible
        /// reference. The field is passed by ref so the library can create and store the object
        /// when createIfMissing is true; with false, the current value, possibly null, is returned.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
