/*
 * Hosts a map web page from SyMapFiles.FpArcGisMaps in a WinForms WebBrowser and exposes this
 * control to the page's script. LoadMap polls the page's startAMap function until it answers, and
 * resizing reapplies a full-size style and calls maxSize.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVan.Common;
using BradaVan.Common.Visual;

namespace BradaVan.ZenleMex
{
	/// <summary>
	/// Required because Init sets this instance as WebBrowser.ObjectForScripting.
	/// </summary>
	[ComVisible(true)]
	public class ArcGISMapsZZZOnline : IMaps
	{
		private IContainer components = null;

		protected WebBrowser webBrowser;

		public ArcGISMapsZZZOnline()
		{
			InitializeComponent();
			MapType = SyMapType.EsriMaps;
		}

		public override void Init()
		{
			webBrowser.ObjectForScripting = this;
			webBrowser.Url = new Uri(SyMapFiles.FpArcGisMaps);
		}

		public override async Task<bool> LoadMap()
		{
			try
			{
				Application.DoEvents();
				object obj = webBrowser.Document.InvokeScript("startAMap");
				int num = 0;
				// DoEvents lets the page keep loading on this UI thread; after about 101 retries
				// with 100 ms sleeps (roughly 10 s) the loop gives up.
				while(obj == null)
				{
					Application.DoEvents();
					obj = webBrowser.Document.InvokeScript("startAMap");
					num++;
					if(obj != null)
					{
						break;
					}
					Thread.Sleep(100);
					if(num > 100)
					{
						break;
					}
				}
				// Only a boxed int 1 counts as success; a result of another type makes the cast
				// throw, which shows the error box.
				if(obj != null && (int)obj == 1)
				{
					return true;
				}
			}
			catch(Exception arg)
			{
				SyMessageBoxNew.ShowError("Error: " + arg.Message);
			}
			return await Task.FromResult(result: false);
		}

		private void ArcGISMaps_Resize(object sender, EventArgs e)
		{
			if(!base.DesignMode && webBrowser.Document != null && webBrowser.Document.GetElementById("bradaVanAMap") != null)
			{
				webBrowser.Document.GetElementById("bradaVanAMap").Style = "overflow: hidden; width: 100%; height: 100%;";
				webBrowser.Document.InvokeScript("maxSize");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Location = new System.Drawing.Point(0, 0);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser1";
			this.webBrowser.Size = new System.Drawing.Size(664, 474);
			this.webBrowser.TabIndex = 1;
			base.Controls.Add(this.webBrowser);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Name = "ArcGISMaps";
			base.Resize += new System.EventHandler(ArcGISMaps_Resize);
			ResumeLayout(false);
		}
	}
}
