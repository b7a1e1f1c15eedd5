namespace BradaVan.Global.Prot
{
	/// <summary>
	/// A compound type whose concrete subclass is chosen from the elements present in its block.
	/// </summary>
	public interface IHasSubType
	{
		/// <returns>The instance to decode into, or null to keep the declared type.</returns>
		CompoundTypeBase CreateSubType(DecodingContext context);
	}
}
