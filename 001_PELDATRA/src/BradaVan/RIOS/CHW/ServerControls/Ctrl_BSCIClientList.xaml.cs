/*
 * A WPF user control whose code-behind only loads its XAML and writes diagnostics to the console.
 * It logs a line whenever DataContext changes, and Button_Click prints the DataContext's string
 * form.
 */
using System;
using BradaVan.Global;
using BradaVan.Global.Tools;

using System.Windows;
using System.Windows.Controls;


namespace BradaVan.RIOS.CHW.ServerControls
{
    /// <summary>
    /// Interaction logic for Ctrl_BSCIClientList.xaml
    /// </summary>
    public partial class Ctrl_BSCIClientList : UserControl
    {
        public Ctrl_BSCIClientList()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(Ctrl_BSCIClientList_DataContextChanged);
        }

        void Ctrl_BSCIClientList_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            System.Console.WriteLine("Data Context Changed ");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Console.WriteLine prints the object's ToString result, or an empty line when
            // DataContext is null.
            System.Console.WriteLine(DataContext);
        }

    }
}
