/*
 * Runs lookup queries through a Data helper: pick lists of code tables and user tables, plus the
 * rows or column names of a chosen table. Each of these methods creates its own Data instance and
 * returns the reader without reading it. GetTableColumnNames instead reads catalog rows into a
 * SqlFieldCollection and closes its reader itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BradaVan.Global.DBAccess
{
	public class Common
	{
		public Common() {}

		/// <summary>
		/// Doubles each single quote so the text stays inside the quoted SQL literal it is spliced
		/// into: a'b becomes a''b. Null passes through as null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// The UNION adds a placeholder row whose TableName is '---' to the active code tables.
		/// </summary>
		public System.Data.IDataReader GetCodeTables()
		{
			Data da = new Data();
			return da.GetDataReader_SQL("select '--- Select a table ---' DisplayName, '---' TableName UNION " +
				"select DisplayName, TableName from sCodeTables where IsInactive=0");
		}

		public System.Data.IDataReader GetCodeTableData(string sourceTable)
		{
			Data da = new Data();
			return da.GetDataReader_SQL(
				"declare @name nvarchar(4000), @quoted nvarchar(4000); " +
				"set @name = N'" + EscapeSqlLiteral(sourceTable) + "'; " +
				"set @quoted = isnull(quotename(parsename(@name, 4)) + '.', '') + " +
				"isnull(quotename(parsename(@name, 3)) + '.', '') + " +
				"isnull(quotename(parsename(@name, 2)) + '.', case when parsename(@name, 3) is not null then '.' else '' end) + " +
				"quotename(parsename(@name, 1)); " +
				"if @quoted is null raiserror('Invalid table name.', 16, 1); " +
				"else exec (N'select * from ' + @quoted);");
		}
		
		public System.Data.IDataReader GetAuditTables()
		{
			Data da = new Data();
			return da.GetDataReader_SQL("select '--- Select a table ---' DisplayName, '---' TableName UNION " + 
				" Select name DisplayName,  name TableName From sysobjects Where xtype = 'U' " + 
				" and name not in " +
				" ('dtproperties','crImage','fnvCrImage', 'cvAutoID','impNFCtoMaps','isAutoID','psImportNFCTemp','sAllowEdit','sAppConfig', " + 
				" 'sApplicationType','sAudit','sCodeTables','sErrorLog','sErrorType','sFileType','sForms','sHelpFiles','sIDNum', " +
				" 'sImpExpDetails','sImpExpLog','sLastDayOfMonth','sNotificationList','sRelatedDoc','sReportsYearInterval') " +
				" order by TableName");
		}
		
		public System.Data.IDataReader GetAuditTableData(string sourceTable)
		{
			Data da = new Data();
			return da.GetDataReader_SQL("select column_name from information_schema.columns where table_name='" + EscapeSqlLiteral(sourceTable) + "' order by column_name");
		}

		public System.Data.IDataReader GetAuditTableDataNoExtras(string sourceTable)
		{
			Data da = new Data();
			return da.GetDataReader_SQL("select column_name from information_schema.columns where table_name='" +
				EscapeSqlLiteral(sourceTable) + "' and column_name not in ('DateCreated', 'CreatedBy', 'DateLastChange', 'LastChangeBy') order by column_name");
		}

		public static SqlFieldCollection GetTableColumnNames(string tableOrViewName)
		{
			SqlFieldCollection fields = new SqlFieldCollection(tableOrViewName);
			using(Data da = new Data())
			{
				System.Data.IDataReader r = da.GetDataReader_SQL(string.Format(
					@"SELECT c.name AS ColName, c.length, c.colorder, 
		c.isComputed, c.isNullable, c.isOutparam, ISNULL(COLUMNPROPERTY(o.id, c.name, 
		'IsIdentity'), 0) AS isIdentity, t.name AS TypeName, 
		isnull(CONVERT(varchar(2000), p.[value]),'' ) AS Description
		FROM  dbo.syscolumns c INNER JOIN
		dbo.sysobjects o ON o.id = c.id INNER JOIN
		dbo.systypes t ON c.xusertype = t.xusertype LEFT OUTER JOIN
		dbo.sysproperties p ON c.id = p.id AND c.colid = 
		p.smallid WHERE o.id=object_id('{0}') ORDER BY c.colorder"
					, EscapeSqlLiteral(tableOrViewName)));

				try
				{
					while (r.Read())
					{
						// The catalog returns colorder and length as smallint, so they are unboxed
						// as short. The flag columns are unboxed as int and compared to 1.
						fields.Add((int)((short)r["colorder"]), (int)r["iscomputed"] == 1, (int)r["isoutparam"] == 1, (int)r["isIdentity"] == 1,
							(int)r["isNullable"] == 1, (string)r["ColName"], (string)r["TypeName"], (short)r["length"], (string)r["Description"]);
					}
				}
				finally
				{
					// The reader is closed in finally, before the using block disposes Data, even
					// when a cast throws.
					r.Close();
				}
			}
			return fields;
		}
	}
}
