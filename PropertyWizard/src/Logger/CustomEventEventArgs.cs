/*
 * Carries a named custom event with its string properties and numeric metrics as a get-only
 * EventArgs payload.
 */
using System;
using System.Collections.Generic;

namespace PropertyWizard.Logger
{
    internal class CustomEventEventArgs : EventArgs
    {
        internal string EventName { get; }

        internal Dictionary<string, string> Properties { get; }

        internal Dictionary<string, double> Metrics { get; }

        internal CustomEventEventArgs(string eventName, Dictionary<string, string> properties, Dictionary<string, double> metrics)
        {
            // Nothing is null-checked, and both dictionaries are shared by reference, so the
            // caller's later edits show through.
            EventName = eventName;
            Properties = properties;
            Metrics = metrics;
        }
    }
}
