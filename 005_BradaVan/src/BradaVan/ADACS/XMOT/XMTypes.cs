namespace BradaVan.ADACS.XMOT
{
	/// <summary>
	/// Sub-protocol ID, sent in byte 1 of every XM message.
	/// </summary>
	public enum XMSubProtocolID : byte
	{
	}

	/// <summary>
	/// Raised by XMCodec for each message decoded from the stream.
	/// </summary>
	public delegate void NewXMMessageDelegate(object sender, NewXMMessageEventArgs e);
}
