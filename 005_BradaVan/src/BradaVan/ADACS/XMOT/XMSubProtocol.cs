/*
 * Defines the framework for turning protocol messages into bytes and back, and into readable text.
 * XMSubProtocol maps each one-byte message ID to a message type and creates empty instances of it
 * by reflection. XMBase subclasses describe their own fields through DoEncode, DoDecode and
 * DoPrint, and pass each field to EncodeItem, DecodeItem and PrintItem, which pick a wire format
 * from the field's value or declared type. Encoding starts at offset 3 of a growable buffer, and
 * decoding reads a 3-byte little-endian body length at offset 3 before the body. Nested XMBase
 * fields recurse through the same helpers.
 */
using System;

using System.Collections.Generic;

namespace BradaVan.ADACS.XMOT
{
	/// <summary>
	/// Base class for decoding/encoding all types of messages.
	/// </summary>
	public abstract class XMSubProtocol
	{
	#region Accessor methods

		/// <summary>
		/// Simple accessor to Subprotocol ID
		/// </summary>
		public XMSubProtocolID SubProtocolID
		{
			get { return m_subProtocolID; }
			set { m_subProtocolID = value; }
		}

		#endregion
	
	#region Variables

		/// <summary>
		/// Subprotocol ID
		/// </summary>
		private XMSubProtocolID m_subProtocolID;

		#endregion

		#region Member functions

		/// <summary>
		/// Generate a XM object based on its ID.
		/// </summary>
		/// <param name="messageID">The message ID as passed in the XM header</param>
		public XMBase GenerateXM(byte messageID)
		{
			// The message ID is used directly as an index into m_messageMap, so any byte at or
			// beyond the number of registered types is rejected here instead of raising an index
			// exception.
			if (messageID >= m_messageMap.Count)
			{
				throw new XMException(string.Format(
						"unknown message ID ({0})", messageID));
			}

			// A mapped type needs a public parameterless constructor; otherwise GetConstructor
			// returns null and the Invoke call throws a NullReferenceException.
			return (XMBase)
				(m_messageMap[messageID].GetConstructor(Type.EmptyTypes).Invoke(null));
		}

        /// <summary>
        /// The list is handed out by reference, so the position at which each type is added becomes
        /// its message ID for GenerateXM.
        /// </summary>
        public List<System.Type> MessageMap { get { return m_messageMap; } }
        #endregion

		#region Variables

		/// <summary>
		/// Mapping to all messages
		/// </summary>
		private List<Type> m_messageMap = new List<Type>();

		#endregion
	}


	/// <summary>
	/// Abstract class defining CHW base message
	/// </summary>
	public abstract class XMBase
	{
	#region Virtual members

		/// <summary>
		/// Implementations write their fields starting at size and advance it; they may replace
		/// buffer through AdjustSize, which is why it is passed by ref.
		/// </summary>
		protected abstract void DoEncode(
			ref byte[] buffer,
			ref int size,
			Type myType);

		/// <summary>
		/// Implementations read fields from pos within len bytes and advance pos past what they
		/// consume.
		/// </summary>
		protected abstract void DoDecode(
			byte[] buffer,
			ref int pos,
			int len,
			Type myType);


		/// <summary>
		/// baseClass is true for the top-level call from Print and false when PrintItem prints a
		/// nested message.
		/// </summary>
		protected abstract void DoPrint(
			System.Text.StringBuilder text,
			Type myType,
			XMPrintOptions po,
			bool baseClass);

		#endregion

	#region Functions

        /// <summary>
        /// Builds a "major.minor.build.revision" string from the version of the assembly that
        /// contains XMBase.
        /// </summary>
        public static string AssemblyVersion()
        {
            return string.Format("{0}.{1}.{2}.{3}",
                typeof(XMBase).Assembly.GetName().Version.Major,
                typeof(XMBase).Assembly.GetName().Version.Minor,
                typeof(XMBase).Assembly.GetName().Version.Build,
                typeof(XMBase).Assembly.GetName().Version.Revision);
        }

		/// <summary>
		/// Encode the message
		/// </summary>
		/// <returns>Byte buffer containing encoded message</returns>
		public byte[] Encode()
		{
			// Starts at 128 bytes; AdjustSize grows the array whenever a field would not fit.
			byte[] buffer = new byte[128];
			// The first three bytes are skipped by the encoding shown here and stay zero unless
			// DoEncode writes them.
			int pos = 3;

			DoEncode(ref buffer, ref pos, GetType());

			// Trims the spare capacity, so the returned array is exactly as long as the bytes
			// written.
			Array.Resize(ref buffer, pos);

			return buffer;
		}

