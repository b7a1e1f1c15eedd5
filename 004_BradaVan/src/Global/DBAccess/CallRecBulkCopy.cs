/*
 * Builds an in-memory DataTable named CallsTable whose typed columns describe one call record, and
 * fills it one row at a time for a bulk copy. The constructor must run first to define the
 * columns. Both AddRow overloads then append to that one table: one matches values to columns by
 * position from an object array, the other by column name from a Parameters collection.
 * GetDataTable hands out the same table instance, and the column order set in the constructor is
 * the order the object-array overload relies on.
 */
namespace BradaVan.Global.DBAccess
{
	public class CallRecBulkCopy : IRecBulkCopy
	{
		/// <summary>
		/// The only table this instance builds; it is created in the constructor and returned
		/// as-is, so rows added after GetDataTable is called are visible through the reference it
		/// returned.
		/// </summary>
		System.Data.DataTable _callsDbTable;
		int _bulkSize;


		/// <summary>
		/// Returns the table holding the call records
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetDataTable()
		{
			return _callsDbTable;
		}


		/// <summary>
		/// Values are matched to columns by position, so the array must follow the column order
		/// built in the constructor (ID at index 0, ACISSID at 1, and so on); DataRowCollection.Add
		/// throws when the array is longer than the column list.
		/// </summary>
		public void AddRow(object[] row)
		{
			_callsDbTable.Rows.Add(row);
		}


		/// <summary>
		/// Adds the row to _callsDbTable from a parameters array
		/// </summary>
		/// <param name="callRecordparams"></param>
		public void AddRow(Parameters callRecordparams)
		{
			// NewRow creates a detached row with the table's schema; any column not named in the
			// parameters keeps its default DBNull when the row is added.
			System.Data.DataRow callRecordRow = _callsDbTable.NewRow();

			foreach (object paramName in callRecordparams.Keys)
			{
				string colName;
				colName = paramName.ToString();
				// A parameter name such as "@Duration" maps to the column "Duration"; names
				// without the prefix are used unchanged.
				if (colName.StartsWith("@"))
				{
					colName = colName.Substring(1);
				}
				try
				{
					// Looked up with the original key text, prefix included, since the stripped
					// name is only used to find the column.
					object columnVal = callRecordparams[paramName.ToString()];
					// A missing value becomes an empty string for string columns and DBNull for
					// every other column type.
					if (columnVal == null)
					{
						// Is this a string?
						if (callRecordRow.Table.Columns[colName].DataType.FullName == "System.String")
						{
							callRecordRow[colName] = "";
						}
						else
						{
							callRecordRow[colName] = System.DBNull.Value;
						}
					}
					else if (columnVal.ToString().Trim() == "")
					{
						// Whitespace-only text is treated like null: "  " stores DBNull in the
						// Int32 column Duration and "" in the string column Synopsis. DBNull.Value
						// itself also ends up here because its ToString is empty, while a byte
						// array never does, since its ToString is the type name.
						callRecordRow[colName] = callRecordRow.Table.Columns[colName].DataType.FullName == "System.String" ? (object)"" : System.DBNull.Value;
					}
					else
					{
						// Any other value is handed to the DataRow, which converts it to the
						// column's type; a value that can't be converted, such as "abc" for an
						// Int32 column, throws and is wrapped below.
						callRecordRow[colName] = columnVal;
					}
				}
				catch (System.Exception ex)
				{
					// Stops in an attached debugger before rethrowing; without one, execution goes
					// straight to the throw.
					if (System.Diagnostics.Debugger.IsAttached)
					{
						System.Diagnostics.Debugger.Break();
					}
					// Only the original message is carried into the new exception, and the partly
					// filled row is not added because the throw happens before Rows.Add.
					throw new System.Exception("Error in CallRecBulkCopy.AddRow().  " + ex.Message);
				}
			}

			// Added only after every parameter has been set, so a row either enters the table
			// complete or not at all.
			_callsDbTable.Rows.Add(callRecordRow);
		}


