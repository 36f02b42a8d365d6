/*
 * Reads device data out of protobuf configuration messages, following rules declared in an xml
 * profile. The constructor turns each "Rule" element into a predicate and a setter, both compiled
 * from dynamic LINQ expressions. It turns each element matched by a custom rule type into an
 * ICustomRule that carries its own compiled expression. Apply runs the plain rules against the
 * Configure stored under each rule's mode, then runs every custom rule against the full message
 * dictionary. A rule that throws is logged at trace level and skipped, and the remaining rules
 * still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.protobuf;
using System.Xml.Linq;
using Rennerex.Devices;
using System.Reflection;
using System.Linq.Expressions;
using DynamicExpression = System.Linq.Dynamic.Core.DynamicExpressionParser;
using Rennerex.Protobuf;

namespace Rennerex.Interfaces.Modular
{
    /// <summary>
    /// Interprets values between the xml profiles and protobuf messages
    /// This processes wdoc sensor configuration
    /// and matches it to sensor information we need from our devices. 
    /// </summary>
    /// <typeparam name="T">The type of data which should be populated from protobufs.</typeparam>
    internal class ReadConverter<T> : BaseConverter where T : AbstractTemptale
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// Defines a single rule set as specified in an xml profile.
        /// </summary>
        internal class Rule
        {
            public string Location { get; internal set; }
            /// <summary>
            /// Predicate on the Configure selected by Mode. When the profile gives no usable
            /// "applies" attribute, it returns true for every input.
            /// </summary>
            public Func<Configure, bool> Applies { get; internal set; }
            public string Mode { get; internal set; }
            /// <summary>
            /// Evaluates the element's expression and writes the result into the property of T
            /// named by Location.
            /// </summary>
            public Action<T, Configure> ReadValue { get; internal set; }
        }

        public IEnumerable<Rule> Rules { get { return rules; } }

        private List<Rule> rules = new List<Rule>();
        private List<ICustomRule> customRules = new List<ICustomRule>();

        /// <summary>
        /// configureType must be the protobuf class that the expressions are parsed against, and
        /// its "Specified" flags drive the merge. Expressions are parsed and compiled here, so
        /// malformed expression text throws from the constructor rather than from Apply.
        /// </summary>
        public ReadConverter(XElement xml, Type configureType, IEnumerable<ICustomRuleType> customRuleTypes)
        {
            foreach (XElement e in xml.Elements("Rule"))
            {
                Rule r = new Rule();
                r.Location = ReadAttribute("location", e);
                r.Mode = ReadAttribute("mode", e);
                XAttribute appliesAttribute = e.Attribute("applies");
                r.Applies = ProcessAppliesRule(appliesAttribute, configureType);
                r.ReadValue = InterpretAction(e.Value, r.Location, configureType);
                rules.Add(r);
            }

            foreach (ICustomRuleType crt in customRuleTypes)
            {
                foreach (XElement e in xml.Elements(crt.XmlElements))
                {
                    ICustomRule cr = crt.GenerateRule(e);
                    cr.Location = ReadAttribute("location", e);
                    cr.Mode = ReadAttribute("mode", e);
                    // A custom element with empty text gets a null read delegate; how that is
                    // handled is left to the rule's own Apply.
                    if (string.IsNullOrEmpty(e.Value))
                        cr.ReadValue = null;
                    else
                        cr.ReadValue = InterpretExpression(e.Value, cr.ExpressionObjectType);
                    customRules.Add(cr);
                }
            }
        }

        /// <summary>
        /// Handles the Apply method.
        /// </summary>
        /// <param name="deviceData">The device to apply the conversions to.</param>
        /// <param name="configureType">The type of the configure object.</param>
        /// <param name="configsAndNames">The Dictionary of the configure and names.</param>
        /// <param name="allConfigs">The Dictionary of the protobuf messages and names.</param>
        public void Apply(T deviceData, Type configureType, Dictionary<string, Configure> configsAndNames, Dictionary<string, ProtobufMessage> allConfigs)
        {
            foreach (Rule r in rules)
            {
                try
                {
                    // A rule whose mode has no entry in configsAndNames is skipped without
                    // logging, and Applies is evaluated only when the mode is present.
                    if (configsAndNames.ContainsKey(r.Mode) && r.Applies(configsAndNames[r.Mode]))
                    {
                        r.ReadValue(deviceData, configsAndNames[r.Mode]); 
                    }
                }
                catch (Exception e)
                {
                    logger.Trace("ProtobufConfigurationInterpreter could not apply read rule [" + r.Location + "].", e);
                }
            }

            // Custom rules run after all plain rules, so they can see properties those rules have
            // already set. They receive the whole message dictionary rather than the Configure of
            // a single mode.
            foreach (ICustomRule cr in customRules)
            {
                try
                {
                    cr.Apply(deviceData, allConfigs);
                }
                catch (Exception e)
                {
                    logger.Trace("ProtobufConfigurationInterpreter could not apply custom read rule [" + cr.Location + "].", e);
                }
            }
        }

        /// <summary>
        /// Handles the ProcessAppliesRule method.
        /// </summary>
        /// <param name="attr">The XML attribute.</param>
        /// <param name="configureType">The type of the configure object.</param>
        /// <returns>The rule to apply.</returns>
        private static Func<Configure, bool> ProcessAppliesRule(XAttribute attr, Type configureType)
        {
            // An absent attribute, or one that is only whitespace, makes the rule always apply.
            if (attr == null || string.IsNullOrEmpty(attr.Value.Trim()))
                return (c) => { return true; };
            var expr = Expression.Parameter(configureType, "Proto");
            // The expression text refers to the configure object as "Proto" and must yield a bool.
            // Member names are resolved against configureType when the profile is loaded.
            LambdaExpression le = DynamicExpression.ParseLambda(new ParameterExpression[] { expr }, typeof(bool), attr.Value.Trim());
            Delegate d = le.Compile();
            return (r) =>
            {
                object proto = MergeDecompiledProtobuf(r.configuration, configureType);
                // DynamicInvoke returns the boolean boxed as an object, which Convert.ToBoolean
                // turns back into a bool.
                return Convert.ToBoolean(d.DynamicInvoke(proto));
            };
        }

        private static Delegate InterpretExpression(string functionText, Type configureType)
        {
            var configExpr = Expression.Parameter(configureType, "Proto");
            // The result type is object, so an expression of any type parses. Conversion to the
            // destination type happens later, in ConvertToTargetType.
            return DynamicExpression.ParseLambda(new ParameterExpression[] { configExpr }, typeof(object), functionText.Trim()).Compile();
        }

        private static Action<T, Configure> InterpretAction(string functionText, string propertyName, Type configureType)
        {
            Delegate d = InterpretExpression(functionText, configureType);            
            // Location must name a public property of T, and this lookup is case-sensitive.
            PropertyInfo pi = typeof(T).GetProperty(propertyName);

            return (t, r) => 
            {
                object proto = MergeDecompiledProtobuf(r.configuration, configureType);
                object value = d.DynamicInvoke(proto);
                // Reflection's SetValue does not coerce types, so the value is first converted to
                // the property's declared type.
                value = ProtobufConfigurationInterpreter<T>.ConvertToTargetType(value, pi.PropertyType);
                pi.SetValue(t, value, null);
                return;
            };
        }

        /// <summary>
        /// Builds a fresh configure instance and copies in, from each serialized message, only the
        /// fields whose "Specified" flag is true in that message. Messages are applied in order, so
        /// later ones overwrite earlier ones. For example, if the first and third arrays both
        /// specify a field, the third array's value wins. Fields that no message specifies keep the
        /// new instance's defaults.
        /// </summary>
        private static object MergeDecompiledProtobuf(IEnumerable<byte[]> compiledProtos, Type configureType)
        {
            object ret = Activator.CreateInstance(configureType);
            foreach (byte[] compiledProto in compiledProtos)
            {
                object conf = ProtobufUtil.DeserializeFromBytes(configureType, compiledProto);
                //loop through the properties, and record the 'Specified' ones
                foreach (PropertyInfo pi in configureType.GetProperties())
                {
                    if (pi.Name.EndsWith("Specified") && pi.PropertyType == typeof(bool) && (bool)pi.GetValue(conf, null))
                    {
                        // Strips the suffix to find the paired field, so "IntervalSpecified"
                        // yields "Interval". A flag with no matching property is ignored.
                        PropertyInfo actualPi = configureType.GetProperty(pi.Name.Substring(0, pi.Name.Length - "Specified".Length));
                        if (actualPi != null)
                            actualPi.SetValue(ret, actualPi.GetValue(conf, null), null);
                    }
                }
            }
            return ret;
        }

        

        /// <summary>
        /// XmlElements names the xml elements this type handles. GenerateRule builds a rule from
        /// one such element, and the constructor then fills in its Location, Mode and ReadValue.
        /// </summary>
        internal interface ICustomRuleType
        {
            string XmlElements { get; }
            ICustomRule GenerateRule(XElement xml);
        }

        internal interface ICustomRule
        {
            string Location { get; set; }
            string Mode { get; set; }
            Delegate ReadValue { get; set; }
            /// <summary>
            /// The type that the custom rule's "Proto" parameter is parsed as, which need not be
            /// the converter's configureType.
            /// </summary>
            Type ExpressionObjectType { get; }
            void Apply(T deviceData, Dictionary<string, ProtobufMessage> allConfigs);
        }
    }
}
