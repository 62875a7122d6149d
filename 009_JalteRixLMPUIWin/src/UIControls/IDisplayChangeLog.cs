/*
 * Contract for a control that displays a list of log entries.
 */
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.UIControls
{
    interface IDisplayChangeLog
    {
        bool ShowLogs(List<LogEntry> Logs);
    }
}
