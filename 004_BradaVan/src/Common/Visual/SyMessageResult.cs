namespace BradaVan.Common.Visual
{
	public enum SyMessageResult
	{
		DoMapCollaboration,
		MapCollabValues,
	}
}
