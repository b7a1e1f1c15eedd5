/*
 * Describes one SQL column or parameter whose values are set once in the constructor and then only
 * read through getters. It keeps position, SqlDbType, size, nullability and the computed, identity
 * and output flags, and folds the last three into one read-only test.
 */
using System.Data;

namespace BradaVan.Global.DBAccess
{
	public class SqlField
	{

		private int _colOrder;
		private bool _isComputed;
		private bool _isOutputParam;
		private bool _isIdentity;
		private bool _isNullable;
		private string _name = "";
		private string _colDesc = "";
		private SqlDbType _type;
		private short _size;

		public SqlField(int columnOrder_, bool isComputed_, bool isOutputParam_,bool isIdentity_,  bool isNullable_, string name_, SqlDbType type_,  short Size_, string ColDesc_) 
		{
			_colOrder = columnOrder_;
			_isComputed = isComputed_;
			_isOutputParam = isOutputParam_;
			_isNullable = isNullable_;
			_name = name_;
			_type = type_;
			_isIdentity = isIdentity_;
			_size = Size_;
			// A null description is stored as an empty string, so ColumnDescription never returns
			// null.
			_colDesc = ColDesc_ == null ? "" : ColDesc_;  
		}

		public string Name
		{
			get {return _name;}
		}
		public SqlDbType DataType
		{
			get {return _type;}
		}
		public int ColumnOrder
		{
			get {return _colOrder;}
		}

		public bool IsNullable
		{
			get {return _isNullable;}
		}
		public bool IsOutputParam
		{
			get {return _isOutputParam;}
		}
		public bool IsComputed
		{
			get {return _isComputed;}
		}
		public bool IsIdentity
		{
			get {return _isIdentity;}
		}

		/// <summary>
		/// True if any one of the three flags is set; for example, an identity column that is
		/// neither computed nor an output parameter still counts as read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get {return this.IsComputed || this.IsOutputParam || this.IsIdentity;}
		}

		public short Size
		{
			get {return _size;}
		}

		public string ColumnDescription
		{
			get {return _colDesc;}
		}


	}
}
