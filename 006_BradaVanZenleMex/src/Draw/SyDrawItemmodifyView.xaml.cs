/*
 * Code-behind for the edit view of one draw item. Clicking the colour image opens a WinForms
 * drop-down that hosts the WPF ColorPick control through an ElementHost; the picker is built on
 * the first click and reused after that. Choosing a colour applies it to the SyDrawItem in
 * DataContext without raising its Updated event, then closes the drop-down and returns focus to
 * the view. Errors from either handler are written to the log under Ls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using BradaVan.Global.Tools;
using BradaVan.ZenleMex.UserControls;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;


namespace BradaVan.ZenleMex.Draw
{
    /// <summary>
    /// Logique d'interaction pour SyDrawItemModifyView.xaml
    /// </summary>
    public partial class SyDrawItemModifyView : UserControl
    {
        /// <summary>
        /// Source name used for log entries.
        /// </summary>
        public const string Ls = "SyDrawItemModifyView";

        private ElementHost _colorPickHostCtrl;

        readonly ToolStripDropDown _toolDropColorPick = new ToolStripDropDown();
        ColorPick _colorPick;
        public SyDrawItemModifyView()
        {
            InitializeComponent();
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Built once, so ColorChanged is subscribed only a single time across clicks.
                if (_colorPick == null)
                {
                    _colorPick = new ColorPick(false);
                    _colorPick.ColorChanged += colorPick_ColorChanged;
                    _colorPickHostCtrl = new ElementHost
                    {
                        Margin = new Padding(0),
                        Padding = new Padding(0),
                        Dock = DockStyle.Fill,
                        Child = _colorPick
                    };
                    ToolStripControlHost host = new ToolStripControlHost(_colorPickHostCtrl)
                    {
                        Dock = DockStyle.Fill,
                        Margin = new Padding(0),
                        Padding = new Padding(0)

                    };
                    _toolDropColorPick.MaximumSize = new System.Drawing.Size(322, 300);
                    _toolDropColorPick.Margin = new Padding(0);
                    _toolDropColorPick.Padding = new Padding(0);
                    _toolDropColorPick.Items.Clear();
                    _toolDropColorPick.Items.Add(host);
                }
                _toolDropColorPick.Focus();
                // Converts the point 18, 18 inside the image to screen coordinates, truncated to
                // ints for the WinForms drop-down position.
                Point clickpos = (ImageColoPick).PointToScreen(new Point(18, 18));
                _toolDropColorPick.Show(new System.Drawing.Point((int)clickpos.X, (int)clickpos.Y),
                    ToolStripDropDownDirection.Default);
            }
            catch (Exception exception)
            {
                Log.WriteException(Ls, exception);
            }
        }

        private void colorPick_ColorChanged(object sender, EventArgs e)
        {
            // Passes false so only the shape is redrawn; Updated is raised later, when the edit is
            // saved. If DataContext is not a SyDrawItem, the colour is ignored but the drop-down
            // still closes.
            try
            {
                (DataContext as SyDrawItem)?.UpdateLineColor(_colorPick.ColorSelectedWinforms, false);
                _toolDropColorPick.Hide();
                Focus();
            }
            catch (Exception exception)
            {
                Log.WriteException(Ls, exception);
            }

        }
    }
}
