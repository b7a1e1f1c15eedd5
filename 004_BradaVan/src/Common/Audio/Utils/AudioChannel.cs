namespace BradaVan.Common.Audio.Utils
{
	public enum AudioChannel
	{
		Left,
		Right,
		Both,
	}
}
