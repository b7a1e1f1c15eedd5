/*
 * Rebuilds length-prefixed binary packets from a byte stream that may split them across calls.
 * ProcessData shifts bytes into a 32-bit header until its top byte is 36 (ASCII '$'). It then
 * takes the channel from the second header byte and the length from the low 16 bits, copies
 * payload bytes until the packet is full, and raises NewData. Parser state lives in fields, so one
 * instance must see one stream's bytes in order. Reset returns it to header search after each
 * packet.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp
{
	internal class BinaryInterleaved
	{
		public event EventHandler<NewDataEventArgs> NewData;
		public event EventHandler CorruptedDataDetected;

		private bool _processingHeader;
		private byte[] _currentPacket;
		private int _currentPacketSize;
		private int _currentPacketWritePos;
		private int _headerCnt;
		private uint _header;

	    /// <summary>
	    /// One instance is reused for every NewData call, so handlers see its Packet replaced when
	    /// the next packet completes.
	    /// </summary>
	    private readonly NewDataEventArgs _newDataEventArgs;

	    public BinaryInterleaved()
		{
			Reset();
		    _newDataEventArgs = new NewDataEventArgs();
		}

	    public bool Receiving
	    {
	        get { return _headerCnt > 0; }
	    }

		public void ProcessData(byte[] buffer, int offset, int size)
		{
			var bufferSnifOffset = offset;

			while (bufferSnifOffset < size)
			{
				if (_processingHeader)
				{
					while (bufferSnifOffset < size && _header >> 24 != 36)
					{
						// Example: bytes 0x24 0x01 0x00 0x10 give a header of 0x24010010, which
						// means channel 1 and a 16-byte packet.
						_header = (_header << 8) + (buffer[bufferSnifOffset]);
						bufferSnifOffset++;

						if (CorruptedDataDetected != null)
						{
							// The count only runs while a corruption handler is attached. A clean
							// header takes four bytes, so each byte from the fifth onward raises
							// the event.
							_headerCnt++;
							if (_headerCnt > 4)
							{
								CorruptedDataDetected(this, EventArgs.Empty);
							}
						}
					}

					if (_header >> 24 == 36)
					{
						_processingHeader = false;

						_currentPacketSize = (int) (_header & 0xffff);
						_currentPacket = new byte[_currentPacketSize];
						_currentPacketWritePos = 0;
					}

					if (bufferSnifOffset == size)
					{
						return;
					}
				}

				var bufferSizeToCopy = Math.Min(size - bufferSnifOffset, _currentPacketSize - _currentPacketWritePos);

				Array.Copy(buffer, bufferSnifOffset, _currentPacket, _currentPacketWritePos, bufferSizeToCopy);

				bufferSnifOffset += bufferSizeToCopy;
				_currentPacketWritePos += bufferSizeToCopy;

				if (_currentPacketWritePos == _currentPacketSize)
				{
					_newDataEventArgs.Packet = new BinaryInterleavedPacket(_currentPacket, (int) (_header >> 16) & 0xff);

					if (NewData != null)
					{
						NewData(this, _newDataEventArgs);
					}

					Reset();
				}
			}
		}

		public void Reset()
		{
			_processingHeader = true;
			_header = 0;
			_headerCnt = 0;
		}
	}

    public class NewDataEventArgs : EventArgs
	{
	    public BinaryInterleavedPacket Packet;
	}

	public class BinaryInterleavedPacket
	{
		public readonly byte[] Data;
		public readonly int Channel;

		public BinaryInterleavedPacket(byte[] data, int channel)
		{
			Channel = channel;
			Data = data;
		}
	}
}