		/// <summary>
		/// Encode an item.
		/// </summary>
		/// <param name="buffer">The buffer to encode into</param>
		/// <param name="size">The position within the buffer to encode from</param>
		/// <param name="type">The type of the item </param>
		/// <param name="value">The typed value of the item</param>
		protected void EncodeItem(ref byte[] buffer,
			ref int size,
			Type type,
			object value)
		{
			// Primitive branches test the runtime type of value, while Guid, DateTime, byte[],
			// string and XM classes test the declared type, which lets those types be written even
			// when value is null.
			if (value is ulong)
			{
				AdjustSize(ref buffer, size, 8);

				ulong tempValue = (ulong)value;
				byte length = 8;

				while (length > 0)
				{
					// Multi-byte integers go out least significant byte first; for example the int
					// -2 is written as FE FF FF FF.
					buffer[size] = (byte)(tempValue & 0xFF);
					length--;
					size++;
					tempValue = tempValue >> 8;
				}
			}
			else if (value is long)
			{
				AdjustSize(ref buffer, size, 8);

				long tempValue = (long)value;
				byte length = 8;

				while (length > 0)
				{
					buffer[size] = (byte)(tempValue & 0xFF);
					length--;
					size++;
					tempValue = tempValue >> 8;
				}
			}
			else if (value is uint)
			{
				AdjustSize(ref buffer, size, 4);

				uint tempValue = (uint)value;
				byte length = 4;

				while (length > 0)
				{
					buffer[size] = (byte)(tempValue & 0xFF);
					length--;
					size++;
					tempValue = tempValue >> 8;
				}
			}
			else if (value is Int32)
			{
				AdjustSize(ref buffer, size, 4);

				int tempValue = (int)value;
				byte length = 4;

				while (length > 0)
				{
					buffer[size] = (byte)(tempValue & 0xFF);
					length--;
					size++;
					tempValue = tempValue >> 8;
				}
			}
			else if (value is ushort)
			{
				AdjustSize(ref buffer, size, 2);

				// A 2-byte value is written little-endian, so 0x1234 becomes 34 12.
				buffer[size++] = (byte)((ushort)value & 0xFF);
				buffer[size++] = (byte)(((ushort)value >> 8) & 0xFF);
			}
			else if (value is short)
			{
				AdjustSize(ref buffer, size, 2);

				buffer[size++] = (byte)((short)value & 0xFF);
				buffer[size++] = (byte)(((short)value >> 8) & 0xFF);
			}
			else if (value is byte)
			{
				AdjustSize(ref buffer, size, 1);

				buffer[size++] = (byte)value;
			}
			else if (value is sbyte)
			{
				AdjustSize(ref buffer, size, 1);

				buffer[size++] = (byte)(sbyte)value;
			}
			else if (value is bool)
			{
				AdjustSize(ref buffer, size, 1);

				// Only the bytes 1 and 0 are produced for a bool.
				buffer[size++] = ((bool)value) ? (byte)1 : (byte)0;
			}
			else if (value is Enum)
			{
				// Only enums backed by byte or int are written; with any other underlying type the
				// switch matches no case and nothing is emitted.
				switch (((Enum)value).GetTypeCode())
				{
					case TypeCode.Byte:
						{
							AdjustSize(ref buffer, size, 1);

							buffer[size++] = (byte)value;
						}
						break;

					case TypeCode.Int32:
						{
							AdjustSize(ref buffer, size, 4);

							int localValue = (int)value;
							byte length = 4;

							while (length > 0)
							{
								buffer[size++] = (byte)(localValue & 0xFF);
								length--;
								localValue = localValue >> 8;
							}
						}
						break;
				}
			}
			else if (value is float)
			{
				AdjustSize(ref buffer, size, 4);

				// float and char go through BitConverter, so their byte order follows the machine,
				// while the shifted integer types are always little-endian.
				BitConverter.GetBytes((float)value).CopyTo(buffer, size);
				size += 4;
			}
			else if (value is double)
			{
				AdjustSize(ref buffer, size, 8);

				// A double is written as its raw IEEE bit pattern, reusing the 8-byte
				// little-endian loop.
				long tempValue = BitConverter.DoubleToInt64Bits((double)value);
				byte length = 8;

				while (length > 0)
				{
					buffer[size] = (byte)(tempValue & 0xFF);
					length--;
					size++;
					tempValue = tempValue >> 8;
				}
			}
			else if (value is char)
			{
				AdjustSize(ref buffer, size, 2);

				BitConverter.GetBytes((char)value).CopyTo(buffer, size);
				size += 2;
			}
			else if (type == typeof(Guid))
			{
				AdjustSize(ref buffer, size, 16);
				// A null Guid is written as 16 zero bytes.
				if (value == null)
				{
					new byte[16].CopyTo(buffer, size);
				}
				else
				{
					((Guid)value).ToByteArray().CopyTo(buffer, size);

				}
				size += 16;
				
			}
			else if (type == typeof(DateTime))
			{
				AdjustSize(ref buffer, size, 8);

				// ToBinary keeps both the ticks and the DateTime kind in one 64-bit value, which
				// FromBinary restores on decode.
				long tempValue = ((DateTime)value).ToBinary();
				byte length = 8;

				while (length > 0)
				{
					buffer[size] = (byte)(tempValue & 0xFF);
					length--;
					size++;
					tempValue = tempValue >> 8;
				}
			}
			else if (type == typeof(byte[]))
			{
				// A null array is marked by the 3-byte length FF FF FF, which DecodeItem reads
				// back as null.
				if (value == null)
				{
					AdjustSize(ref buffer, size, 3);

					buffer[size++] = 0xFF;
					buffer[size++] = 0xFF;
					buffer[size++] = 0xFF;
				}
				else
				{
					byte[] array = (byte[])value;

					// The length has to fit in 24 bits; an array of 16,777,216 bytes or more is
					// written as the null marker instead.
					if (array.Length < (1 << 24))
					{
						int length = array.Length;

						AdjustSize(ref buffer, size, length + 3);

						// Writes the 3-byte little-endian length, for example 300 bytes becomes 2C
						// 01 00, followed by the array contents.
						byte pos = 3;
						while (pos > 0)
						{
							buffer[size++] = (byte)(length & 0xFF);
							pos--;
							length = length >> 8;
						}

						array.CopyTo(buffer, size);
						size += array.Length;
					}
					else
					{
						AdjustSize(ref buffer, size, 3);

						buffer[size++] = 0xFF;
						buffer[size++] = 0xFF;
						buffer[size++] = 0xFF;
					}
				}
			}
			else if (type == typeof(String))
			{
				if (value == null)
				{
					AdjustSize(ref buffer, size, 2);

					buffer[size++] = 0xFF;
					buffer[size++] = 0xFF;
				}
				else
				{
					string tempValue = (string)value;
					byte[] textBytes = System.Text.Encoding.Default.GetBytes(tempValue.ToCharArray());

					// The reserved space and the 2-byte prefix both use the byte count produced
					// by Encoding.Default.
					AdjustSize(ref buffer, size, textBytes.Length + 2);

					// The 2-byte little-endian prefix holds the encoded byte count, not the
					// character count; a null string is written as FF FF instead.
					buffer[size++] = (byte)((short)textBytes.Length & 0xFF);
					buffer[size++] = (byte)(((short)textBytes.Length >> 8) & 0xFF);

					textBytes.CopyTo(buffer, size);
					size += textBytes.Length;
				}
			}
			else if (IsXMClass(type))
			{
				// A null nested message is written as the FF FF FF marker; a non-null one writes
				// its own fields through its DoEncode.
				if (value == null)
				{
					AdjustSize(ref buffer, size, 3);

					buffer[size++] = 0xFF;
					buffer[size++] = 0xFF;
					buffer[size++] = 0xFF;
				}
				else
				{
					((XMBase)value).DoEncode(ref buffer, ref size, ((XMBase)value).GetType());
				}
			}
		}

