using System;
using System.Xml.Linq;
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular
{
    /// <summary>
    /// Shared helpers of the converters that interpret the xml profiles.
    /// </summary>
    internal abstract class BaseConverter
    {
        /// <summary>
        /// Reads an attribute of a profile element.
        /// </summary>
        /// <param name="name">The name of the attribute.</param>
        /// <param name="element">The profile element.</param>
        /// <returns>The trimmed value of the attribute, or null when the element has none.</returns>
        protected static string ReadAttribute(string name, XElement element)
        {
            // A null element throws. A missing attribute gives null, while an attribute holding
            // only whitespace gives an empty string, not null.
            XAttribute attr = element.Attribute(name);
            return attr == null ? null : attr.Value.Trim();
        }

        /// <summary>
        /// Converts a value to the type of the property that receives it.
        /// </summary>
        /// <param name="val">The value to convert.</param>
        /// <param name="t">The type to convert to.</param>
        /// <returns>The converted object.</returns>
        protected static object ConvertToTargetType(object val, Type t)
        {
            // This always uses the AbstractTemptale interpreter, whatever type argument the
            // calling converter has.
            return ProtobufConfigurationInterpreter<AbstractTemptale>.ConvertToTargetType(val, t);
        }
    }
}
