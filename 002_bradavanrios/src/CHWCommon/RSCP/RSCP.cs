using System;
using System.Text;
using System.Net;
using System.Threading;
using System.IO;
using System.Windows.Forms;

using BradaVan.Global.Tools;
using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHWCommon.RSCP
{
	/// <summary>
	/// RequestState class object.
	/// </summary>
	public class RequestState
	{
		/// <summary>
		/// This must stay equal to ClientGetAsync.BUFFER_SIZE, because BeginRead asks for that many
		/// bytes into BufferRead.
		/// </summary>
		private const int BufferSize = 1024;
		public byte[] BufferRead;
		public WebRequest Request;
		public Stream ResponseStream;
		public Decoder StreamDecode = Encoding.UTF8.GetDecoder();

		public RequestState()
		{
			this.BufferRead = new byte[RequestState.BufferSize];
			this.Request = null;
			this.ResponseStream = null;
		}
	}

	public class ClientGetAsync
	{
		private const int BUFFER_SIZE = 1024;
		public delegate void OnDataReceivedDlg(byte[] buffer, int len);

		public event OnDataReceivedDlg OnHTTPResponse;

		Control m_control;

		public ManualResetEvent allDone = new ManualResetEvent(false);
		static string ls = "ClientGetAsync";

		public ClientGetAsync(Control ctrl)
		{
			m_control = ctrl;
		}

		/// <summary>
		/// Sends an asynchronous request to a webserver
		/// </summary>
		/// <param name="reqUrl"></param>
		/// <returns>1 if the url is empty, 0 otherwise</returns> 
		public int MakeRequest( string reqUrl)
		{
			// A null reqUrl throws here. A malformed one throws at new Uri.
			if (reqUrl.Length < 1)
			{
				return 1;
			}
			else
			{
				// WebRequest is an late bound object and is agnostic to which application layer protocol that is used 
				
				Log.WriteNormal(ls, "Request Url: " + reqUrl);
				WebRequest reqObj = WebRequest.Create(new Uri(reqUrl));

				// bundle up some context state to pass around in the asyncronous state machine for webResponse 
				RequestState reqState = new RequestState();
				reqState.Request = reqObj;

				// begin call-back concurrent processing
				reqObj.BeginGetResponse(new AsyncCallback(RespCallback), reqState);
			}
			// Returns as soon as the request is started. The response arrives later through
			// OnHTTPResponse.
			return 0;
		}

		private void RespCallback(IAsyncResult ar)
		{
			string url = "";
			RequestState requestState;
			try
			{
				requestState = (RequestState)ar.AsyncState;
				WebRequest webRequestTemp = requestState.Request;
				url = webRequestTemp.RequestUri.AbsoluteUri;
				// the request is async but the EndGetResponse method is synchronous
				Stream responseStream = webRequestTemp.EndGetResponse(ar).GetResponseStream();
				requestState.ResponseStream = responseStream;
				responseStream.BeginRead(requestState.BufferRead, 0, RSCP.ClientGetAsync.BUFFER_SIZE, new AsyncCallback(this.ReadCallBack), requestState);
			}
			catch (Exception ex)
			{
				Log.WriteException(ls, ex);
				MessageBox.Show("Error: " + ex.Message + "\r\n\r\nUrl: " + url + "\r\n\r\nSuggestions: \r\n\tMake sure the required ports on the server are not blocked by the firewall..\r\n\tCheck log more details.");
			}
		}

		private void ReadCallBack(IAsyncResult asyncResult)
		{
			try
			{
				RequestState requestState = (RequestState)asyncResult.AsyncState;
				Stream responseStream = requestState.ResponseStream;
				int read = responseStream.EndRead(asyncResult);
				if (read > 0)
				{
					// The bytes are copied out because BufferRead is reused by the next BeginRead
					// below. The handler may run later through BeginInvoke, after that read has
					// overwritten the shared buffer.
					byte[] rdbuf = new byte[read];

					Buffer.BlockCopy(requestState.BufferRead, 0, rdbuf, 0, (int)read);


					if (OnHTTPResponse != null)
					{
						// Handlers always run on the thread of m_control. BeginInvoke queues the
						// call without waiting for it.
						if (m_control.InvokeRequired)
						{
							m_control.BeginInvoke(OnHTTPResponse, new object[] { rdbuf, read });
						}
						else
						{
							OnHTTPResponse( rdbuf, read);
						}
					}

					// The next read is started after the handler has been dispatched. Each chunk
					// of up to BUFFER_SIZE bytes reaches OnHTTPResponse in stream order.
					responseStream.BeginRead(requestState.BufferRead, 0, RSCP.ClientGetAsync.BUFFER_SIZE, new AsyncCallback( this.ReadCallBack), requestState);
				}
				else
				{
					// A read of 0 bytes means the end of the response. The stream is closed and no
					// further read is started.
					responseStream.Close();
				}

			}
			catch (Exception ex)
			{
				Log.WriteException(ls, ex);
			}
		}
	}

	/// <summary>
	/// This file has all the functions to convert different datatypes to other data types. like
	/// Convert datatype to byte array, convert byte array to datatype, convert buffer to string etc.
	/// </summary>
	public  class CommonConversion
	{
		public static ASCIIEncoding AsciiEnc = new System.Text.ASCIIEncoding();




		/// <summary>
		/// convert structure to Byte array 
		/// </summary>
		/// <param name="obj"></param>
		public static byte[] StructureToByteArray( object obj)
		{
			int datasize = Marshal.SizeOf(obj);
			byte[] bytearray = new byte[datasize];
					
			IntPtr data = Marshal.AllocHGlobal(datasize);
			
			// fDeleteOld is false because the block was just allocated and holds no earlier
			// structure.
			Marshal.StructureToPtr(obj, data, false);
			Marshal.Copy(data, bytearray, 0, datasize);
			Marshal.FreeHGlobal(data);

			return bytearray;
		}

		public static byte[] StructureToByteArray(object obj, byte[] bytearray, int offset)
		{
			int datasize = Marshal.SizeOf(obj);

			IntPtr data = Marshal.AllocHGlobal(datasize);
			
			Marshal.StructureToPtr(obj, data, false);
			// Writes into the caller's array, which needs offset plus the structure size in
			// length. The same array is returned.
			Marshal.Copy(data, bytearray, offset, datasize);
			Marshal.FreeHGlobal(data);

			return bytearray;
		}


		#region functions to convert bytearray to c# datatypes

		/// <summary>
		/// convert bytearray to structure
		/// </summary>
		/// <param name="bytearray"></param>
		/// <param name="obj"></param>
		public static void ByteArrayToStructure( byte[] bytearray, ref object obj )
		{
			ByteArrayToStructureExt(bytearray, 0, ref obj);
		}

		public static object ByteArrayToStructure(byte[] bytearray, Type type)
		{
			// This default instance exists only so that Marshal.SizeOf and GetType have something
			// to work on. Its contents are overwritten by the bytes.
			object obj = type.Assembly.CreateInstance(type.FullName);
			ByteArrayToStructureExt(bytearray, 0, ref obj);
			return obj; 
		}

		public static object ByteArrayToStructureExt(byte[] bytearray, int offset, Type type)
		{
			object obj = type.Assembly.CreateInstance(type.FullName);
			ByteArrayToStructureExt(bytearray, offset, ref obj);
			return obj;
		}

		public static void ByteArrayToStructureExt(byte[] bytearray, int offset, ref object obj)
		{
			int rawsize = Marshal.SizeOf(obj);
			IntPtr buffer = Marshal.AllocHGlobal(rawsize);
			// The copy needs offset plus Marshal.SizeOf(obj) bytes in bytearray. A shorter array
			// throws before PtrToStructure runs, so obj is left unchanged.
			Marshal.Copy(bytearray, offset, buffer, rawsize);
			// obj is replaced by a new object, so the parameter must be ref. The instance passed
			// in only supplies the size and the type.
			obj = Marshal.PtrToStructure(buffer, obj.GetType());
			Marshal.FreeHGlobal(buffer);
		}



		/// <summary>
		/// convert bytearray into int32
		/// </summary>
		/// <param name="bytearray"></param>
		public static int Int32FromBytes(byte[] bytearray, int offset)
		{
			IntPtr buffer = Marshal.AllocHGlobal(4);
			Marshal.Copy(bytearray, offset, buffer, 4);
			// Reads in the machine's native byte order, which is little-endian on x86 and x64
			// Windows. That matches Int32ToBytes.
			int ret = Marshal.ReadInt32(buffer);
			Marshal.FreeHGlobal(buffer);
			return ret;
		}

		public static int Int32FromBytes(byte[] bytearray)
		{
			return Int32FromBytes(bytearray, 0);
		}


		/// <summary>
		/// convert bytearray into int16
		/// </summary>
		/// <param name="bytearray"></param>
		public static Int16 Int16FromBytes(byte[] bytearray, int offset)
		{
			IntPtr buffer = Marshal.AllocHGlobal(2);
			Marshal.Copy(bytearray, offset, buffer, 2);
			Int16 ret = Marshal.ReadInt16(buffer);
			Marshal.FreeHGlobal(buffer);
			return ret;
		}

		public static Int16 Int16FromBytes(byte[] bytearray)
		{
			return Int16FromBytes(bytearray, 0);
		}

		#endregion


		#region functions to conver c# variables to byte array

		/// <summary>
		/// Convert int32 value and places into into byte array
		/// </summary>
		/// <param name="i32"></param>
		/// <param name="bytearray"></param>
		/// <param name="offset"></param>
		public static void Int32ToBytes(UInt32 i32, byte[] bytearray, int offset)
		{
			// Writes little-endian whatever the platform. For example, 0x12345678 becomes 78 56 34
			// 12 at offset through offset+3.
			bytearray[offset]	 = (byte)((i32 >> 0)  & 0xFF);
			bytearray[offset+1] = (byte)((i32 >> 8)  & 0xFF);
			bytearray[offset+2] = (byte)((i32 >> 16) & 0xFF);
			bytearray[offset+3] = (byte)((i32 >> 24) & 0xFF);
	
		}

		public static void Int32ToBytes(UInt32 i32, byte[] bytearray)
		{
			Int32ToBytes(i32, bytearray, 0);
		}

		public static byte[] Int32ToBytes(UInt32 i32)
		{
			byte[] bytearray = new byte[4];
			Int32ToBytes(i32, bytearray, 0);
			return bytearray;
			
		}
		

		/// <summary>
		/// Convert int16 value and places into into byte array
		/// </summary>
		/// <param name="i16"></param>
		/// <param name="bytearray"></param>
		/// <param name="offset"></param>
		public static void Int16ToBytes(UInt16 i16, byte[] bytearray, int offset)
		{
			// For example, 0x1234 becomes 34 12.
			bytearray[offset]   = (byte)((i16 >> 0)  & 0xFF);
			bytearray[offset+1] = (byte)((i16 >> 8)  & 0xFF);
		}

		public static void Int16ToBytes(UInt16 i16, byte[] bytearray)
		{
			Int16ToBytes(i16, bytearray, 0);
		}
		#endregion

		#region functions for string conversion as well

		/// <summary>
		/// convert strings to ascii bytes
		/// </summary>
		/// <param name="str"></param>
		public static byte[] ToByteArray(string str)
		{
			// ASCIIEncoding turns any character above 0x7F into '?'.
			return AsciiEnc.GetBytes(str);
		}


		/// <summary>
		/// convert part of a buffer to string
		/// </summary>
		/// <param name="buf"></param>
		/// <param name="offset"></param>
		/// <param name="len"></param>
		public static string StrFromBuffer(byte[] buf, int offset, int len)
		{
			return AsciiEnc.GetString(buf, offset, len);
		}


		/// <summary>
		/// convert buffer to string
		/// </summary>
		/// <param name="buf"></param>
		public static string StrFromBuffer(byte[] buf)
		{
			bool nullterm = false;
			string retstr = "";
			// Stops at the first zero byte. For example, 41 42 00 43 gives "AB". With no zero byte
			// the whole buffer is decoded.
			for (int idx = 0; idx < buf.Length; idx++)
			{
				if (buf[idx] == '\0')
				{
					nullterm = true;
					retstr = AsciiEnc.GetString(buf, 0, idx);
					break;
				}
			}

			if (!nullterm)
			{
				retstr = AsciiEnc.GetString(buf, 0, buf.Length);
			}

			return retstr;
		}

		#endregion
	}
}