		/// <summary>
		/// Decode a buffer
		/// </summary>
		/// <param name="buffer">Buffer to decode</param>
		public void Decode(byte[] buffer)
		{
			// Six bytes is the smallest input that holds the three skipped bytes and the 3-byte
			// length.
			if (buffer.Length < 6)
			{
				throw new XMException("Not enough data: PDU header or size");
			}

			int pos = 3;
			// Reads the body length from bytes 3 to 5 and leaves pos at 6, where DoDecode starts.
			int len = GetLen(buffer, ref pos);
			// The declared body must fit in the bytes after the 6-byte header; for a 20-byte
			// buffer a length of 14 passes and 15 throws.
			if (len > (buffer.Length - 6))
			{
				throw new XMException("Not enough data: PDU body");
			}

			DoDecode(buffer, ref pos, len, GetType());
		}


		/// <summary>
		/// Decode an item from the data buffer
		/// </summary>
		/// <param name="buffer">The buffer to decode from</param>
		/// <param name="pos">The position within the buffer to decode</param>
		/// <param name="dataLeft">Amount of data left in buffer</param>
		/// <param name="type">The type of the item</param>
		/// <param name="value">The item value</param>
		/// <returns>The decoded item</returns>
		protected object DecodeItem(
			byte[] buffer,
			ref int pos,
			ref int dataLeft,
			Type type,
			object value,
			string fieldName)
		{
			// As in EncodeItem, value must already hold a boxed value of the field's type for the
			// primitive branches to match, because dispatch uses its runtime type.
			if (value is ulong)
			{
				CheckDataLeftForValue(dataLeft, 8, pos, fieldName);

				ulong tempValue = 0;
				byte bits = 0;
				while (bits < 8)
				{
					// Each byte is multiplied by 256 raised to its index, so the first byte is the
					// least significant.
					ulong data = ((ulong)1) << ((8 * bits));
					tempValue += data * buffer[pos++];
					bits++;
					dataLeft--;
				}

				return tempValue;
			}
			else if (value is float)
			{
				CheckDataLeftForValue(dataLeft, 4, pos, fieldName);

				// BitConverter reads the float in machine byte order, matching how EncodeItem
				// wrote it.
				double tempValue = BitConverter.ToSingle(buffer, pos);
				pos += 4;

				dataLeft -= 4;

				return (float)tempValue;
			}
			else if (value is char)
			{
				CheckDataLeftForValue(dataLeft, 2, pos, fieldName);

				char tempValue = BitConverter.ToChar(buffer, pos);
				pos += 2;

				dataLeft -= 2;

				return tempValue;
			}
			else if (value is double)
			{
				CheckDataLeftForValue(dataLeft, 8, pos, fieldName);

				ulong tempValue = 0;
				byte bits = 0;
				while (bits < 8)
				{
					ulong data = ((ulong)1) << ((8 * bits));
					tempValue += data * buffer[pos++];
					bits++;
					dataLeft--;
				}

				return BitConverter.Int64BitsToDouble((long)tempValue);
			}
			else if (value is long)
			{
				CheckDataLeftForValue(dataLeft, 8, pos, fieldName);

				ulong tempValue = 0;
				byte bits = 0;
				while (bits < 8)
				{
					ulong data = ((ulong)1) << ((8 * bits));
					tempValue += data * buffer[pos++];
					bits++;
					dataLeft--;
				}

				return (long)tempValue;
			}
			else if (value is uint)
			{
				CheckDataLeftForValue(dataLeft, 4, pos, fieldName);

				uint tempValue = 0;
				byte bits = 4;
				while (bits > 0)
				{
					// Each byte enters at the top and earlier bytes shift down; for 01 02 03 04
					// the result is 0x04030201.
					tempValue = (uint)((tempValue >> 8) + (buffer[pos++] << 24));
					bits--;
					dataLeft--;
				}

				return tempValue;
			}
			else if (value is int)
			{
				CheckDataLeftForValue(dataLeft, 4, pos, fieldName);

				uint tempValue = 0;
				byte bits = 4;
				while (bits > 0)
				{
					tempValue = (uint)((tempValue >> 8) + (buffer[pos++] << 24));
					bits--;
					dataLeft--;
				}

				return (int)tempValue;
			}
			else if (value is ushort)
			{
				CheckDataLeftForValue(dataLeft, 2, pos, fieldName);

				ushort tempValue = (ushort)(buffer[pos++]);
				tempValue |= (ushort)(((ushort)buffer[pos++]) << 8);

				dataLeft -= 2;

				return tempValue;
			}
			else if (value is short)
			{
				CheckDataLeftForValue(dataLeft, 2, pos, fieldName);

				ushort tempValue = (ushort)(buffer[pos++]);
				tempValue |= (ushort)(((ushort)buffer[pos++]) << 8);

				dataLeft -= 2;

				return (short)tempValue;
			}
			else if (value is byte)
			{
				CheckDataLeftForValue(dataLeft, 1, pos, fieldName);

				dataLeft--;

				return buffer[pos++];
			}
			else if (value is sbyte)
			{
				CheckDataLeftForValue(dataLeft, 1, pos, fieldName);

				dataLeft--;

				return (sbyte)buffer[pos++];
			}
			else if (value is bool)
			{
				CheckDataLeftForValue(dataLeft, 1, pos, fieldName);

				dataLeft--;

				// Any byte other than 1 decodes as false.
				return ((buffer[pos++] == 1));
			}
			else if (value is Enum)
			{
				switch (((Enum)value).GetTypeCode())
				{
					// The enum branches return the raw underlying byte or int, not a value of the
					// enum type.
					case TypeCode.Byte:
						CheckDataLeftForValue(dataLeft, 1, pos, fieldName);

						dataLeft--;

						return buffer[pos++];

					case TypeCode.Int32:
						{
							CheckDataLeftForValue(dataLeft, 4, pos, fieldName);

							uint tempValue = 0;
							byte bits = 4;
							while (bits > 0)
							{
								tempValue = (uint)((tempValue >> 8) + (buffer[pos++] << 24));
								bits--;
								dataLeft--;
							}

							return (int)tempValue;
						}
				}
			}
			else if (type == typeof(Guid))
			{
				CheckDataLeftForValue(dataLeft, 16, pos, fieldName);

				byte[] tempArray = new byte[16];
				Array.Copy(buffer, pos, tempArray, 0, 16);
				Guid tempValue = new Guid(tempArray);
				pos += 16;

				dataLeft -= 16;

				return tempValue;
			}
			else if (type == typeof(DateTime))
			{
				CheckDataLeftForValue(dataLeft, 8, pos, fieldName);

				ulong tempValue = 0;
				byte bits = 0;
				while (bits < 8)
				{
					ulong data = ((ulong)1) << ((8 * bits));
					tempValue += data * buffer[pos++];
					bits++;
					dataLeft--;
				}

				return DateTime.FromBinary((long)tempValue);
			}
			else if (type == typeof(string))
			{
				CheckDataLeftForValue(dataLeft, 2, pos, fieldName);

				// The string prefix is little-endian, and 0xFFFF is the null marker written by
				// EncodeItem.
				ushort length = buffer[pos++];
				length |= (ushort)(((short)buffer[pos++]) << 8);

				dataLeft -= 2;

				// The byte count is checked before Encoding.Default turns the bytes back into
				// text.
				if (length != 0xFFFF)
				{
					CheckDataLeftForValue(dataLeft, length, pos, fieldName);

					string tempValue = System.Text.Encoding.Default.GetString(buffer, pos, length);
					pos += length;

					dataLeft -= length;

					return tempValue;
				}

				return null;
			}
			else if (type == typeof(byte[]))
			{
				CheckDataLeftForValue(dataLeft, 3, pos, fieldName);

				// GetLen consumes the 3 length bytes, so dataLeft is reduced by 3 right after.
				int length = GetLen(buffer, ref pos);

				dataLeft -= 3;

				// The value 0xFFFFFF is the null marker, so null is returned without reading any
				// body.
				if (length != 0xFFFFFF)
				{
					CheckDataLeftForValue(dataLeft, length, pos, fieldName);

					byte[] tempValue = new byte[length];
					Array.Copy(buffer, pos, tempValue, 0, length);
					pos += length;

					dataLeft -= length;

					return tempValue;
				}

				return null;
			}
			else if (IsXMClass(type))
			{
				CheckDataLeftForValue(dataLeft, 3, pos, fieldName);

				int length = GetLen(buffer, ref pos);

				dataLeft -= 3;

				if (length != 0xFFFFFF)
				{
					XMBase tempValue = (XMBase)value;

					if (tempValue == null)
					{
						// When no instance is supplied, a new one of the declared type is created,
						// which needs a public parameterless constructor.
						tempValue = (XMBase)type.GetConstructor(Type.EmptyTypes).Invoke(null);
					}

					try
					{
						CheckDataLeftForValue(dataLeft, length, pos, fieldName);
						tempValue.DoDecode(buffer, ref pos, length, tempValue.GetType());

						dataLeft -= length;
					}
					catch (XMException e)
					{
						// Prefixes the inner error with the field name, so an error inside nested
						// messages reads like "SUB[a].SUB[b].Not enough data ...".
						throw new XMException(string.Format(
							"SUB[{0}].{1}", fieldName, e.Message), e);
					}

					return tempValue;
				}
			}

			// Reached for a nested message carrying the null marker and for any type that matches
			// no branch.
			return null;
		}