		/// <summary>
		/// Initialize CallRecBulkCopy
		/// </summary>
		/// <param name="bulkSize"></param>
		public CallRecBulkCopy(int bulkSize)
		{
			_bulkSize = bulkSize;
			//build the table structure
			_callsDbTable = new System.Data.DataTable("CallsTable");

			// A fresh DataColumn is created for each entry because one column object can belong to
			// only one table; adding the same instance twice would make Columns.Add throw.
			System.Data.DataColumn col;

			// Columns are appended in this order, and that order fixes the indexes used by
			// AddRow(object[]): ID is 0, ACISSID is 1, TargetNumber is 2.
			col = new System.Data.DataColumn();
			col.ColumnName = "ID";
			// Type.GetType resolves each core type from its full name string, so a misspelt name
			// yields null rather than a compile error.
			col.DataType = System.Type.GetType("System.Guid");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "ACISSID";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "TargetNumber";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "AssociateNumber";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "RefNum";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Source";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "MinimizedTime";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "SiteID";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "CallerIDName";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Synopsis";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "PostDigits";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Minimizations";
			col.DataType = System.Type.GetType("System.Byte");
			_callsDbTable.Columns.Add(col);
			
			col = new System.Data.DataColumn();
			col.ColumnName = "Classification";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Comments";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Language";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Status";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Syn1Lock";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);			

			col = new System.Data.DataColumn();
			col.ColumnName = "Audio";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Progress";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "SMS";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);
			
			col = new System.Data.DataColumn();
			col.ColumnName = "Redirected";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "RedirectedNumber";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "AudioLock";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "StartTime";
			col.DataType = System.Type.GetType("System.DateTime");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "StopTime";
			col.DataType = System.Type.GetType("System.DateTime");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Duration";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "TargetUser";
			col.DataType = System.Type.GetType("System.Guid");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "AssociateSubscriber";
			col.DataType = System.Type.GetType("System.Guid");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "PttRecordType";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "AudioFileNumber";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "FirstTower";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "LastTower";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "FK_Targets_ID";
			col.DataType = System.Type.GetType("System.Guid");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Direction";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IAP";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "AssociateNumberType";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "PreDigits";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "TextMessage";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			// AddRow(Parameters) reaches columns by name, so parameter keys must name these
			// columns, for example "@caller" for caller.
			col.ColumnName = "caller";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "called";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "TranscriptFileNumber";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "CCCStartTime";
			col.DataType = System.Type.GetType("System.DateTime");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "CCCDuration";
			col.DataType = System.Type.GetType("System.Int32");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IgnoreForMatch";
			col.DataType = System.Type.GetType("System.Byte");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Synopsis2";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "MessageMinimizationState";
			col.DataType = System.Type.GetType("System.Byte");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "OriginalSMS";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "AudioCheckSum";
			// The string "System.Byte[]" gives an array-typed column; AddRow(Parameters) assigns
			// such values directly, because a byte array's ToString is never blank.
			col.DataType = System.Type.GetType("System.Byte[]");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IsInternetData";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IsMMS";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "MonitorUser";
			col.DataType = System.Type.GetType("System.Guid");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "CallType";
			col.DataType = System.Type.GetType("System.Byte");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "CallRef";
			col.DataType = System.Type.GetType("System.String");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "CreatedTime";
			col.DataType = System.Type.GetType("System.DateTime");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IsHLR";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IsMatched";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "IsRCS";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "Selected";
			col.DataType = System.Type.GetType("System.Boolean");
			_callsDbTable.Columns.Add(col);

			col = new System.Data.DataColumn();
			col.ColumnName = "RawLineFromFile";
			col.DataType = System.Type.GetType("System.String");
			// The last column added, so it takes the final index of any array passed to
			// AddRow(object[]).
			_callsDbTable.Columns.Add(col);
		}
	}
}
