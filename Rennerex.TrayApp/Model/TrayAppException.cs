/*
 * Exception type adding no members; its two-argument constructor stores the causing exception as
 * InnerException.
 */
using System;

namespace Rennerex.TrayApp.Model
{
    public class TrayAppException : Exception
    {
        public TrayAppException(string message)
            : base(message)
        {

        }

        public TrayAppException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
