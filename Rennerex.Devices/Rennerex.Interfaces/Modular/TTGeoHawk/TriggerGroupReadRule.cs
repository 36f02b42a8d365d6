/*
 * Read rule that copies one trigger field from a stored configuration into a device property.
 * Apply takes the message stored under Mode, resolves the trigger and property path through
 * GetTargetSite, reads the value, and passes it through the ReadValue delegate. The result is then
 * converted to the type of the device property named by Location.
 */
using System;
using System.Xml.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Reflection;

using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Protobuf;
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class TriggerGroupReadRule : BaseTriggerGroupRule, ReadConverter<Rennerex.Devices.TTGeoHawk>.ICustomRule
    {
        public string Mode { get; set; }
        public string Location { get; set; }

        public Delegate ReadValue { get; set; }
        public Type ExpressionObjectType { get; private set; }

        public TriggerGroupReadRule(XElement definition) : base(definition)
        {
            // Worked out from the property path alone, before any message exists, this gives the
            // declared type of the value that GetValue later hands to ReadValue.
            ExpressionObjectType = ReflectionTargetSite.FindObjectType(TriggerProperty);
        }

        public void Apply(Rennerex.Devices.TTGeoHawk deviceData, Dictionary<string, ProtobufMessage> allConfigs)
        {
            if (allConfigs.ContainsKey(Mode))
            {
                ProtobufMessage msg = allConfigs[Mode];
                BaseTriggerGroupRule.ReflectionTargetSite site = GetTargetSite(msg);

                if (site != null)
                {
                    PropertyInfo deviceProperty = typeof(Rennerex.Devices.TTGeoHawk).GetProperty(Location);

                    object protoValue = site.GetValue();

                    // A null value, including one from an out-of-range list index, leaves the
                    // device property unchanged.
                    if (protoValue != null)
                    {
                        object readValue = ReadValue.DynamicInvoke(protoValue);
                        readValue = Rennerex.Interfaces.Modular.ProtobufConfigurationInterpreter<Devices.TTGeoHawk>.ConvertToTargetType(readValue, deviceProperty.PropertyType);
                        deviceProperty.SetValue(deviceData, readValue, null);
                    }
                }
            }
        }
    }
}
