/*
 * Shows a window whose text box holds the message passed to its constructor.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHW.VideoView
{
    public partial class Loading : Window
    {
        public Loading(String text)
        {
            InitializeComponent();

            txtBlock1.AppendText(text);
        }
    }
}