		/// <summary>
		/// Print the message
		/// </summary>
		/// <returns>String containing ascii representation of message</returns>
		public string Print()
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			// The header line is the runtime type name, and field lines follow from DoPrint using
			// fresh print options.
			text.AppendLine(GetType().Name);
			XMPrintOptions po = new XMPrintOptions();
			DoPrint(text, GetType(), po, true);
			return text.ToString();
		}

		/// <summary>
		/// Append an object to a string builder
		/// </summary>
		/// <param name="itemName">The name of the item to append</param>
		/// <param name="text">The StringBuilder to append the item to</param>
		/// <param name="value">The item value to append</param>
		/// <param name="po">The print options</param>
		protected void PrintItem(
			string itemName,
			System.Text.StringBuilder text,
			object value,
			XMPrintOptions po)
		{
			// Each indent level adds four spaces, and the name is left-aligned in a 16-character
			// column.
			text.Append(' ', po.Indent * 4);

			text.Append(string.Format("{0, -16}", itemName));

			// A nested message starts on a new line and prints its fields through its own DoPrint;
			// the null check comes after, so a null field prints "[NOT USED]".
			if (value is XMBase)
			{
				text.AppendLine("");
				((XMBase)value).DoPrint(
					text,
					((XMBase)value).GetType(),
					po,
					false);
			}
			else if (value == null)
			{
				text.AppendLine(":" + "[NOT USED]");
			}
			else
			{
				text.AppendLine(":" + value.ToString());
			}
		}


