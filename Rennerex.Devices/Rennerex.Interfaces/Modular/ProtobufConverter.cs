/*
 * Builds one protobuf configuration message from device data, as described by a single Converter
 * element of an XML profile. The constructor reads the base message text and compiles each rule's
 * applies test and value expression; expressions see the device data as Config. Apply starts from
 * the base message and maps each configure field to the serialized configuration entry that
 * already sets it. It then writes each applicable rule's value into that entry, or into a newly
 * appended one. Custom rules, built by supplied rule types from other element names, run
 * afterwards against the whole message, and any rule that fails is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.protobuf;
using System.Xml.Linq;
using Rennerex.Devices;
using System.Linq.Expressions;
using DynamicExpression = System.Linq.Dynamic.Core.DynamicExpressionParser;
using Rennerex.Protobuf;
using System.Reflection;

namespace Rennerex.Interfaces.Modular
{
    /// <summary>
    /// Interprets values between xml profiles and protobuf messages.
    /// Converts wdoc sensor configuration
    /// </summary>
    /// <typeparam name="T">The type of data which should be used to configure protobufs.</typeparam>
    internal class ProtobufConverter<T> : BaseConverter where T : AbstractTemptale
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// Defines a single rule set as specified in an xml profile.
        /// </summary>
        private class Rule
        {
            /// <summary>
            /// The configure property to set, optionally followed by a bit index such as Flags[3].
            /// </summary>
            public string Location { get; internal set; }
            /// <summary>
            /// Both delegates are compiled from profile text; a missing or blank applies attribute
            /// yields a test that is always true.
            /// </summary>
            public Func<T, bool> Applies { get; internal set; }
            public Func<T, object> GetValue { get; internal set; }
        }

        /// <summary>
        /// Test from the Converter element's own applies attribute; GetProtobufsForData calls Apply
        /// only when it returns true.
        /// </summary>
        internal Func<T, bool> Applies { get; private set; }
        private List<Rule> rules = new List<Rule>();
        private List<ICustomRule> customRules = new List<ICustomRule>();
        /// <summary>
        /// Kept as text and deserialized anew at the start of every Apply.
        /// </summary>
        private string baseMessage;

        public ProtobufConverter(XElement xml, IEnumerable<ICustomRuleType> customRuleTypes)
        {
            // A Converter element without a BaseMessage child makes Element return null, so the
            // constructor throws here.
            baseMessage = xml.Element("BaseMessage").Value.Trim();
            XAttribute appliesAttribute = xml.Attribute("applies");
            Applies = ProcessAppliesRule(appliesAttribute);
            foreach (XElement e in xml.Elements("Rule"))
            {
                Rule r = new Rule();
                r.Location = ReadAttribute("location", e);
                appliesAttribute = e.Attribute("applies");
                r.Applies = ProcessAppliesRule(appliesAttribute);
                // The element's text is the value expression; blank text gives a function
                // returning null.
                r.GetValue = InterpretFunction<object>(e.Value);
                rules.Add(r);
            }

            // Each custom rule type claims the elements with its XmlElements name, and the rule it
            // generates gets its applies test and value function here, compiled the same way as a
            // standard rule's.
            foreach (ICustomRuleType crt in customRuleTypes)
            {
                foreach (XElement e in xml.Elements(crt.XmlElements))
                {
                    ICustomRule cr = crt.GenerateRule(e);
                    appliesAttribute = e.Attribute("applies");
                    cr.Applies = ProcessAppliesRule(appliesAttribute);
                    cr.GetValue = InterpretFunction<object>(e.Value);
                    customRules.Add(cr);
                }
            }
        }

        private static Func<T, R> InterpretFunction<R>(string functionText)
        {
            // Blank text gives a function returning default(R), which is null for object.
            if (string.IsNullOrEmpty(functionText.Trim()))
                return (t) => { return default(R); };
            // Profile expressions refer to the device data by the name Config.
            var configExpr = Expression.Parameter(typeof(T), "Config");
            // Parsing and compiling happen at construction, so a syntax error in the profile
            // throws from the constructor rather than from Apply.
            return (Func<T, R>)DynamicExpression.ParseLambda(new ParameterExpression[] { configExpr }, typeof(R), functionText.Trim()).Compile();
        }

        private static Func<T, bool> ProcessAppliesRule(XAttribute attr)
        {
            if (attr == null || string.IsNullOrEmpty(attr.Value.Trim()))
                return (a) => { return true; };
            return InterpretFunction<bool>(attr.Value);
        }

        private static byte[] WriteProtobufConfig(object val, string protobufLocation, object configObject)
        {
            //if the protobufLocation ends in [#], we must split it out so that the location and object are seperated
            int bits = -1;
            // A location such as Flags[3] splits into property Flags and bit 3; a non-numeric
            // index leaves bits at -1, but the name is still cut before the bracket.
            if (protobufLocation.Contains('[') && protobufLocation.EndsWith("]"))
            {
                int pos = protobufLocation.LastIndexOf('[');
                string bitString = protobufLocation.Substring(pos + 1);
                bitString = bitString.Substring(0, bitString.Length - 1);
                if (!int.TryParse(bitString, out bits))
                    bits = -1;
                protobufLocation = protobufLocation.Substring(0, pos);
            }

            // If the configure type has no such property, pi is null and the next access throws;
            // Apply catches and logs that for the rule.
            PropertyInfo pi = configObject.GetType().GetProperty(protobufLocation);
            if (bits >= 0)
            {
                object current = pi.GetValue(configObject, null);
                // An unset current value counts as 0, and a bool becomes 1 or 0 before shifting,
                // e.g. true at bit 3 gives newVal 8.
                ulong currVal = current == null ? 0 : Convert.ToUInt64(current);
                ulong newVal = val is bool ? (Convert.ToBoolean(val) ? (uint)1 : (uint)0) : Convert.ToUInt64(val);

                newVal <<= bits;

                // Clears only the bit at position bits, then ORs in the shifted value and converts
                // back to the property's type, e.g. current 0b0101 with false at bit 2 gives
                // 0b0001; a value wider than one bit is ORed over higher bits that were not
                // cleared.
                object convertedVal = ConvertToTargetType(currVal & ~(uint)(1 << bits) | newVal, pi.PropertyType);
                pi.SetValue(configObject, convertedVal, null);
            }
            else
            {
                object convertedVal = ConvertToTargetType(val, pi.PropertyType);
                pi.SetValue(configObject, convertedVal, null);
            }
            // The whole configure object is serialized again, and Apply replaces or appends the
            // entire entry with these bytes.
            return ProtobufUtil.SerializeToBytes(configObject);
        }

        /// <summary>
        /// Handles the Apply method.
        /// </summary>
        /// <param name="deviceData">The device data to use for the converter.</param>
        /// <param name="configureType">The type of the configure object.</param>
        /// <param name="configExtractor">The function which handles the extraction of a merge or main configure from a message.</param>
        /// <returns>The protobuf message if processed successfully.</returns>
        public ProtobufMessage Apply(T deviceData, Type configureType, Func<ProtobufMessage, Configure> configExtractor)
        {
            // Every call starts from the profile's base message, so rules always apply on top of
            // the same starting content.
            ProtobufMessage message = ProtobufUtil.DeserializeModern(baseMessage);

            Configure configMsg = configExtractor(message);
            // Maps a configure property name to the index of the entry whose matching boolean
            // XSpecified property is true; if several entries set one field, the last index wins.
            Dictionary<string, int> indices = new Dictionary<string, int>();

            for (int i = 0; i < configMsg.configuration.Count; i++)
            {
                byte[] cfg = configMsg.configuration[i];
                object protoConf = ProtobufUtil.DeserializeFromBytes(configureType, cfg);
                //loop through the properties, and record the 'Specified' ones
                foreach (PropertyInfo pi in configureType.GetProperties())
                {
                    if (pi.Name.EndsWith("Specified") && pi.PropertyType == typeof(bool) && (bool)pi.GetValue(protoConf, null))
                    {
                        PropertyInfo actualPi = configureType.GetProperty(pi.Name.Substring(0, pi.Name.Length - "Specified".Length));
                        if (actualPi != null)
                            indices[actualPi.Name] = i;
                    }
                }
            }

            foreach (Rule r in rules)
            {
                try
                {
                    //true/false for applying the configuration value
                    if (r.Applies(deviceData))
                    {
                        object value = r.GetValue(deviceData);

                        // The bit index is dropped for the lookup, so Flags[0] and Flags[3] both
                        // target the entry that holds Flags.
                        string baseLoc = r.Location.Contains('[') ? r.Location.Substring(0, r.Location.LastIndexOf('[')) : r.Location;

                        object configObject;
                        //we need to find which send configure this rule is talking about
                        //if it is an existing config, we get the object from the config property of configMsg
                        int actualIndex = indices.ContainsKey(baseLoc) ? indices[baseLoc] : -1;
                        // An existing entry is deserialized and edited so its other fields
                        // survive; otherwise a blank configure object is created, holding only
                        // this rule's field.
                        if (actualIndex >= 0 && actualIndex < configMsg.configuration.Count)
                        {
                            byte[] cfg = configMsg.configuration[actualIndex];
                            configObject = ProtobufUtil.DeserializeFromBytes(configureType, cfg);
                        }
                        //or if it is not a property of any existing send configure message we need to generate a new one
                        else
                        {
                            configObject = Activator.CreateInstance(configureType);
                        }

                        byte[] newConfigBytes = WriteProtobufConfig(value, r.Location, configObject);

                        if (actualIndex >= 0 && actualIndex < configMsg.configuration.Count)
                            configMsg.configuration[actualIndex] = newConfigBytes;
                        else
                        {
                            // The new entry is indexed under its base location, so later rules for
                            // the same property, such as its other bits, edit this entry instead
                            // of adding another; each property not found gets its own entry.
                            configMsg.configuration.Add(newConfigBytes);
                            indices[baseLoc] = configMsg.configuration.Count - 1;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures from the expression, a missing property or a conversion are logged
                    // at trace level and the loop goes on, so the message carries whatever rules
                    // succeeded.
                    logger.Trace("ProtobufConfigurationInterpreter could not apply rule [" + r.Location+ "].", e);
                }
            }

            // Custom rules run after all standard rules and act on the whole message, not on one
            // configuration entry.
            foreach (ICustomRule cr in customRules)
            {
                try
                {
                    if (cr.Applies(deviceData))
                    {
                        object value = cr.GetValue(deviceData);
                        cr.Apply(message, value);
                    }
                }
                catch (Exception e)
                {
                    logger.Trace("ProtobufConfigurationInterpreter could not apply custom rule.", e);
                }
            }
            return message;
        }

        internal interface ICustomRuleType
        {
            /// <summary>
            /// Element name passed to xml.Elements, so each rule type handles one element name in
            /// the Converter element.
            /// </summary>
            string XmlElements { get; }
            ICustomRule GenerateRule(XElement xml);
        }

        internal interface ICustomRule
        {
            /// <summary>
            /// Applies and GetValue are assigned by the ProtobufConverter constructor after
            /// GenerateRule returns.
            /// </summary>
            Func<T, bool> Applies { get; set; }
            Func<T, object> GetValue { get; set; }
            void Apply(ProtobufMessage proto, object value);
        }
    }
}
