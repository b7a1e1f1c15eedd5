/*
 * Factory contract with a single method that returns an IServerEngine.
 */
namespace BradaVan.Global.Win32Service
{
    public interface IServerEngineFactory
    {
        IServerEngine Create();
    }
}
