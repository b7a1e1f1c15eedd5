/*
 * Wraps a WinForms TrackBar so it can be placed in a menu strip or context menu strip. It passes
 * its Minimum, Maximum and Value through and raises OnValueChangedEvent with the new value when
 * the user scrolls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BradaVan.RIOS.CHW.VideoView
{
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip)]
	public class TrackBarMenuItem : ToolStripControlHost
	{
		public delegate void ValueChangedEventDelegate(Object Sender, int value);
		public event ValueChangedEventDelegate OnValueChangedEvent;

		private TrackBar trackBar;

		public TrackBarMenuItem()
			: base(new TrackBar())
		{
			trackBar = Control as TrackBar;
			trackBar.TickStyle = TickStyle.None;
			// The default range is 200 to 1000, starting at 400, with ticks hidden.
			trackBar.Minimum = 200;
			trackBar.Maximum = 1000;
			trackBar.TickFrequency = 100;
			trackBar.Value = 400;
			trackBar.BackColor = Color.White;
			trackBar.Scroll += new EventHandler(trackBar_Scroll);
		}

		public int Minimum
		{
			get { return trackBar.Minimum; }
			set { trackBar.Minimum = value; }
		}

		public int Maximum
		{
			get { return trackBar.Maximum; }
			set { trackBar.Maximum = value; }
		}

		public int Value
		{
			get { return trackBar.Value; }
			set { trackBar.Value = value; }
		}

		/// <summary>
		/// Fires only on user scrolling, because setting Value from code raises no Scroll.
		/// </summary>
		private void trackBar_Scroll(object sender, EventArgs e)
		{
			if (OnValueChangedEvent != null)
			{				
				OnValueChangedEvent(this, trackBar.Value);
			}
		}
	}
}
