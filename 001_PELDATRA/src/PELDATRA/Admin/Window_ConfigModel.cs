namespace PELDATRA.Admin
{
    /// <summary>
    /// The tabs of the client configuration window, in their order there.
    /// </summary>
    public class Window_ConfigModel
    {
        public enum WindowPage { Config = 0, Audio = 1, Video = 2 }
    }
}
