using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using BradaVan.Common.Visual;

namespace BradaVan.ZenleMex
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class GoogleEarth : GoogleMaps
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        public GoogleEarth()
        {
            InitializeComponent();
            MapType = SyMapType.GoogleEarth;
        }

        /// <summary>
        /// Rewrites the template page so its imagery host points at the configured URI, then loads
        /// the rewritten copy.
        /// </summary>
        public override void Init()
        {
            string sourceFile = SyMapFiles.FpGoogleMaps;
            string str = File.ReadAllText(SyMapFiles.FpGoogleEarth123);
            string gearthBaseUri = "http://ge123.imagery.example/";
            string configEarthBaseUri = MapConfig.Options[MapOptions.GoogleEarth_Uri];
            configEarthBaseUri = configEarthBaseUri.Trim();
            if (configEarthBaseUri.EndsWith("/")) configEarthBaseUri = configEarthBaseUri.TrimEnd('/');
            configEarthBaseUri += "/";
            str = str.Replace(gearthBaseUri, configEarthBaseUri);
            // This overwrites the shared map page file on every call to Init.
            File.WriteAllText(sourceFile, str);

            DoInit(sourceFile);
        }

        public override async Task<bool> LoadMap()
        {
            try
            {
                LoadProgress = LoadProgressType.LoadInProgress;
                googleMapsWpf1.LoadScript();
                OnSyMapLoadCount();
                AfterLoadMap();
            }
            catch (Exception exp)
            {
                // Errors are shown to the user instead of rethrown and fail the load; the method
                // still returns true.
                LoadProgress = LoadProgressType.LoadFailed;
                SyMessageBoxNew.ShowError("Error: " + exp.Message);
            }
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GoogleEarth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GoogleEarth";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
