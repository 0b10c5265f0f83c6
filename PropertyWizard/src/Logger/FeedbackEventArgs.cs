/*
 * Pairs an IFeedback with string properties as a get-only EventArgs payload; both references are
 * stored unchecked and shared with the caller.
 */
using PropertyWizard.Abstract;
using System;
using System.Collections.Generic;

namespace PropertyWizard.Logger
{
    internal class FeedbackEventArgs : EventArgs
    {
        internal IFeedback Feedback { get; }

        internal Dictionary<string, string> Properties { get; }

        internal FeedbackEventArgs(IFeedback f, Dictionary<string, string> props)
        {
            Feedback = f;
            Properties = props;
        }
    }
}
