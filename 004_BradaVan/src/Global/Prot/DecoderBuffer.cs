using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BradaVan.Global.Prot
{
	/// <summary>
	/// Reads tagged elements of the current block. A missing element gives the default;
	/// a payload of the wrong size throws InvalidDataException.
	/// </summary>
	public class DecoderBuffer
	{
		private readonly Stack<DecodingContext> _contexts = new Stack<DecodingContext>();

		public DecoderBuffer(DecodingContext context)
		{
			_contexts.Push(context);
		}

		private DecodingContext Current
		{
			get { return _contexts.Peek(); }
		}

		public int GetItemCount(Enum tag)
		{
			return Current.GetCount(tag);
		}

		/// <summary>Makes the nested block with this tag current (empty when missing).</summary>
		public void LoadSubclassContext(Enum tag)
		{
			int pos = Current.GetPos(tag);
			_contexts.Push(pos == -1 ? new DecodingContext(Current.Data, 0, 0) : new DecodingContext(Current.Data, pos, Current.GetLength(pos)));
		}

		public void UnloadSubclassContext()
		{
			_contexts.Pop();
		}

		/// <summary>
		/// Decodes the index-th block with this tag as an instance of type, or of the subclass
		/// the type picks when it implements IHasSubType. Null when missing.
		/// </summary>
		public CompoundTypeBase GetCompoundType(Enum tag, Type type, int index = 0)
		{
			int pos = Current.GetPos(tag, index);
			if (pos == -1)
				return null;
			DecodingContext context = new DecodingContext(Current.Data, pos, Current.GetLength(pos));
			CompoundTypeBase value = (CompoundTypeBase)Activator.CreateInstance(type);
			IHasSubType chooser = value as IHasSubType;
			if (chooser != null)
				value = chooser.CreateSubType(context) ?? value;
			value.DecodeFrom(new DecoderBuffer(context));
			return value;
		}

		public Guid GetGuid(Enum tag, Guid defaultValue, int index = 0)
		{
			byte[] b = Get(tag, index, 16);
			return b == null ? defaultValue : new Guid(b);
		}

		public int GetENUM_BYTE(Enum tag, Enum defaultValue)
		{
			byte[] b = Get(tag, 0, 1);
			return b == null ? Convert.ToInt32(defaultValue) : b[0];
		}

		public DateTime GetDateTime(Enum tag, DateTime defaultValue)
		{
			byte[] b = Get(tag, 0, 8);
			return b == null ? defaultValue : DateTime.FromBinary(BitConverter.ToInt64(b, 0));
		}

		public int GetInteger(Enum tag, int defaultValue, int index = 0)
		{
			byte[] b = Get(tag, index, 4);
			return b == null ? defaultValue : BitConverter.ToInt32(b, 0);
		}

		public long GetInteger64(Enum tag, long defaultValue)
		{
			byte[] b = Get(tag, 0, 8);
			return b == null ? defaultValue : BitConverter.ToInt64(b, 0);
		}

		public string GetString(Enum tag, string defaultValue)
		{
			byte[] b = Get(tag, 0, -1);
			return b == null ? defaultValue : Encoding.UTF8.GetString(b);
		}

		private byte[] Get(Enum tag, int index, int size)
		{
			int pos = Current.GetPos(tag, index);
			if (pos == -1)
				return null;
			int length = Current.GetLength(pos);
			if (size != -1 && length != size)
				throw new InvalidDataException("Element " + tag + " has " + length + " bytes, expected " + size);
			byte[] b = new byte[length];
			Array.Copy(Current.Data, pos, b, 0, length);
			return b;
		}
	}
}