		/// <summary>
		/// Ensure buffer is large enough for some data
		/// </summary>
		/// <param name="buffer">The buffer to check</param>
		/// <param name="size">The current size</param>
		/// <param name="requiredSize">The size required</param>
		protected void AdjustSize(ref byte[] buffer, int size, int requiredSize)
		{
			// The array grows by 128 bytes for small requests and by exactly requiredSize for
			// larger ones. As long as size is no larger than the current length, one resize is
			// always enough.
			int newSize = buffer.Length;
			if (requiredSize <= 128)
			{
				newSize += 128;
			}
			else
			{
				newSize += requiredSize;
			}

			// The array is replaced only when the data would not fit; for a 128-byte buffer with
			// size 126 and 8 bytes required, it grows to 256.
			if (size + requiredSize > buffer.Length)
			{
				Array.Resize(ref buffer, newSize);
			}
		}


		/// <summary>
		/// Check the data left against the amount of data required.
		/// </summary>
		/// <param name="dataLeft"> The amount of data left to decode the value</param>
		/// <param name="dataRequired">The amount of data required to decode the value</param>
		/// <param name="pos">The position in the buffer that exception occurs</param>
		/// <param name="fieldName">The field that have wrong value</param>
		protected void CheckDataLeftForValue(
			int dataLeft,
			int dataRequired,
			int pos,
			string fieldName)
		{
			// Only checks and throws; the callers lower dataLeft themselves after reading. With 3
			// bytes left and 4 required, the message names the field, pos and 4.
			if (dataLeft < dataRequired)
			{
				throw new XMException(
					string.Format(
					"Not enough data left to decode value for {0} at {1} (req: {2})",
					fieldName,
					pos,
					dataRequired));
			}
		}

		/// <summary>
		/// Walks the BaseType chain until XMBase is found or the chain ends with null, so any class
		/// derived from XMBase, directly or indirectly, counts.
		/// </summary>
		protected bool IsXMClass(Type type)
		{
			if (type == null)
			{
				return false;
			}

			if (type == typeof(XMBase))
			{
				return true;
			}

			return IsXMClass(type.BaseType);
		}

		protected int GetLen(byte[] buffer, ref int pos)
		{
			int len = 0;
			for (byte x = 3; x > 0; x--)
			{
				// Reads 3 bytes little-endian into a 24-bit value, for example 10 00 00 gives 16,
				// and advances pos by 3.
				len = (len >> 8) + (buffer[pos++] << 16);
			}
			return len;
		}

		#endregion
	}
}
