using System;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// Exception that is thrown when an interface issue is encountered.
    /// </summary>
    [Serializable]
    public class InterfaceException : Exception
    {
        /// <summary>
        /// Construct a new exception using the "message" parameter as the message.
        /// </summary>
        /// <param name="message"></param>
        public InterfaceException(string message) : base(message)
        {
        }
    }
}
