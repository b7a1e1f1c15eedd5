using System.Threading;
using System.Threading.Tasks;
using System;

namespace BradaVan.Global.Win32Service
{
    // A long-running engine hosted by the service template.
    // Run until token is cancelled (graceful shutdown). Implement idempotent cleanup in Dispose.
    public interface IServerEngine : IDisposable
    {
        /// <summary>
        /// Should complete when ct is cancelled. Dispose may be called more than once, so it must
        /// be idempotent.
        /// </summary>
        Task RunAsync(CancellationToken ct);
    }
}
