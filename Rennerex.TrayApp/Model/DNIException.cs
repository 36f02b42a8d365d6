/*
 * Exception type that adds no members; the second constructor keeps the causing exception as
 * InnerException.
 */
using System;

namespace Rennerex.TrayApp.Model
{
    public class DNIException : Exception
    {
        public DNIException(string message)
            : base(message)
        {
           
        }

        public DNIException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
