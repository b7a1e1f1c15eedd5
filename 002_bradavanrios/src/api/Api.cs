/*
 * Declares the protobuf-contract enums for API sessions: the session flags, the command codes of
 * session PDUs and the supported certificate encodings. Each member's ProtoEnum attribute repeats
 * its name and number, and protobuf puts the number on the wire, so renumbering a member changes
 * what a peer decodes.
 */
#pragma warning disable 1591

namespace bradavan.rios.api {
  
  #region Enums
    /// <summary>
    /// Session flags
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ApiSessionFlags")]
    public enum ApiSessionFlags {
        /// <summary>
        /// EMPTY is 0, the value a flags field holds when it is left at its default.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EMPTY", Value = 0)]
        EMPTY = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"USE_TIMESTAMPS", Value = 1)]
        USE_TIMESTAMPS = 1
    }
  
    /// <summary>
    /// Enumerated command values of the API session PDUs
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ApiSessionPduType")]
    public enum ApiSessionPduType {
      /// <summary>
      /// NO_COMMAND is 0, so a PDU whose type is never set reads as carrying no command.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"NO_COMMAND", Value = 0)]
      NO_COMMAND = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"CREATE_SESSION_REQ", Value = 1)]
      CREATE_SESSION_REQ = 1,
      /// <summary>
      /// Each response is its request plus 64: CREATE_SESSION_REQ 1 gives 65 and
      /// DESTROY_SESSION_REQ 2 gives 66.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CREATE_SESSION_RESP", Value = 65)]
      CREATE_SESSION_RESP = 65,
      [global::ProtoBuf.ProtoEnum(Name = @"DESTROY_SESSION_REQ", Value = 2)]
      DESTROY_SESSION_REQ = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"DESTROY_SESSION_RESP", Value = 66)]
      DESTROY_SESSION_RESP = 66,
      /// <summary>
      /// Indications use 96 to 98, above the responses and outside the request-plus-64 pairing.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"KEEPALIVE_SESSION_IND", Value = 96)]
      KEEPALIVE_SESSION_IND = 96,
      [global::ProtoBuf.ProtoEnum(Name = @"ERROR_IND", Value = 97)]
      ERROR_IND = 97,
      [global::ProtoBuf.ProtoEnum(Name = @"DESTROY_SESSION_IND", Value = 98)]
      DESTROY_SESSION_IND = 98
    }
  
    /// <remarks>
    /// Supported certificate encodings
    /// </remarks>
    [global::ProtoBuf.ProtoContract(Name = @"CertificateEncoding")]
    public enum CertificateEncoding {
      /// <remarks>
      /// Certificate in PEM ASCII (text) encoding
      /// </remarks>
      [global::ProtoBuf.ProtoEnum(Name = @"RIOSCERT_PEM", Value = 0)]
      RIOSCERT_PEM = 0,
      /// <remarks>
      /// raw (DER) encoding
      /// </remarks>
      [global::ProtoBuf.ProtoEnum(Name = @"RIOSCERT_DER", Value = 1)]
      RIOSCERT_DER = 1,
      /// <remarks>
      /// PKCS#12 encoded file format
      /// </remarks>
      [global::ProtoBuf.ProtoEnum(Name = @"RIOSCERT_PKCS12", Value = 2)]
      RIOSCERT_PKCS12 = 2,

      /// <summary>
      /// BASE64 shares the number 0 with RIOSCERT_PEM, so a value of 0 carries both names and a
      /// switch can list only one of them as a case label.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"BASE64", Value = 0)]
      BASE64 = 0
    }
  
  #endregion

}

#pragma warning restore 1591
