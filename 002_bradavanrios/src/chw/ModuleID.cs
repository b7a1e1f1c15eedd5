namespace bradavan.rios.chw
{
    /// <summary>
    /// Server module addresses for module messages (module number in the top byte).
    /// </summary>
    public enum ModuleID : uint
    {
        MID_GPS = 0x19000000
    }
}
