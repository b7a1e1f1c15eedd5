using System;
using System.Collections;
using System.Data;

namespace BradaVan.Global.DBAccess
{
	/// <summary>
	/// Describes the columns of one table or view. Fields are kept in insertion order and can be
	/// looked up case-insensitively by name.
	/// </summary>
	public class SqlFieldCollection : IEnumerable
	{

		private string _dbObjectName = "";
		/// <summary>
		/// Maps lower-cased SqlDbType names to their enum values, e.g. "nvarchar" to
		/// SqlDbType.NVarChar.
		/// </summary>
		private Hashtable _sqlDbTypes;
		/// <summary>
		/// Maps the upper-cased field name to its position in _fields.
		/// </summary>
		private Hashtable _fieldMetadata;
		/// <summary>
		/// Holds the computed Names and FieldOffsets arrays. Add does not clear these entries, so
		/// adding a field after a read leaves the cached arrays stale.
		/// </summary>
		private Hashtable _cache;
		private ArrayList _fields;

		public string TableOrViewName
		{
			get {return _dbObjectName;}
		}

		public SqlFieldCollection(string TableOrViewName)
		{
			_dbObjectName = TableOrViewName;

			_sqlDbTypes = new Hashtable();
			// Only the types listed here are accepted by Add; any other type name makes the
			// unboxing cast there throw.
			_sqlDbTypes[SqlDbType.BigInt.ToString().ToLower()] = SqlDbType.BigInt;
			_sqlDbTypes[SqlDbType.Binary.ToString().ToLower()] = SqlDbType.Binary;
			_sqlDbTypes[SqlDbType.Bit.ToString().ToLower()] = SqlDbType.Bit;
			_sqlDbTypes[SqlDbType.Char.ToString().ToLower()] = SqlDbType.Char;
			_sqlDbTypes[SqlDbType.DateTime.ToString().ToLower()] = SqlDbType.DateTime;
			_sqlDbTypes[SqlDbType.Date.ToString().ToLower()] = SqlDbType.Date;
			_sqlDbTypes[SqlDbType.Time.ToString().ToLower()] = SqlDbType.Time;
			_sqlDbTypes[SqlDbType.DateTime2.ToString().ToLower()] = SqlDbType.DateTime2;
			_sqlDbTypes[SqlDbType.DateTimeOffset.ToString().ToLower()] = SqlDbType.DateTimeOffset;
			_sqlDbTypes[SqlDbType.Decimal.ToString().ToLower()] = SqlDbType.Decimal;
			_sqlDbTypes[SqlDbType.Float.ToString().ToLower()] = SqlDbType.Float;
			_sqlDbTypes[SqlDbType.Image.ToString().ToLower()] = SqlDbType.Image;
			_sqlDbTypes[SqlDbType.Int.ToString().ToLower()] = SqlDbType.Int;
			_sqlDbTypes[SqlDbType.Money.ToString().ToLower()] = SqlDbType.Money;
			_sqlDbTypes[SqlDbType.NChar.ToString().ToLower()] = SqlDbType.NChar;
			_sqlDbTypes[SqlDbType.NText.ToString().ToLower()] = SqlDbType.NText;
			_sqlDbTypes[SqlDbType.NVarChar.ToString().ToLower()] = SqlDbType.NVarChar;
			_sqlDbTypes[SqlDbType.Real.ToString().ToLower()] = SqlDbType.Real;
			_sqlDbTypes[SqlDbType.SmallDateTime.ToString().ToLower()] = SqlDbType.SmallDateTime;
			_sqlDbTypes[SqlDbType.SmallInt.ToString().ToLower()] = SqlDbType.SmallInt;
			_sqlDbTypes[SqlDbType.SmallMoney.ToString().ToLower()] = SqlDbType.SmallMoney;
			_sqlDbTypes[SqlDbType.Text.ToString().ToLower()] = SqlDbType.Text;
			_sqlDbTypes[SqlDbType.Timestamp.ToString().ToLower()] = SqlDbType.Timestamp;
			_sqlDbTypes[SqlDbType.TinyInt.ToString().ToLower()] = SqlDbType.TinyInt;
			_sqlDbTypes[SqlDbType.UniqueIdentifier.ToString().ToLower()] = SqlDbType.UniqueIdentifier;
			_sqlDbTypes[SqlDbType.VarBinary.ToString().ToLower()] = SqlDbType.VarBinary;
			_sqlDbTypes[SqlDbType.VarChar.ToString().ToLower()] = SqlDbType.VarChar;
			_sqlDbTypes[SqlDbType.Variant.ToString().ToLower()] = SqlDbType.Variant;
			_sqlDbTypes[SqlDbType.Xml.ToString().ToLower()] = SqlDbType.Xml;
			_sqlDbTypes["numeric"] = SqlDbType.Decimal;
			_sqlDbTypes["sql_variant"] = SqlDbType.Variant;

			_fields = new ArrayList();
			_fieldMetadata = new Hashtable();
			_cache = new Hashtable();
		}

		
		
