using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BradaVan.Global.Prot
{
	/// <summary>Writes tagged elements (see CompoundTypeBase); compound blocks may nest.</summary>
	public class EncoderBuffer : IBuffer
	{
		private readonly MemoryStream _stream = new MemoryStream();
		private readonly BinaryWriter _writer;
		private readonly Stack<long> _open = new Stack<long>();

		public EncoderBuffer()
		{
			_writer = new BinaryWriter(_stream);
		}

		public int Length
		{
			get { return (int)_stream.Length; }
		}

		public byte[] ToArray()
		{
			return _stream.ToArray();
		}

		public void CompoundTypeStart(Enum tag)
		{
			_writer.Write(Convert.ToByte(tag));
			_open.Push(_stream.Position);
			_writer.Write(0);
		}

		public void CompoundTypeEnd()
		{
			long start = _open.Pop();
			long end = _stream.Position;
			_stream.Position = start;
			_writer.Write((int)(end - start - 4));
			_stream.Position = end;
		}

		/// <summary>A null value writes nothing.</summary>
		public void AddCompoundType(Enum tag, CompoundTypeBase value)
		{
			if (value == null)
				return;
			CompoundTypeStart(tag);
			value.EncodeTo(this);
			CompoundTypeEnd();
		}

		public void AddGUID(Enum tag, Guid value)
		{
			Add(tag, value.ToByteArray());
		}

		public void AddENUM_BYTE(Enum tag, Enum value)
		{
			Add(tag, new[] { Convert.ToByte(value) });
		}

		public void AddDATETIME(Enum tag, DateTime value)
		{
			Add(tag, BitConverter.GetBytes(value.ToBinary()));
		}

		public void AddINTEGER(Enum tag, int value)
		{
			Add(tag, BitConverter.GetBytes(value));
		}

		public void AddINTEGER64(Enum tag, long value)
		{
			Add(tag, BitConverter.GetBytes(value));
		}

		/// <summary>UTF-8; null is written as empty.</summary>
		public void AddSTRING(Enum tag, string value)
		{
			Add(tag, Encoding.UTF8.GetBytes(value ?? ""));
		}

		private void Add(Enum tag, byte[] payload)
		{
			_writer.Write(Convert.ToByte(tag));
			_writer.Write(payload.Length);
			_writer.Write(payload);
		}
	}
}
