/*
 * Code-behind for a view whose DataContext is a SyDrawSenderVM, letting one colour be applied to
 * all of its child items. Clicking the image opens a WinForms drop-down that hosts the WPF
 * ColorPick through an ElementHost; the picker is built on the first click and reused after that.
 * A chosen colour is passed to UpdateLineColorOfAllChildren, then the drop-down closes and focus
 * returns to the view. Errors from either handler are logged under Ls.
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
    /// Logique d'interaction pour SyDrawSenderView.xaml
    /// </summary>
    public partial class SyDrawSenderView : UserControl
    {
        /// <summary>
        /// Source name used for log entries.
        /// </summary>
        public const string Ls = "SyDrawSenderView";
        private ElementHost _colorPickHostCtrl;
        readonly ToolStripDropDown _toolDropColorPick = new ToolStripDropDown();
        ColorPick _colorPick;

        public SyDrawSenderView()
        {
            InitializeComponent();
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Created once, so the ColorChanged handler is attached only on the first click.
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
                // Places the drop-down at the point 18, 18 inside the image, in screen coordinates
                // cast to ints for WinForms.
                var clickpos = ImageChangeColorOfAllChildren.PointToScreen(new Point(18, 18));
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
            try
            {
                // With no SyDrawSenderVM as DataContext, the colour is ignored but the drop-down
                // still closes.
                var vm = DataContext as SyDrawSenderVM;
                vm?.UpdateLineColorOfAllChildren(_colorPick.ColorSelectedWinforms);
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
