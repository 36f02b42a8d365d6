/*
 * Declares protobuf-net contracts for sensor readings and operating modes. A Sensor holds an
 * optional index and signature and a list of SensorValue entries, and each entry has an optional
 * timestamp and value. A Mode has a required name, an optional operation, priority, Configure
 * payload from the parent namespace and expiration time, plus two lists of TriggerGroup. Optional
 * fields use a nullable backing field with Specified, ShouldSerialize and Reset members that
 * protobuf-net finds by name, so an unset field reads as its default but is left out of the
 * encoded message.
 */
namespace com.zenmera.protobuf.greylock
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sensor")]
    public class Sensor : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means index was never set. Reading it then yields 0, which looks the same as an
        /// explicit 0 unless indexSpecified is checked.
        /// </summary>
        private int? _index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int index
        {
            get { return _index ?? default(int); }
            set { _index = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool indexSpecified
        {
            get { return _index != null; }
            // Setting true on an unset index stores 0, and setting false on a set index clears it
            // back to null.
            set { if (value == (_index == null)) _index = value ? this.index : (int?)null; }
        }
        private bool ShouldSerializeindex() { return indexSpecified; }
        private void Resetindex() { indexSpecified = false; }

        private int? _signature;
        /// <summary>
        /// ZigZag-encoded optional int; a signature of -2 goes on the wire as 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"signature", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int signature
        {
            get { return _signature ?? default(int); }
            set { _signature = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool signatureSpecified
        {
            get { return _signature != null; }
            set { if (value == (_signature == null)) _signature = value ? this.signature : (int?)null; }
        }
        private bool ShouldSerializesignature() { return signatureSpecified; }
        private void Resetsignature() { signatureSpecified = false; }

        /// <summary>
        /// Each SensorValue is written as its own nested message under tag 3. Decoding appends to
        /// this list rather than replacing it, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SensorValue> _sensor_value = new global::System.Collections.Generic.List<SensorValue>();
        [global::ProtoBuf.ProtoMember(3, Name=@"sensor_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SensorValue> sensor_value
        {
            get { return _sensor_value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SensorValue")]
    public class SensorValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// timestamp is an Int32 with ZigZag encoding, so it holds values from -2147483648 to
        /// 2147483647.
        /// </summary>
        private int? _timestamp;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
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
            set { if (value == (_timestamp == null)) _timestamp = value ? this.timestamp : (int?)null; }
        }
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        private void Resettimestamp() { timestampSpecified = false; }

        private int? _value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int value
        {
            get { return _value ?? default(int); }
            // Inside this setter, value is the implicit setter parameter, not the property of the
            // same name.
            set { _value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool valueSpecified
        {
            get { return _value != null; }
            // Here value is the bool argument, so this.value is needed to read the int property.
            // Its getter returns 0 when the property is unset.
            set { if (value == (_value == null)) _value = value ? this.value : (int?)null; }
        }
        private bool ShouldSerializevalue() { return valueSpecified; }
        private void Resetvalue() { valueSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Mode")]
    public class Mode : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Nullable enum; null means no operation was sent.
        /// </summary>
        private Mode.OperationType? _operation;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Mode.OperationType operation
        {
            // An unset operation reads as CREATE, the same as an explicit CREATE (0). Use
            // operationSpecified to tell the two apart.
            get { return _operation ?? Mode.OperationType.CREATE; }
            set { _operation = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool operationSpecified
        {
            get { return _operation != null; }
            set { if (value == (_operation == null)) _operation = value ? this.operation : (Mode.OperationType?)null; }
        }
        private bool ShouldSerializeoperation() { return operationSpecified; }
        private void Resetoperation() { operationSpecified = false; }

        private string _name;
        /// <summary>
        /// name is the only required field in Mode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int? _priority;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"priority", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int priority
        {
            get { return _priority ?? default(int); }
            set { _priority = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool prioritySpecified
        {
            get { return _priority != null; }
            set { if (value == (_priority == null)) _priority = value ? this.priority : (int?)null; }
        }
        private bool ShouldSerializepriority() { return prioritySpecified; }
        private void Resetpriority() { prioritySpecified = false; }

        /// <summary>
        /// This is a reference field, so null means no config and nothing is written.
        /// DefaultValue(null) declares null as its default.
        /// </summary>
        private Configure _config;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Configure config
        {
            get { return _config; }
            set { _config = value; }
        }
        /// <summary>
        /// mode_trigger_groups (tag 5) and event_trigger_groups (tag 6) have the same element type
        /// and differ only by tag. A group is decoded into whichever list matches the tag it
        /// arrived under.
        /// </summary>
        private readonly global::System.Collections.Generic.List<TriggerGroup> _mode_trigger_groups = new global::System.Collections.Generic.List<TriggerGroup>();
        [global::ProtoBuf.ProtoMember(5, Name=@"mode_trigger_groups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TriggerGroup> mode_trigger_groups
        {
            get { return _mode_trigger_groups; }
        }

        private readonly global::System.Collections.Generic.List<TriggerGroup> _event_trigger_groups = new global::System.Collections.Generic.List<TriggerGroup>();
        [global::ProtoBuf.ProtoMember(6, Name=@"event_trigger_groups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TriggerGroup> event_trigger_groups
        {
            get { return _event_trigger_groups; }
        }

        /// <summary>
        /// This field is unsigned and uses TwosComplement as a plain varint; ZigZag applies only to
        /// the signed fields. An unset value reads as 0.
        /// </summary>
        private uint? _expiration_time;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"expiration_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint expiration_time
        {
            get { return _expiration_time ?? default(uint); }
            set { _expiration_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool expiration_timeSpecified
        {
            get { return _expiration_time != null; }
            set { if (value == (_expiration_time == null)) _expiration_time = value ? this.expiration_time : (uint?)null; }
        }
        private bool ShouldSerializeexpiration_time() { return expiration_timeSpecified; }
        private void Resetexpiration_time() { expiration_timeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// Values go on the wire as the integers 0 to 4. A new Mode with no operation set reads as
        /// CREATE.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"OperationType")]
        public enum OperationType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"CREATE", Value=0)]
            CREATE = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"READ", Value=1)]
            READ = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"UPDATE", Value=2)]
            UPDATE = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"DELETE", Value=3)]
            DELETE = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_IN_PLACE", Value=4)]
            UPDATE_IN_PLACE = 4
        }
  
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TriggerGroup")]
    public class TriggerGroup : global::ProtoBuf.IExtensible
    {
        private string _name;
        /// <summary>
        /// A required name under tag 1, followed by a repeated triggers list under tag 2 that
        /// decoding appends to.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private readonly global::System.Collections.Generic.List<Trigger> _triggers = new global::System.Collections.Generic.List<Trigger>();
        [global::ProtoBuf.ProtoMember(2, Name=@"triggers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Trigger> triggers
        {
            get { return _triggers; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }        
}
