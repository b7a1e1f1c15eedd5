#pragma warning disable 1591

namespace bradavan.rios.audio_recording {
  
  #region Enums
    /// <summary>
    /// Enumerated command values of the audio recording PDUs
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"PduType")]
    public enum PduType {
      /// <summary>
      /// Zero means no command. AUDIO_BLOCK is the only real PDU type.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"NO_COMMAND", Value = 0)]
      NO_COMMAND = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"AUDIO_BLOCK", Value = 1)]
      AUDIO_BLOCK = 1
    }
  
  #endregion

}

#pragma warning restore 1591
