/*
 * Write rule that appends a predefined event trigger group to the first mode's event trigger
 * groups; the group is stored in the XML base attribute as a base64-encoded serialized
 * TriggerGroup. The value passed to Apply is ignored, and when the base attribute is absent
 * nothing is added.
 */
using System;
using System.Xml.Linq;
using System.Linq.Expressions;

using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Protobuf;
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class EventRule : ProtobufConverter<Devices.TTGeoHawk>.ICustomRule
    {
        public Func<Devices.TTGeoHawk, bool> Applies { get; set; }
        public Func<Devices.TTGeoHawk, object> GetValue { get; set; }
        public string BaseDefinition { get; private set; }

        public void Apply(ProtobufMessage proto, object value)
        {
            Mode mode = proto.device.greylock[0].server.mode[0];

            if ((mode != null) && (!string.IsNullOrEmpty(BaseDefinition)))
            {
                // Convert.FromBase64String throws FormatException on malformed text, and nothing
                // here catches it.
                byte[] data = Convert.FromBase64String(BaseDefinition);
                TriggerGroup baseTriggerGroup = (TriggerGroup)ProtobufUtil.DeserializeFromBytes(typeof(TriggerGroup), data);
                // Each call appends a newly deserialized group, so applying the rule twice to one
                // message adds two groups.
                mode.event_trigger_groups.Add(baseTriggerGroup);
            }
        }

        public EventRule(XElement definition)
        {
            XAttribute elem = definition.Attribute("base");

            if (elem != null)
            {
                BaseDefinition = elem.Value;
            }
        }
    }
}
