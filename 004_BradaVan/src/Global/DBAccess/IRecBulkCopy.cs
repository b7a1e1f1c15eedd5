using System.Data;

namespace BradaVan.Global.DBAccess
{
	public interface IRecBulkCopy
	{
		/// <summary>
		/// Instance contains data, use this to get it.
		/// </summary>		
		DataTable GetDataTable();
	}
}
