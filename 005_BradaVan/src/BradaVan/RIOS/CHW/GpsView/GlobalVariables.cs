namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>
    /// Read by TargetInfo.TargetName on every access, so a change takes effect at once.
    /// </summary>
    static class GlobalVariables
    {
        //Shows a target's name instead of ID (for our testing)
        public static bool ShowTargetName = true;
    }
}
