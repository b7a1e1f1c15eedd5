/*
 * Works like Ctrl_BSCIClientList: the code-behind loads the XAML, logs DataContext changes to the
 * console and prints the current DataContext in Button_Click.
 */
using System;
using BradaVan.Global;
using BradaVan.Global.Tools;

using System.Windows;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHW.ServerControls
{
	public partial class Ctrl_RPIConnections : UserControl
    {
        public Ctrl_RPIConnections()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent, so a DataContext assigned within
            // the XAML during loading is not logged.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(Ctrl_RPIConnections_DataContextChanged);
        }

        void Ctrl_RPIConnections_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            System.Console.WriteLine("Ctrl_RPIConnections_DataContextChanged");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Console.WriteLine(DataContext);
        }

    }
    
}
