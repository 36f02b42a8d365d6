/*
 * Supplies the device-specific hooks for the generic protobuf configuration interpreter: where the
 * profile comes from, where the Configure object sits in a message, which message type to build,
 * and which custom XML rule elements exist. On the write side it maps EventRule and
 * TriggerGroupRule elements; on the read side it maps TriggerGroupRule and
 * TriggerGroupEventNameRule. As a result the same TriggerGroupRule element yields a write rule in
 * one direction and a read rule in the other. The class is a lazily created singleton with a
 * private constructor.
 */
using System;
using System.Xml.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class TTGeoHawkConfigurationInterpreter : ProtobufConfigurationInterpreter<Rennerex.Devices.TTGeoHawk>
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        private static TTGeoHawkConfigurationInterpreter instance = null;
        private static readonly object instanceLock = new object();
        private static readonly object initLock = new object();

        public static TTGeoHawkConfigurationInterpreter Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each creating an
                // instance.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new TTGeoHawkConfigurationInterpreter();
                        }
                    }
                }
                return instance;
            }
        }

        private TTGeoHawkConfigurationInterpreter()
        {
        }

        protected override string GetProfile(Rennerex.Devices.TTGeoHawk deviceData)
        {
            return deviceData.RadioProfile;
        }

        protected override Configure GetConfigureObjectFromMessage(ProtobufMessage msg)
        {
            // Like the trigger rules, this reads only the first greylock, server and mode entry.
            return msg.device.greylock[0].server.mode[0].config;
        }

        protected override Type GetDeviceConfigureMessageType()
        {
            return typeof(GreylockConfiguration);
        }

        /// <summary>
        /// Because this is an iterator, new rule-type objects are created each time the sequence is
        /// enumerated.
        /// </summary>
        protected override IEnumerable<ProtobufConverter<Devices.TTGeoHawk>.ICustomRuleType> GetCustomRuleTypes()
        {
            yield return new EventRuleType();
            yield return new TriggerGroupRuleType();
        }

        protected override IEnumerable<ReadConverter<Devices.TTGeoHawk>.ICustomRuleType> GetCustomReadRuleTypes()
        {
            yield return new TriggerGroupReadRuleType();
            yield return new TriggerGroupEventNameRuleType();
        }

        #region Rule types

        protected internal class EventRuleType : ProtobufConverter<Devices.TTGeoHawk>.ICustomRuleType
        {
            public string XmlElements
            {
                get { return "EventRule"; }
            }

            public ProtobufConverter<Devices.TTGeoHawk>.ICustomRule GenerateRule(XElement xml)
            {
                return new EventRule(xml);
            }
        }
        protected internal class TriggerGroupRuleType : ProtobufConverter<Devices.TTGeoHawk>.ICustomRuleType
        {
            public string XmlElements
            {
                get { return "TriggerGroupRule"; }
            }

            public ProtobufConverter<Devices.TTGeoHawk>.ICustomRule GenerateRule(XElement xml)
            {
                // Each call builds a new rule, and its type, name, index and property attributes
                // are parsed in the BaseTriggerGroupRule constructor.
                return new TriggerGroupRule(xml);
            }
        }

        protected internal class TriggerGroupReadRuleType : ReadConverter<Devices.TTGeoHawk>.ICustomRuleType
        {
            public string XmlElements
            {
                get { return "TriggerGroupRule"; }
            }

            public ReadConverter<Devices.TTGeoHawk>.ICustomRule GenerateRule(XElement xml)
            {
                // Built from the same element name as TriggerGroupRuleType, but the result reads
                // trigger values into the device instead of writing them.
                return new TriggerGroupReadRule(xml);
            }
        }

        protected internal class TriggerGroupEventNameRuleType : ReadConverter<Devices.TTGeoHawk>.ICustomRuleType
        {
            public string XmlElements
            {
                get { return "TriggerGroupEventNameRule"; }
            }

            public ReadConverter<Devices.TTGeoHawk>.ICustomRule GenerateRule(XElement xml)
            {
                return new TriggerGroupEventNameRule(xml);
            }
        }

        #endregion
    }
}
