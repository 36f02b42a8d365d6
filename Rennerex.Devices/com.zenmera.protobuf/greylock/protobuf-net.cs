#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.zenmera.protobuf.greylock
{

    
    /// <summary>
    /// Top-level trigger message; only field 1 is marked required, and every other member may be
    /// absent on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Trigger")]
    public class Trigger : global::ProtoBuf.IExtensible
    {
        public Trigger() {}
        
        /// <summary>
        /// Plain non-nullable field, so there is no Specified flag, and a new instance holds MOTION
        /// (0) until assigned.
        /// </summary>
        private Trigger.TriggerType _trigger_type;
        /// <summary>
        /// IsRequired forces this field to be written even when it equals the zero value MOTION;
        /// TwosComplement writes the enum as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"trigger_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Trigger.TriggerType trigger_type
        {
            get { return _trigger_type; }
            set { _trigger_type = value; }
        }
        /// <summary>
        /// Null means the timestamp was never set or was cleared; this null check, not the int
        /// value, decides whether field 2 is written.
        /// </summary>
        private int? _timestamp;
        /// <summary>
        /// ZigZag maps signed values so that small magnitudes stay short: 0 becomes 0, -1 becomes
        /// 1, 1 becomes 2 and -2 becomes 3, so a negative value costs a few bytes rather than ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int timestamp
        {
            // Reads 0 when unset, so callers must check timestampSpecified to tell an absent
            // timestamp from a real 0.
            get { return _timestamp ?? default(int); }
            // Any assignment, including 0, marks the field as present.
            set { _timestamp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timestampSpecified
        {
            get { return _timestamp != null; }
            // Acts only when the flag would change. Setting true on a null field stores the
            // getter's fallback 0, and setting false on a set field clears it. Setting true when
            // the field already holds 42 keeps 42, and setting false on a null field does nothing.
            set { if (value == (_timestamp== null)) _timestamp = value ? this.timestamp : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize and Reset methods by member name, so they can stay
        /// private and still be called; renaming the property without renaming these breaks that
        /// link.
        /// </summary>
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        /// <summary>
        /// Reset goes through the Specified setter, so it returns the field to null rather than
        /// writing 0.
        /// </summary>
        private void Resettimestamp() { timestampSpecified = false; }

        /// <summary>
        /// Sub-message for field 3. Null means absent, and the serializer writes nothing for a null
        /// sub-message.
        /// </summary>
        private Threshold _threshold = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"threshold", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Threshold threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }
        /// <summary>
        /// Same absent-when-null rule as threshold, for field 4.
        /// </summary>
        private Sensor _sensor = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sensor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Sensor sensor
        {
            get { return _sensor; }
            set { _sensor = value; }
        }
        /// <summary>
        /// Nullable, so an unset state can be told apart from an explicit INACTIVE, although both
        /// read back as INACTIVE.
        /// </summary>
        private Trigger.CurrentState? _current_state;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"current_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Trigger.CurrentState current_state
        {
            // Falls back to INACTIVE, the zero member, when nothing was set.
            get { return _current_state ?? Trigger.CurrentState.INACTIVE; }
            set { _current_state = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool current_stateSpecified
        {
            get { return _current_state != null; }
            // Setting true on an unset field stores INACTIVE explicitly, after which INACTIVE is
            // written as field 5.
            set { if (value == (_current_state== null)) _current_state = value ? this.current_state : (Trigger.CurrentState?)null; }
        }
        private bool ShouldSerializecurrent_state() { return current_stateSpecified; }
        private void Resetcurrent_state() { current_stateSpecified = false; }

        /// <summary>
        /// The on delay and the off delay travel as separate optional fields 6 and 7 with identical
        /// handling; this code fixes no unit for either.
        /// </summary>
        private int? _on_debounce_time;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"on_debounce_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int on_debounce_time
        {
            get { return _on_debounce_time ?? default(int); }
            set { _on_debounce_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool on_debounce_timeSpecified
        {
            get { return _on_debounce_time != null; }
            set { if (value == (_on_debounce_time== null)) _on_debounce_time = value ? this.on_debounce_time : (int?)null; }
        }
        private bool ShouldSerializeon_debounce_time() { return on_debounce_timeSpecified; }
        private void Reseton_debounce_time() { on_debounce_timeSpecified = false; }

        private int? _off_debounce_time;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"off_debounce_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int off_debounce_time
        {
            // An unset off delay reads as 0, exactly like a set 0, so logic that takes 0 as the
            // value cannot tell which case it got without off_debounce_timeSpecified.
            get { return _off_debounce_time ?? default(int); }
            set { _off_debounce_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool off_debounce_timeSpecified
        {
            get { return _off_debounce_time != null; }
            set { if (value == (_off_debounce_time== null)) _off_debounce_time = value ? this.off_debounce_time : (int?)null; }
        }
        private bool ShouldSerializeoff_debounce_time() { return off_debounce_timeSpecified; }
        private void Resetoff_debounce_time() { off_debounce_timeSpecified = false; }

        /// <summary>
        /// Lazily created store for fields this contract does not declare; it stays null until
        /// something asks for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. It hands creation and reuse to Extensible.GetExtensionObject, which updates
        /// the field through the ref.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        
            
        /// <summary>
        /// Enum values are the wire numbers, so renumbering members changes what previously stored
        /// states decode to.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"CurrentState")]
        public enum CurrentState
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"INACTIVE", Value=0)]
            INACTIVE = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ACTIVE", Value=1)]
            ACTIVE = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"IN_ACTIVE_DEBOUNCE", Value=2)]
            IN_ACTIVE_DEBOUNCE = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"IN_INACTIVE_DEBOUNCE", Value=3)]
            IN_INACTIVE_DEBOUNCE = 3
        }
    
        /// <summary>
        /// Values run from 0 to 11 with no gaps; MOTION, as 0, is also what an unassigned
        /// trigger_type holds.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TriggerType")]
        public enum TriggerType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"MOTION", Value=0)]
            MOTION = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"SENSOR", Value=1)]
            SENSOR = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CELL_JAMMING", Value=2)]
            CELL_JAMMING = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"MOVEMENT_DETECTION_STARTED", Value=3)]
            MOVEMENT_DETECTION_STARTED = 3,
            
            [global::ProtoBuf.ProtoEnum(Name=@"INTERVAL", Value=4)]
            INTERVAL = 4,
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNIT_STARTED", Value=5)]
            UNIT_STARTED = 5,
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNIT_STOPPED", Value=6)]
            UNIT_STOPPED = 6,
            
            [global::ProtoBuf.ProtoEnum(Name=@"PHONE_HOME_MODE_START", Value=7)]
            PHONE_HOME_MODE_START = 7,
            
            [global::ProtoBuf.ProtoEnum(Name=@"MODE_CHANGED", Value=8)]
            MODE_CHANGED = 8,
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNCONDITIONAL", Value=9)]
            UNCONDITIONAL = 9,
            
            [global::ProtoBuf.ProtoEnum(Name=@"GNSS_JAMMING", Value=10)]
            GNSS_JAMMING = 10,
            
            [global::ProtoBuf.ProtoEnum(Name=@"OUT_OF_COVERAGE", Value=11)]
            OUT_OF_COVERAGE = 11
        }
    
    }


    
    /// <summary>
    /// Holds bound_type and four independent sub-message slots; nothing in this class requires
    /// exactly one of single, cumulative, range or discrete to be set.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Threshold")]
    public class Threshold : global::ProtoBuf.IExtensible
    {
        public Threshold() {}
        
        /// <summary>
        /// No BoundType member has the value 0, so default(BoundType) would be an unnamed value,
        /// and the getter falls back to INSIDE instead.
        /// </summary>
        private Threshold.BoundType? _bound_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bound_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Threshold.BoundType bound_type
        {
            get { return _bound_type ?? Threshold.BoundType.INSIDE; }
            set { _bound_type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool bound_typeSpecified
        {
            get { return _bound_type != null; }
            // Setting true while unset stores INSIDE, the value 1, not 0.
            set { if (value == (_bound_type== null)) _bound_type = value ? this.bound_type : (Threshold.BoundType?)null; }
        }
        private bool ShouldSerializebound_type() { return bound_typeSpecified; }
        private void Resetbound_type() { bound_typeSpecified = false; }

        /// <summary>
        /// Each of fields 2 to 5 is null when absent, so a reader must null-check each one before
        /// use.
        /// </summary>
        private ThresholdSingleEvent _single = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"single", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ThresholdSingleEvent single
        {
            get { return _single; }
            set { _single = value; }
        }
        private ThresholdCumulativeEvent _cumulative = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cumulative", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ThresholdCumulativeEvent cumulative
        {
            get { return _cumulative; }
            set { _cumulative = value; }
        }
        private ThresholdRange _range = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"range", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ThresholdRange range
        {
            get { return _range; }
            set { _range = value; }
        }
        private ThresholdDiscrete _discrete = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"discrete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ThresholdDiscrete discrete
        {
            get { return _discrete; }
            set { _discrete = value; }
        }
        /// <summary>
        /// Unknown-field store, with the same lazy creation as in Trigger.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        
            
        /// <summary>
        /// Numbering starts at 1, which matches the INSIDE fallback in the getter above.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"BoundType")]
        public enum BoundType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"INSIDE", Value=1)]
            INSIDE = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"OUTSIDE", Value=2)]
            OUTSIDE = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"OVER", Value=3)]
            OVER = 3,
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNDER", Value=4)]
            UNDER = 4
        }
    
    }


    
    /// <summary>
    /// One limit pair plus a time value and a current reading, all optional ZigZag ints. It is used
    /// alone in Threshold.single and repeated in ThresholdRange.single.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ThresholdSingleEvent")]
    public class ThresholdSingleEvent : global::ProtoBuf.IExtensible
    {
        public ThresholdSingleEvent() {}
        
        /// <summary>
        /// high_limit and low_limit are independent: either may be absent, and this class does not
        /// compare them.
        /// </summary>
        private int? _high_limit;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"high_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int high_limit
        {
            // Returns 0 when absent, so test high_limitSpecified before treating the value as a
            // limit.
            get { return _high_limit ?? default(int); }
            set { _high_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool high_limitSpecified
        {
            get { return _high_limit != null; }
            set { if (value == (_high_limit== null)) _high_limit = value ? this.high_limit : (int?)null; }
        }
        private bool ShouldSerializehigh_limit() { return high_limitSpecified; }
        private void Resethigh_limit() { high_limitSpecified = false; }

        private int? _low_limit;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"low_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int low_limit
        {
            get { return _low_limit ?? default(int); }
            set { _low_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool low_limitSpecified
        {
            get { return _low_limit != null; }
            set { if (value == (_low_limit== null)) _low_limit = value ? this.low_limit : (int?)null; }
        }
        private bool ShouldSerializelow_limit() { return low_limitSpecified; }
        private void Resetlow_limit() { low_limitSpecified = false; }

        private int? _time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int time
        {
            get { return _time ?? default(int); }
            set { _time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeSpecified
        {
            get { return _time != null; }
            set { if (value == (_time== null)) _time = value ? this.time : (int?)null; }
        }
        private bool ShouldSerializetime() { return timeSpecified; }
        private void Resettime() { timeSpecified = false; }

        /// <summary>
        /// current_value is optional like the limits, and an unset value reads as 0.
        /// </summary>
        private int? _current_value;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"current_value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int current_value
        {
            get { return _current_value ?? default(int); }
            set { _current_value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool current_valueSpecified
        {
            get { return _current_value != null; }
            set { if (value == (_current_value== null)) _current_value = value ? this.current_value : (int?)null; }
        }
        private bool ShouldSerializecurrent_value() { return current_valueSpecified; }
        private void Resetcurrent_value() { current_valueSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    
    /// <summary>
    /// Cumulative variant that adds occurrence_limit and occurrences counters, a timestamp and a
    /// time_limit to the limit pair, as eight optional fields numbered 1 to 8.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ThresholdCumulativeEvent")]
    public class ThresholdCumulativeEvent : global::ProtoBuf.IExtensible
    {
        public ThresholdCumulativeEvent() {}
        
        private int? _high_limit;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"high_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int high_limit
        {
            get { return _high_limit ?? default(int); }
            set { _high_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool high_limitSpecified
        {
            get { return _high_limit != null; }
            set { if (value == (_high_limit== null)) _high_limit = value ? this.high_limit : (int?)null; }
        }
        private bool ShouldSerializehigh_limit() { return high_limitSpecified; }
        private void Resethigh_limit() { high_limitSpecified = false; }

        private int? _low_limit;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"low_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int low_limit
        {
            get { return _low_limit ?? default(int); }
            set { _low_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool low_limitSpecified
        {
            get { return _low_limit != null; }
            set { if (value == (_low_limit== null)) _low_limit = value ? this.low_limit : (int?)null; }
        }
        private bool ShouldSerializelow_limit() { return low_limitSpecified; }
        private void Resetlow_limit() { low_limitSpecified = false; }

        /// <summary>
        /// From field 3 on, numbering differs from ThresholdSingleEvent: here time is 5, there it
        /// is 3, so bytes of one type must not be parsed as the other.
        /// </summary>
        private int? _occurrence_limit;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"occurrence_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int occurrence_limit
        {
            get { return _occurrence_limit ?? default(int); }
            set { _occurrence_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool occurrence_limitSpecified
        {
            get { return _occurrence_limit != null; }
            set { if (value == (_occurrence_limit== null)) _occurrence_limit = value ? this.occurrence_limit : (int?)null; }
        }
        private bool ShouldSerializeoccurrence_limit() { return occurrence_limitSpecified; }
        private void Resetoccurrence_limit() { occurrence_limitSpecified = false; }

        /// <summary>
        /// occurrences and occurrence_limit can each be absent, and both read as 0 in that case.
        /// </summary>
        private int? _occurrences;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"occurrences", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int occurrences
        {
            get { return _occurrences ?? default(int); }
            set { _occurrences = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool occurrencesSpecified
        {
            get { return _occurrences != null; }
            set { if (value == (_occurrences== null)) _occurrences = value ? this.occurrences : (int?)null; }
        }
        private bool ShouldSerializeoccurrences() { return occurrencesSpecified; }
        private void Resetoccurrences() { occurrencesSpecified = false; }

        private int? _time;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int time
        {
            get { return _time ?? default(int); }
            set { _time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeSpecified
        {
            get { return _time != null; }
            set { if (value == (_time== null)) _time = value ? this.time : (int?)null; }
        }
        private bool ShouldSerializetime() { return timeSpecified; }
        private void Resettime() { timeSpecified = false; }

        private int? _current_value;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"current_value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int current_value
        {
            get { return _current_value ?? default(int); }
            set { _current_value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool current_valueSpecified
        {
            get { return _current_value != null; }
            set { if (value == (_current_value== null)) _current_value = value ? this.current_value : (int?)null; }
        }
        private bool ShouldSerializecurrent_value() { return current_valueSpecified; }
        private void Resetcurrent_value() { current_valueSpecified = false; }

        /// <summary>
        /// This timestamp is field 7 of this message and is separate from Trigger.timestamp; either
        /// can be set without the other.
        /// </summary>
        private int? _timestamp;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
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
            set { if (value == (_timestamp== null)) _timestamp = value ? this.timestamp : (int?)null; }
        }
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        private void Resettimestamp() { timestampSpecified = false; }

        /// <summary>
        /// New members must take numbers not used here (above 8 is free) so that data encoded
        /// earlier still decodes the same way.
        /// </summary>
        private int? _time_limit;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"time_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int time_limit
        {
            get { return _time_limit ?? default(int); }
            set { _time_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool time_limitSpecified
        {
            get { return _time_limit != null; }
            set { if (value == (_time_limit== null)) _time_limit = value ? this.time_limit : (int?)null; }
        }
        private bool ShouldSerializetime_limit() { return time_limitSpecified; }
        private void Resettime_limit() { time_limitSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    
    /// <summary>
    /// Holds only two lists, of single and cumulative events; it has no scalar fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ThresholdRange")]
    public class ThresholdRange : global::ProtoBuf.IExtensible
    {
        public ThresholdRange() {}
        

        /// <summary>
        /// Readonly and created here, so the list is never null. Deserialization appends decoded
        /// items to it, and callers add items rather than assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ThresholdSingleEvent> _single = new global::System.Collections.Generic.List<ThresholdSingleEvent>();
        /// <summary>
        /// No IsRequired or ShouldSerialize is involved: an empty list writes nothing, and each
        /// item is written as its own length-prefixed field 1 entry, in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"single", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ThresholdSingleEvent> single
        {
            get { return _single; }
        }
  
        /// <summary>
        /// Same appending rule for cumulative events under field 2; merging more data into an
        /// existing instance extends both lists rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ThresholdCumulativeEvent> _cumulative = new global::System.Collections.Generic.List<ThresholdCumulativeEvent>();
        [global::ProtoBuf.ProtoMember(2, Name=@"cumulative", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ThresholdCumulativeEvent> cumulative
        {
            get { return _cumulative; }
        }
  
        /// <summary>
        /// Keeps fields read from the wire that this class does not declare, so they are written
        /// back out when the instance is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
