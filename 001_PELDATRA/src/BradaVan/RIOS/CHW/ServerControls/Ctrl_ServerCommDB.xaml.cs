/*
 * Seeds the tbSRList text box with the numbers 1 to 8, one per line, and two mouse-down handlers
 * clear the list or restore those same values.
 */
using BradaVan.Global;
using BradaVan.Global.Tools;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace BradaVan.RIOS.CHW.ServerControls
{
	/// <summary>
	/// Interaction logic for Ctrl_ServerCommDB.xaml
	/// </summary>
	public partial class Ctrl_ServerCommDB : UserControl
	{
		public Ctrl_ServerCommDB()
		{
			this.InitializeComponent();
			// AcceptsReturn lets Enter insert new lines, so the list can be edited one entry per
			// line.
			tbSRList.AcceptsReturn = true;
			tbSRList.Text = "1\n2\n3\n4\n5\n6\n7\n8";
		}

        /// <summary>
        /// PreviewMouseDown tunnels before the button handles the press, so the text changes as
        /// soon as the mouse goes down, ahead of any Click.
        /// </summary>
        private void Button_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSRList.Text  = "";
        }

        private void Button_PreviewMouseDown_1(object sender, MouseButtonEventArgs e)
        {
            tbSRList.Text  = "1\n2\n3\n4\n5\n6\n7\n8";
        }
    }
}