		#region Access To Items, Count, these protocols are used to support the ADO.net use for filling DataSet from stored procedures
		/// <summary>
		/// How many fields are in this collection.
		/// </summary>
		public int Count
		{
			get {return _fields.Count;}
		}

		/// <summary>
		/// Get an indivudal field by the field name
		/// </summary>
		public SqlField this[string FieldName]
		{
			// An unknown name gives null from the table, and the unboxing cast then throws
			// NullReferenceException.
			get {return this[(int)_fieldMetadata[FieldName.ToUpper()]];}
		}
			
		/// <summary>
		/// Get an individual SqlField by it's numerical index value.
		/// </summary>
		public SqlField this[int index]
		{
			get 
			{
				return (SqlField)_fields[index];
			}
		}

		/// <summary>
		/// Get a collection of all of the field names available in this collection.
		/// </summary>
		public  string[] Names
		{
			get
			{
				//return from cache if available
				if (_cache["Names"] != null)
					return (string[])_cache["Names"];

				//put it in cache.
				ArrayList values = new ArrayList(); 

				//for each SqlField that we've got
				for(int i=0; i < this.Count; i++)
					values.Add(((SqlField)_fields[i]).Name);

				//convert arraylist to strings so it can be returned
				string[] ret = new string[this.Count];
				// The same array instance is cached and returned, so a caller that edits it
				// changes every later result.
				values.CopyTo(ret);
				//cache this data and return it to user
				_cache["Names"] = ret;

				return ret;
			}
		}

		/// <summary>
		/// Get an ordinal list of each field in this collection.
		/// </summary>
		public  int[] FieldOffsets
		{ 
			get
			{
				//return from cache if available
				if (_cache["FieldOffsets"] != null)
					return (int[])_cache["FieldOffsets"];

				//put it in cache.
				ArrayList values = new ArrayList(); 

				//for each SqlField that we've got
				for(int i=0; i < this.Count; i++)
					values.Add(((SqlField)_fields[i]).ColumnOrder);

				//convert arraylist to ints so it can be returned
				int[] ret = new int[this.Count];
				values.CopyTo(ret);
				//cache this data and return it to user
				_cache["FieldOffsets"] = ret;

				return ret;
			}			
		}

		#endregion

		#region Construction Helpers
		protected void Add(SqlField f)
		{
			// A repeated name points the lookup at the newest field, but the older one stays in
			// _fields and is still counted.
			_fieldMetadata[f.Name.ToUpper()] = _fields.Count;
			_fields.Add(f);
		}
		
		/// <summary>
		/// The type name is matched case-insensitively, e.g. "VarChar" and "varchar" give the same
		/// type.
		/// </summary>
		public void Add(int colOrder, bool isComputed, bool isOutputParam, bool isIdentity, bool isNullable, string name, string SqlDbTypeName, short Size, string ColDescription)
		{
			this.Add(
				new SqlField(colOrder, isComputed, isOutputParam, isIdentity,isNullable, name, (SqlDbType)_sqlDbTypes[SqlDbTypeName.ToLower()], Size, ColDescription)
				);
		}

		public int IndexOf(SqlField f)
		{ 
			return _fields.IndexOf(f);
		}
		#endregion


		#region IEnumerable Members

		/// <summary>
		/// return enumeration for the fields.
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return _fields.GetEnumerator();
		}

		#endregion
	}
}
