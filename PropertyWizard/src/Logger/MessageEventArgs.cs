/*
 * Carries a text message, its PWSeverityLevel and string properties as an EventArgs payload fixed
 * at construction.
 */
using System;
using System.Collections.Generic;

namespace PropertyWizard.Logger
{
    internal class MessageEventArgs : EventArgs
    {
        internal string Message { get; }

        internal PWSeverityLevel Level { get; }

        internal Dictionary<string, string> Properties { get; }

        internal MessageEventArgs(string message, PWSeverityLevel level, Dictionary<string, string> props)
        {
            // Nothing is validated, and the properties dictionary stays shared with the caller.
            Message = message;
            Level = level;
            Properties = props;
        }
    }
}
