using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BradaVan.RIOS.CHW.VideoView
{
    /// <summary>
    /// Lets the designer offer this item in menu strips and context menus.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip)]
    public class LabelMenuItem : ToolStripControlHost
    {
        //constructor
        public LabelMenuItem() : base(new Label())
        {
            // The base class stores the hosted control untyped, so this keeps a Label-typed
            // handle.
            label = Control as Label;           // Save a typed reference to the hosted label
            label.BackColor = System.Drawing.Color.White;
        }

        //access to label operations:
        public Label label;
    }
}
