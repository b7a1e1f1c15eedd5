namespace BradaVan.Global.Help
{
	/// <summary>For programs without help files: asking for help does nothing.</summary>
	public class NullHelpLauncher : IHelpLauncher
	{
		public void ShowHelp()
		{
		}
	}
}
