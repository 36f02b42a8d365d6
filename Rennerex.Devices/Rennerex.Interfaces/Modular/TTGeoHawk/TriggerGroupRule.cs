/*
 * Write rule that stores a value into the trigger field named by the XML property path, using
 * GetTargetSite to find it in the first mode of the outgoing message; when no trigger is found,
 * the value is dropped without an error.
 */
using System.Xml.Linq;
using System.Linq.Expressions;

using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Protobuf;
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class TriggerGroupRule : BaseTriggerGroupRule, ProtobufConverter<Devices.TTGeoHawk>.ICustomRule
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public void Apply(ProtobufMessage proto, object value)
        {
            ReflectionTargetSite site = GetTargetSite(proto);
            if (site != null)
            {
                site.SetValue(value);
            }
        }

        public TriggerGroupRule(XElement definition) : base(definition)
        {
        }
    }
}
