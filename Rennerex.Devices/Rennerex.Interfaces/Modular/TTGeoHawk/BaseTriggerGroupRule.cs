/*
 * Locates a single trigger inside a protobuf device configuration and exposes one of its fields
 * for reading or writing through reflection. The constructor reads the type, name, triggerIndex
 * and property attributes from an XML rule definition. GetTargetSite uses the first three to pick
 * a trigger group from the message's first mode and a trigger within it by index, then passes the
 * property path and that trigger to ReflectionTargetSite. ReflectionTargetSite walks the dotted
 * path once when it is built and keeps the owning object, the final property and an optional list
 * index; SetValue and GetValue then work from those fields. FindObjectType walks the same path
 * over declared types only, starting from Trigger, so it needs no message.
 */
using System;
using System.Xml.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;

using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Protobuf;
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    /// <summary>
    /// Base for the write rule and both read rules; each subclass adds its own Apply and reuses the
    /// parsed attributes.
    /// </summary>
    internal abstract class BaseTriggerGroupRule
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// With Unknown, groups are searched in mode groups first and then event groups.
        /// </summary>
        public enum TriggerGroupType { Unknown, Mode, Event };

        public Func<Devices.TTGeoHawk, bool> Applies { get; set; }
        public Func<Devices.TTGeoHawk, object> GetValue { get; set; }
        public TriggerGroupType TriggerType { get; private set; }
        public string TriggerName { get; private set; }
        public int TriggerIndex { get; private set; }
        public string TriggerProperty { get; private set; }

        public BaseTriggerGroupRule(XElement definition)
        {
            // Set first so that a missing or unparseable type attribute leaves Unknown.
            TriggerType = TriggerGroupType.Unknown;
            XAttribute elem = definition.Attribute("type");
            if (elem != null)
            {
                try
                {
                    // The parse ignores case, so "event" and "EVENT" both give Event; Enum.Parse
                    // also accepts numeric strings, so "1" gives Mode.
                    TriggerType = (TriggerGroupType)Enum.Parse(typeof(TriggerGroupType), elem.Value, true);
                }
                catch (Exception)
                {
                    // default to unknown
                }
            }

            XAttribute name = definition.Attribute("name");
            if (name != null)
            {
                TriggerName = name.Value;
            }

            // TriggerIndex stays 0 when the attribute is missing or not an integer, so such a rule
            // addresses the first trigger.
            XAttribute idx = definition.Attribute("triggerIndex");

            int n;
            if ((idx != null) && int.TryParse(idx.Value, out n))
            {
                TriggerIndex = n;
            }

            XAttribute prop = definition.Attribute("property");

            if (prop != null)
            {
                TriggerProperty = prop.Value;
            }
        }

        /// <summary>
        /// Returns null when the mode is null, when no group matches, or when the group has no
        /// trigger at TriggerIndex; only the missing-group case is logged.
        /// </summary>
        protected ReflectionTargetSite GetTargetSite(ProtobufMessage proto)
        {
            // Only the first greylock entry, its server and that server's first mode are searched.
            Mode mode = proto.device.greylock[0].server.mode[0];
            if (mode != null)
            {
                IEnumerable<TriggerGroup> groups;
                switch (TriggerType)
                {
                    case TriggerGroupType.Mode: groups = mode.mode_trigger_groups; break;
                    case TriggerGroupType.Event: groups = mode.event_trigger_groups; break;
                    // Because mode groups come first, a name found in both lists resolves to the
                    // mode group.
                    default: groups = mode.mode_trigger_groups.Concat(mode.event_trigger_groups); break;
                }
                TriggerGroup group;
                // A trailing asterisk is a prefix wildcard: "Zone*" picks the first group, in list
                // order, whose name starts with "Zone".
                if (TriggerName.EndsWith("*"))
                {
                    string wcPrefix = TriggerName.Substring(0, TriggerName.Length - 1);
                    group = groups.Where(x => x.name.StartsWith(wcPrefix)).FirstOrDefault();
                }
                else
                {
                    group = groups.Where(x => x.name == TriggerName).FirstOrDefault();
                }
                if (group != null)
                {
                    // find trigger
                    if (group.triggers.Count > TriggerIndex)
                    {
                        // Zero-based index; an index past the end falls through to return null
                        // without logging.
                        Trigger trigger = group.triggers[TriggerIndex];

                        // apply rule to trigger
                        return new ReflectionTargetSite(TriggerProperty, trigger);
                    }
                }
                else
                {
                    BaseTriggerGroupRule.logger.Debug("Could not find trigger group with name [" + TriggerName + "]");
                }
            }

            return null;
        }

        /// <summary>
        /// Holds the object that owns the last path segment, plus that segment's PropertyInfo and
        /// list index, so that reads and writes go to the object found inside the message.
        /// </summary>
        public class ReflectionTargetSite
        {
            readonly static char[] SPLIT_CHAR = ".".ToCharArray();

            private object target;
            private PropertyInfo property;
            /// <summary>
            /// -1 means the last segment had no [n] suffix.
            /// </summary>
            private int index = -1; // default

            /// <summary>
            /// Example: for path "a.b[2].c" on a trigger, "a" moves target to trigger.a, "b[2]"
            /// moves it to trigger.a.b and then to element 2 of that list, and "c" is the last
            /// segment, so property becomes c, target stays on that element and index is -1.
            /// </summary>
            public ReflectionTargetSite(string path, object root)
            {
                target = root;
                string[] segments = path.Split(SPLIT_CHAR, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < segments.Length; i++)
                {
                    string segment = segments[i];
                    int idx = segment.LastIndexOf('[');
                    // idx > 0 requires a name before the bracket, so a segment such as "[2]" on
                    // its own is not treated as indexed.
                    if ((idx > 0) && segment.EndsWith("]"))
                    {
                        string s = segment.Substring(idx + 1);
                        // For "values[3]" this leaves "3"; int.Parse throws on anything that is
                        // not numeric.
                        s = s.Substring(0, s.Length - 1);
                        index = int.Parse(s);
                        segment = segment.Substring(0, idx);
                    }
                    else
                    {
                        // Reset for each segment, so only the last segment's index survives in the
                        // field.
                        index = -1;
                    }

                    property = target.GetType().GetProperty(segment);

                    // The last segment is not read: target stays on its owner so that SetValue can
                    // assign into it.
                    if (i < segments.Length - 1)
                    {
                        target = property.GetValue(target, null);

                        // index specified, target property is an array
                        // apply index to target
                        if (index >= 0)
                        {
                            IList arr = (IList)target;
                            target = arr[index];
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the declared type that GetValue would yield for the path; for an indexed
            /// segment it takes the first generic argument of the property type, so "b[2]" on a
            /// List&lt;T&gt; property gives T.
            /// </summary>
            public static Type FindObjectType(string path)
            {
                Type type = typeof(Trigger);
                string[] segments = path.Split(SPLIT_CHAR, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in segments)
                {
                    string segment = s;
                    int idx = segment.LastIndexOf('[');
                    if ((idx > 0) && segment.EndsWith("]"))
                    {
                        string i = segment.Substring(idx + 1);
                        i = i.Substring(0, i.Length - 1);
                        segment = segment.Substring(0, idx);
                        type = type.GetProperty(segment).PropertyType.GetGenericArguments()[0];
                    }
                    else
                    {
                        type = type.GetProperty(segment).PropertyType;
                    }
                }

                return type;
            }

            /// <summary>
            /// With an index, the list element is replaced in place; without one, the value is
            /// converted to the property's type and assigned on the owning object.
            /// </summary>
            public void SetValue(object value)
            {
                if (index >= 0)
                {
                    // determine if list or array
                    IList arr = (IList)property.GetValue(target, null);
                    // A generic list has an element type to convert to; an array has no generic
                    // arguments, so it gets the value unconverted.
                    if (arr.GetType().GetGenericArguments().FirstOrDefault() != null)
                    {
                        object converted = ProtobufConfigurationInterpreter<Devices.TTGeoHawk>.ConvertToTargetType(value, arr.GetType().GetGenericArguments().First());
                        arr[index] = converted;
                    }
                    else
                    {
                        // literally an array of something
                        arr[index] = value;
                    }
                }
                else
                {
                    object converted = ProtobufConfigurationInterpreter<Devices.TTGeoHawk>.ConvertToTargetType(value, property.PropertyType);
                    property.SetValue(target, converted, null);
                }
            }

            /// <summary>
            /// An out-of-range index gives null instead of throwing; with no property, which
            /// happens for an empty path, the root object itself is returned.
            /// </summary>
            public object GetValue()
            {
                if (property != null)
                {
                    if (index >= 0)
                    {
                        IList l = (IList)property.GetValue(target, null);
                        if (index < l.Count)
                        {
                            return l[index];
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return property.GetValue(target, null);
                    }
                }

                return target;
            }
        }
    }
}
