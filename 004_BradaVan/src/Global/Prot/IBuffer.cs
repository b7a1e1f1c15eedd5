namespace BradaVan.Global.Prot
{
	/// <summary>Encoded bytes ready to send.</summary>
	public interface IBuffer
	{
		int Length { get; }
		byte[] ToArray();
	}
}
