using System;
using System.Collections.Generic;
using PropertyWizard.Abstract;
using RallaRel;

namespace PropertyWizard.Logger
{
    /// <summary>
    /// Raises messages, exceptions and metrics on its events only while the user allows logging;
    /// feedback the user typed is always raised. Handlers, such as AzureLogger's, send them on.
    /// </summary>
    internal class PWLogger : IPropertyWizard.ILogger
    {
        /// <summary>
        /// Messages of errors the user asked not to be shown again, and of errors already cached.
        /// </summary>
        private readonly HashSet<string> _hiddenErrors = new HashSet<string>();
        private readonly HashSet<string> _cachedErrors = new HashSet<string>();

        internal Config Config { get; set; }

        internal IDialogManager DialogManager { get; set; }

        internal event EventHandler<MessageEventArgs> Message;
        internal event EventHandler<ExceptionEventArgs> Exception;
        internal event EventHandler<FeedbackEventArgs> Feedback;
        internal event EventHandler<CustomEventEventArgs> CustomEvent;

        private bool LoggingAllowed => Config != null && Config.LoggingChoiceSet && Config.LoggingEnabled;

        public void ReportTrace(string message)
        {
            if (LoggingAllowed)
            {
                Message?.Invoke(this, new MessageEventArgs(message, PWSeverityLevel.Verbose, new Dictionary<string, string>()));
            }
        }

        /// <summary>
        /// Asks the user for feedback on the error, unless they chose to hide it before.
        /// </summary>
        public void ReportException(Exception e)
        {
            IFeedback feedback = null;
            if (!_hiddenErrors.Contains(e.Message))
            {
                var typed = new Feedback();
                if (DialogManager.CollectUserFeedback("PropertyWizard Error", e.Message, typed, out bool hideErrors, true))
                {
                    feedback = typed;
                }
                if (hideErrors)
                {
                    _hiddenErrors.Add(e.Message);
                }
            }
            RaiseException(e, feedback);
        }

        public void ReportExceptionSilent(Exception e)
        {
            RaiseException(e, null);
        }

        /// <summary>
        /// Keeps errors that repeat for many elements to one report each.
        /// </summary>
        public void CacheException(Exception e)
        {
            if (_cachedErrors.Add(e.GetType().FullName + ": " + e.Message))
            {
                RaiseException(e, null);
            }
        }

        public void ReportSingleMetric(string eventName, string metricName, double value)
        {
            if (LoggingAllowed)
            {
                var metrics = new Dictionary<string, double> { { metricName, value } };
                CustomEvent?.Invoke(this, new CustomEventEventArgs(eventName, new Dictionary<string, string>(), metrics));
            }
        }

        public void ReportFeedback()
        {
            var feedback = new Feedback();
            if (DialogManager.CollectUserFeedback("PropertyWizard Feedback", "Tell us what you think of PropertyWizard.", feedback, out bool _, false))
            {
                Feedback?.Invoke(this, new FeedbackEventArgs(feedback, new Dictionary<string, string>()));
            }
        }

        /// <summary>
        /// Asks for the logging choice when none has been made yet.
        /// </summary>
        public void CollectConfig(bool firstRun)
        {
            if (!Config.LoggingChoiceSet)
            {
                DialogManager.ShowAboutWindow(firstRun, Config);
            }
        }

        private void RaiseException(Exception e, IFeedback feedback)
        {
            if (LoggingAllowed)
            {
                Exception?.Invoke(this, new ExceptionEventArgs(e, feedback, new Dictionary<string, string>()));
            }
        }
    }
}
