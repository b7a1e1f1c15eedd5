namespace BradaVan.Global.Prot
{
	/// <summary>Consumes a connection's received bytes as they arrive.</summary>
	public interface IRawDataProcessor
	{
		void Process(byte[] data);
		void Reset();
	}
}
