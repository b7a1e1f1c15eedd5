namespace BradaVan.RIOS.CHW.VideoView
{
    partial class VideoViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanelViewer = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanelViewer
            // 
            this.flowLayoutPanelViewer.AutoScroll = true;
            this.flowLayoutPanelViewer.BackColor = System.Drawing.Color.Black;
            this.flowLayoutPanelViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelViewer.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelViewer.Name = "flowLayoutPanelViewer";
            this.flowLayoutPanelViewer.Size = new System.Drawing.Size(892, 626);
            this.flowLayoutPanelViewer.TabIndex = 1;
            // 
            // VideoViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanelViewer);
            this.Name = "VideoViewer";
            this.Size = new System.Drawing.Size(892, 626);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelViewer;
    }
}
