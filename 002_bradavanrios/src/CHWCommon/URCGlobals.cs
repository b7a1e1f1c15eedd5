/*
 * Declares an internal class with only an empty constructor.
 */
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHWCommon
{
	internal class URCGlobals
	{
        public URCGlobals()
		{
		}
	}
}
