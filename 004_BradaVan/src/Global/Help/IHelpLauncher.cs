namespace BradaVan.Global.Help
{
	/// <summary>Opens the help for the window that asks for it.</summary>
	public interface IHelpLauncher
	{
		void ShowHelp();
	}
}
