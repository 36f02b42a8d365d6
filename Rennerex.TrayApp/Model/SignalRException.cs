/*
 * Exception type with no added members; the two-argument constructor keeps the cause as
 * InnerException.
 */
using System;

namespace Rennerex.TrayApp.Model
{
    public class SignalRException : Exception
    {
        public SignalRException(string message)
            : base(message)
        {

        }

        public SignalRException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
