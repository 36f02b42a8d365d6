/*
 * Read rule that reports, as a number, which of several listed trigger-group names is present in a
 * stored configuration. The values attribute is a comma-separated list in which each name is
 * either exact or has a leading asterisk for a suffix match. Apply filters the first mode's groups
 * by type and name, then writes the position of the first listed value found among them into the
 * device property named by Location, converted to that property's type. When nothing matches, 0 is
 * written, which is the same result as a match on the first value.
 */
using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Devices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class TriggerGroupEventNameRule : BaseTriggerGroupRule, ReadConverter<Rennerex.Devices.TTGeoHawk>.ICustomRule
    {
        /// <summary>
        /// Key into the allConfigs dictionary passed to Apply; Location names the device property
        /// that receives the result.
        /// </summary>
        public string Mode { get; set; }
        public string Location { get; set; }
        public List<string> Values { get; private set; }
        public Delegate ReadValue { get; set; }
        public Type ExpressionObjectType => typeof(object);

        public TriggerGroupEventNameRule(XElement definition) : base(definition)
        {
            Values = new List<string>();
            XAttribute elem = definition.Attribute("values");

            if (elem != null && !String.IsNullOrEmpty(elem.Value))
            {
                // Entries are not trimmed, so "a, b" yields " b" with a leading space, which then
                // has to match exactly.
                string[] unpacked = elem.Value.Split(",".ToCharArray());
                Values.AddRange(unpacked);
            }
        }

        public void Apply(Rennerex.Devices.TTGeoHawk deviceData, Dictionary<string, ProtobufMessage> allConfigs)
        {
            if (allConfigs.ContainsKey(Mode))
            {
                var deviceProperty = typeof(Rennerex.Devices.TTGeoHawk).GetProperty(Location);
                var protoMessage = allConfigs[Mode];
                if (protoMessage != null)
                {
                    var mode = protoMessage.device.greylock[0].server.mode[0];
                    IEnumerable<TriggerGroup> triggerGroups;

                    switch (TriggerType)
                    {
                        case TriggerGroupType.Mode: triggerGroups = mode.mode_trigger_groups; break;
                        case TriggerGroupType.Event: triggerGroups = mode.event_trigger_groups; break;
                        default: triggerGroups = mode.mode_trigger_groups.Concat(mode.event_trigger_groups); break;
                    }


                    IEnumerable<TriggerGroup> candidates;
                    // Unlike GetTargetSite, a missing or empty name applies no name filter at all.
                    if (string.IsNullOrEmpty(TriggerName))
                    {
                        candidates = triggerGroups;
                    }
                    else if (TriggerName.EndsWith("*"))
                    {
                        string wcPrefix = TriggerName.Substring(0, TriggerName.Length - 1);
                        // candidates is lazy, so the filter is evaluated again on each HasMatch
                        // call.
                        candidates = triggerGroups.Where(x => x.name.StartsWith(wcPrefix));
                    }
                    else
                    {
                        candidates = triggerGroups.Where(x => x.name == TriggerName);
                    }

                    // Example: with values "Off,*Low,*High" and a candidate group named
                    // "ZoneHigh", "Off" and "*Low" miss and "*High" matches, so 2 is written.
                    int selection = 0;
                    for (int i = 0; i < Values.Count; i++)
                    {
                        if (HasMatch(Values[i], candidates))
                        {
                            selection = i;
                            break;
                        }
                    }

                    object converted = ProtobufConfigurationInterpreter<Rennerex.Devices.TTGeoHawk>.ConvertToTargetType(selection, deviceProperty.PropertyType);
                    deviceProperty.SetValue(deviceData, converted, null);
                }
            }
        }   

        private static bool HasMatch(string currentValue, IEnumerable<TriggerGroup> triggerGroupCandidates)
        {
            // A leading asterisk means a suffix match, the mirror of the prefix match used for a
            // trailing asterisk in TriggerName.
            if (currentValue.StartsWith("*"))
            {
                string suffix = currentValue.Substring(1);
                return (triggerGroupCandidates.Any(x => x.name.EndsWith(suffix)));
            }
            else
            {
                return (triggerGroupCandidates.Any(x => x.name == currentValue));
            }
        }
    }
}
