/*
 * Bundles an exception with an IFeedback and string properties into a get-only EventArgs payload
 * set at construction.
 */
using PropertyWizard.Abstract;
using System;
using System.Collections.Generic;

namespace PropertyWizard.Logger
{
    internal class ExceptionEventArgs : EventArgs
    {
        internal Exception Exception { get; }

        internal IFeedback Feedback { get; }

        internal Dictionary<string, string> Properties { get; }

        internal ExceptionEventArgs(Exception ex, IFeedback f, Dictionary<string, string> props)
        {
            // Arguments are stored unchecked, and the properties dictionary stays shared with the
            // caller.
            Exception = ex;
            Feedback = f;
            Properties = props;
        }
    }
}
