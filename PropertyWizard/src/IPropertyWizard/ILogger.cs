/*
 * Logging contract that PWLogger implements: traces, exceptions (with a feedback prompt, silent,
 * or once per type and message), single metrics, user feedback and the logging-choice prompt.
 */
using System;

namespace IPropertyWizard
{
    public interface ILogger
    {
        void ReportTrace(string message);
        void ReportException(Exception e);
        void ReportExceptionSilent(Exception e);
        void CacheException(Exception e);
        void ReportSingleMetric(string eventName, string metricName, double value);
        void ReportFeedback();
        void CollectConfig(bool firstRun);
    }
}
