using ProtoBuf;

namespace bradavan.rios.fts {
/// <summary>
/// FTC_Invalid is listed first, but an unset command still decodes as 0, FTC_ERROR, not as 255.
/// Code that checks for FTC_Invalid will not catch a missing field.
/// </summary>
[ProtoContract(Name = @"FTS_Command")]
public enum FTS_Command {
	/// <summary>
	/// 255 lies well above the contiguous 0 to 16 range, so new commands can use 17 onward without
	/// colliding with it.
	/// </summary>
	[ProtoEnum(Name = @"FTC_Invalid", Value = 255)] FTC_Invalid = 255, 
	[ProtoEnum(Name = @"FTC_ERROR", Value = 0)] FTC_ERROR = 0, 
	[ProtoEnum(Name = @"FTC_TRANSFER_REQUEST", Value = 1)] FTC_TRANSFER_REQUEST = 1, 
	[ProtoEnum(Name = @"FTC_TRANSFER_RESPONSE", Value = 2)] FTC_TRANSFER_RESPONSE = 2, 
	[ProtoEnum(Name = @"FTC_DATA_BLOCK", Value = 3)] FTC_DATA_BLOCK = 3, 
	[ProtoEnum(Name = @"FTC_ACK_DATA_BLOCK", Value = 4)] FTC_ACK_DATA_BLOCK = 4, 
	[ProtoEnum(Name = @"FTS_Abort_File_Transfers", Value = 5)] FTS_Abort_File_Transfers = 5, 
	[ProtoEnum(Name = @"GET_MY_PACKAGES", Value = 6)] GET_MY_PACKAGES = 6, 
	[ProtoEnum(Name = @"FTS_GetMailbox", Value = 7)] FTS_GetMailbox = 7, 
	[ProtoEnum(Name = @"FTC_TRANS_STATUS", Value = 8)] FTC_TRANS_STATUS = 8, 
	[ProtoEnum(Name = @"FTC_STATUS_DATA", Value = 9)] FTC_STATUS_DATA = 9, 
	[ProtoEnum(Name = @"FTS_GetTransferList", Value = 10)] FTS_GetTransferList = 10, 
	[ProtoEnum(Name = @"FTC_TRANSFER_ACK", Value = 11)] FTC_TRANSFER_ACK = 11, 
	[ProtoEnum(Name = @"FTC_FILE_STATUS", Value = 12)] FTC_FILE_STATUS = 12, 
	[ProtoEnum(Name = @"FTC_REQUEST_STATUS", Value = 13)] FTC_REQUEST_STATUS = 13, 
	[ProtoEnum(Name = @"FTC_DELETE_REQUEST", Value = 14)] FTC_DELETE_REQUEST = 14, 
	[ProtoEnum(Name = @"FTC_REQ_DATA_BLOCK", Value = 15)] FTC_REQ_DATA_BLOCK = 15, 
	[ProtoEnum(Name = @"FTS_Notification", Value = 16)] FTS_Notification = 16
}
[ProtoContract(Name = @"FilePathType")]
public enum FilePathType {
	[ProtoEnum(Name = @"FPT_FILENAME", Value = 0)] FPT_FILENAME = 0, 
	[ProtoEnum(Name = @"FPT_URL", Value = 1)] FPT_URL = 1, 
	[ProtoEnum(Name = @"ABSOLUTE", Value = 0)] ABSOLUTE = 0
}
/// <summary>
/// The numbering starts at 1, so an unset value of 0 names no notification.
/// </summary>
[ProtoContract(Name = @"Notify_Message_Type")]
public enum Notify_Message_Type {
	[ProtoEnum(Name = @"RIOS_SnapshotReceived", Value = 1)] RIOS_SnapshotReceived = 1, 
	[ProtoEnum(Name = @"RIOS_NewFileTransfer", Value = 2)] RIOS_NewFileTransfer = 2, 
	[ProtoEnum(Name = @"RIOS_Mailbox_Status", Value = 3)] RIOS_Mailbox_Status = 3
}
/// <summary>
/// NACK is 0, so an absent status reads as a negative acknowledgement, not a positive one.
/// </summary>
[ProtoContract(Name = @"PB_ACK_STATUS")]
public enum PB_ACK_STATUS {
	[ProtoEnum(Name = @"PB_NACK", Value = 0)] PB_NACK = 0, 
	[ProtoEnum(Name = @"PB_ACK", Value = 1)] PB_ACK = 1
}
/// <summary>
/// PBFILE_INVALID is 0, so a missing status marks the file invalid instead of leaving it in a state
/// like pending.
/// </summary>
[ProtoContract(Name = @"PB_FILE_STATUS")]
public enum PB_FILE_STATUS {
	[ProtoEnum(Name = @"PBFILE_INVALID", Value = 0)] PBFILE_INVALID = 0, 
	[ProtoEnum(Name = @"PENDING", Value = 1)] PENDING = 1, 
	[ProtoEnum(Name = @"AVAILABLE", Value = 2)] AVAILABLE = 2, 
	[ProtoEnum(Name = @"PBFILE_ERROR", Value = 3)] PBFILE_ERROR = 3, 
	[ProtoEnum(Name = @"PBFILE_PROCESSED", Value = 4)] PBFILE_PROCESSED = 4, 
	[ProtoEnum(Name = @"CREATED", Value = 5)] CREATED = 5
}
/// <summary>
/// PBNEW is 0, so an unset request status is indistinguishable from a genuinely new request.
/// </summary>
[ProtoContract(Name = @"PB_REQUEST_STATUS")]
public enum PB_REQUEST_STATUS {
	[ProtoEnum(Name = @"PBNEW", Value = 0)] PBNEW = 0, 
	[ProtoEnum(Name = @"PENDING", Value = 1)] PENDING = 1, 
	[ProtoEnum(Name = @"READY", Value = 2)] READY = 2, 
	[ProtoEnum(Name = @"ARCHIVED", Value = 3)] ARCHIVED = 3, 
	[ProtoEnum(Name = @"DELETED", Value = 4)] DELETED = 4, 
	[ProtoEnum(Name = @"PB_UNCONFIRMED", Value = 5)] PB_UNCONFIRMED = 5, 
	[ProtoEnum(Name = @"NEW", Value = 0)] NEW = 0, 
	[ProtoEnum(Name = @"PB_READY", Value = 2)] PB_READY = 2
}
/// <summary>
/// The zero value is INVALID, as with file status, so an unset transfer status never looks like
/// progress.
/// </summary>
[ProtoContract(Name = @"PB_TRANS_STATUS")]
public enum PB_TRANS_STATUS {
	[ProtoEnum(Name = @"PBTRANS_INVALID", Value = 0)] PBTRANS_INVALID = 0, 
	[ProtoEnum(Name = @"PENDING", Value = 1)] PENDING = 1, 
	[ProtoEnum(Name = @"READY", Value = 2)] READY = 2, 
	[ProtoEnum(Name = @"ACCEPTED", Value = 3)] ACCEPTED = 3, 
	[ProtoEnum(Name = @"REJECTED", Value = 4)] REJECTED = 4, 
	[ProtoEnum(Name = @"PBTRANS_ERROR", Value = 5)] PBTRANS_ERROR = 5, 
	[ProtoEnum(Name = @"PBTRANS_DELIVERED", Value = 6)] PBTRANS_DELIVERED = 6
}
}
