/*
 * Selects the database engine kind, with MSSQL as 0 and MySQL as 1.
 */
namespace BradaVan.Global.DBAccess
{
	public enum DatabaseType
		{
			MSSQL		= 0,
			MySQL		= 1
		}
}
