using System.Drawing;

namespace PELDATRA.Properties
{
    /// <summary>
    /// The images of the video tile's record button (placeholders: a red and a grey square), embedded
    /// from the PNG files beside this file.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap record { get { return Load("record"); } }
        internal static Bitmap recordgray { get { return Load("recordgray"); } }

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("PELDATRA.Properties." + name + ".png"));
        }
    }
}
