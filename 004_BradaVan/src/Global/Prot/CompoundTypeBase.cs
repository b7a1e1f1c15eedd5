using System;
using System.IO;

namespace BradaVan.Global.Prot
{
	/// <summary>
	/// Base of the tagged binary PDUs (STP, FTS). An element is: tag (1 byte), payload length
	/// (int32, little-endian), payload. A compound type's payload is the list of its elements.
	/// </summary>
	public abstract class CompoundTypeBase
	{
		protected abstract void Encode(EncoderBuffer buffer);
		protected abstract void Decode(DecoderBuffer buffer);

		/// <summary>Encodes this object as one element with the given tag.</summary>
		public IBuffer Encode(Enum tag)
		{
			EncoderBuffer buffer = new EncoderBuffer();
			buffer.AddCompoundType(tag, this);
			return buffer;
		}

		/// <summary>Why the last Decode(tag, data) returned false; null after a good one.</summary>
		public string DecodingError { get; private set; }

		/// <summary>
		/// Decodes the element with the given tag from data into this object.
		/// False when the element is missing or the data is cut short or malformed.
		/// </summary>
		public bool Decode(Enum tag, byte[] data)
		{
			DecodingError = null;
			try
			{
				DecodingContext top = new DecodingContext(data, 0, data.Length);
				int pos = top.GetPos(tag);
				if (pos == -1)
				{
					DecodingError = "No element " + tag;
					return false;
				}
				Decode(new DecoderBuffer(new DecodingContext(data, pos, top.GetLength(pos))));
				return true;
			}
			catch (InvalidDataException x)
			{
				DecodingError = x.Message;
				return false;
			}
		}

		/// <summary>Makes this object a copy of other (same type) through its encoding.</summary>
		public void CopyContent(CompoundTypeBase other)
		{
			EncoderBuffer buffer = new EncoderBuffer();
			other.Encode(buffer);
			byte[] data = buffer.ToArray();
			Decode(new DecoderBuffer(new DecodingContext(data, 0, data.Length)));
		}

		internal void EncodeTo(EncoderBuffer buffer)
		{
			Encode(buffer);
		}

		internal void DecodeFrom(DecoderBuffer buffer)
		{
			Decode(buffer);
		}
	}
}
