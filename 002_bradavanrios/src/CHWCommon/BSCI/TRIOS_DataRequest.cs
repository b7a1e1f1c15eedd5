/*
 * Holds the header fields of a data request: size, code, ID and type.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
	public class TRIOS_DataRequest
	{
		public uint MsgSize;
		public uint Code;
		public uint RequestID;
		public DREQ_TYPE RequestType;
	};
}
