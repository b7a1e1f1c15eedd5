namespace BradaVan.RIOS.CHWCommon
{
    /// <summary>
    /// Each module code sits in the top byte with the low 24 bits zero; for example MODULE_FTS
    /// 0x13000000 is module 0x13. Keep codes unique: MODULE_UDB 0x0F is listed last but sits
    /// numerically between ADISP 0x0E and FTS 0x13.
    /// </summary>
    public class RIOSConst
    {
        ///<summary>source module code for switch module</summary>
        public const uint MODULE_SW = 0x05000000;

        ///<summary>source module code for pctrl module</summary>
        public const uint MODULE_PCTRL = 0x06000000;

        ///<summary>source module code for rpi module</summary>
        public const uint MODULE_RPI = 0x09000000;

        ///<summary>source module code for rpi client module</summary>
        public const uint MODULE_RPIC = 0x0A000000;

        ///<summary>source module code for rpi server module</summary>
        public const uint MODULE_RPIS = 0x0B000000;

        ///<summary>source module code for bsci server module</summary>
        public const uint MODULE_BSCIS = 0x0C000000;

        ///<summary>source module code for extern serial module</summary>
        public const uint MODULE_SERIAL = 0x0D000000;

        ///<summary>source module code for dbdisp(adisp) module</summary>
        public const uint MODULE_ADISP = 0x0E000000;

        ///<summary>source module code for fts module</summary>
        public const uint MODULE_FTS = 0x13000000;

        ///<summary>source module code for stran module</summary>
        public const uint MODULE_STRAN = 0x15000000;

        ///<summary>source module code for chat module</summary>
        public const uint MODULE_CHAT = 0x18000000;

        ///<summary>source module code for gis module</summary>
        public const uint MODULE_GIS = 0x19000000;

        ///<summary>source module code for config module</summary>
        public const uint MODULE_CONFIG = 0x1B000000;

        ///<summary>source module code for Udb module</summary>
        public const uint MODULE_UDB = 0x0F000000;
    }
}
