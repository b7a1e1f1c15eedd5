/*
 * Shows a window with one 50-pixel square button per map color and records which one the user
 * picks; the caller reads Success, ColorIndex and UncColor after it closes. A click sets all three
 * and closes the window, while Escape or releasing the left mouse button on canvasUp closes it
 * with Success false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Media;


using BradaVan.ZenleMex;

namespace BradaVan.RIOS.CHW.GpsView
{
	/// <summary>
	/// Interaction logic for ColorPick.xaml
	/// </summary>
	public partial class ColorPick : Window
	{
		System.Windows.Media.Color m_uncColor;
		int m_colorIndex;
		bool m_success;
		
		public ColorPick()
		{
			this.InitializeComponent();
			
			for(int i = 0;i < SyMapColors.GetColors().Length;++i)
			{
				Button r = new Button();
				r.Content = "";
				r.Height = 50;
				r.Width = 50;
				System.Drawing.Color clr = SyMapColors.GetColors()[i];
                 
				// Converts the System.Drawing color to the WPF color type, keeping alpha.
				System.Windows.Media.Color winclr = System.Windows.Media.Color.FromArgb(clr.A,clr.R,clr.G,clr.B);

				SolidColorBrush brush = new SolidColorBrush(winclr);
				r.Background = brush;
				r.Click += new RoutedEventHandler(btn_Click);
				// The index stored in Tag lets btn_Click look the same color up again.
				r.Tag = i;
				// Until a button is clicked, UncColor holds the last color in the list.
				m_uncColor = winclr;
				colorCollectionPanel.Children.Add(r);
			}
			
			this.KeyUp += new KeyEventHandler(ColorPick_KeyUp);
		}
		
		void ColorPick_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.Key == Key.Escape)
			{
				m_success = false;
				this.Close();
			}
		}
		
		void btn_Click(object sender, EventArgs e)
		{
			Button b = sender as Button;
			m_colorIndex = (int)b.Tag;

			var clr = SyMapColors.GetColors()[m_colorIndex];

			System.Windows.Media.Color winclr = System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

			m_uncColor = winclr;
			m_success = true;
			this.Close();
		}
		
		public System.Windows.Media.Color UncColor
		{
			get
			{
				return m_uncColor;
			}
		}
		
		public int ColorIndex
		{
			get { return m_colorIndex; }
		}
		
		public bool Success
		{
			get { return m_success; }
		}

        private void canvasUp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_success = false;
            this.Close();

        }
	}
}
