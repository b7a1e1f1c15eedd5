/*
 * Event argument carrying one transmission log entry, fixed when the argument is constructed.
 */
using System;

namespace PELDATRA.TransmissionLog
{
    public class TransmissionLogEventArgs : EventArgs
    {
        public readonly TransmissionLogEntry LogEntry;
        public TransmissionLogEventArgs( TransmissionLogEntry logEntry )
        {
            LogEntry = logEntry;
        }
    }
}
