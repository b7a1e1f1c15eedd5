using System;

namespace PELDATRA.TransmissionLog
{
    /// <summary>The transmission log as its listeners (channels) see it.</summary>
    public interface ITransmissionLog
    {
        event EventHandler<TransmissionLogEventArgs> NewTransmissionLogEntry;
    }
}
