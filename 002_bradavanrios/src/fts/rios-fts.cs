/*
 * Declares protobuf-net enum contracts for file-transfer commands, path kinds, notification kinds
 * and the ack, file, request and transfer statuses. Each ProtoEnum Value equals the C# value. Most
 * enums also carry shorter alias names that resolve to the same integers, so a status read back is
 * only a number.
 */
using ProtoBuf;

namespace bradavan.rios.fts {
/// <summary>
/// FTC_Invalid is 255, well outside the 0 to 16 range of the other commands, while 0 is FTC_ERROR.
/// So default(FTS_Command) is the error code, not the invalid marker. The FTS_ names and
/// GET_MY_PACKAGES alias 5, 6, 7, 10 and 16.
/// </summary>
[ProtoContract(Name = @"FTS_Command")]
public enum FTS_Command {
	[ProtoEnum(Name = @"FTC_Invalid", Value = 255)] FTC_Invalid = 255, 
	[ProtoEnum(Name = @"FTC_ERROR", Value = 0)] FTC_ERROR = 0, 
	[ProtoEnum(Name = @"FTC_TRANSFER_REQUEST", Value = 1)] FTC_TRANSFER_REQUEST = 1, 
	[ProtoEnum(Name = @"FTC_TRANSFER_RESPONSE", Value = 2)] FTC_TRANSFER_RESPONSE = 2, 
	[ProtoEnum(Name = @"FTC_DATA_BLOCK", Value = 3)] FTC_DATA_BLOCK = 3, 
	[ProtoEnum(Name = @"FTC_ACK_DATA_BLOCK", Value = 4)] FTC_ACK_DATA_BLOCK = 4, 
	[ProtoEnum(Name = @"FTC_ABORT_TRANSFER", Value = 5)] FTC_ABORT_TRANSFER = 5, 
	[ProtoEnum(Name = @"FTC_MAILBOX_REQUEST", Value = 6)] FTC_MAILBOX_REQUEST = 6, 
	[ProtoEnum(Name = @"FTC_MAILBOX_DATA", Value = 7)] FTC_MAILBOX_DATA = 7, 
	[ProtoEnum(Name = @"FTC_TRANS_STATUS", Value = 8)] FTC_TRANS_STATUS = 8, 
	[ProtoEnum(Name = @"FTC_STATUS_DATA", Value = 9)] FTC_STATUS_DATA = 9, 
	[ProtoEnum(Name = @"FTC_MAILBOX_AUTO", Value = 10)] FTC_MAILBOX_AUTO = 10, 
	[ProtoEnum(Name = @"FTC_TRANSFER_ACK", Value = 11)] FTC_TRANSFER_ACK = 11, 
	[ProtoEnum(Name = @"FTC_FILE_STATUS", Value = 12)] FTC_FILE_STATUS = 12, 
	[ProtoEnum(Name = @"FTC_REQUEST_STATUS", Value = 13)] FTC_REQUEST_STATUS = 13, 
	[ProtoEnum(Name = @"FTC_DELETE_REQUEST", Value = 14)] FTC_DELETE_REQUEST = 14, 
	[ProtoEnum(Name = @"FTC_REQ_DATA_BLOCK", Value = 15)] FTC_REQ_DATA_BLOCK = 15, 
	[ProtoEnum(Name = @"FTC_NOTIFICATION", Value = 16)] FTC_NOTIFICATION = 16, 
	[ProtoEnum(Name = @"FTS_Abort_File_Transfers", Value = 5)] FTS_Abort_File_Transfers = FTC_ABORT_TRANSFER, 
	[ProtoEnum(Name = @"GET_MY_PACKAGES", Value = 6)] GET_MY_PACKAGES = FTC_MAILBOX_REQUEST, 
	[ProtoEnum(Name = @"FTS_GetMailbox", Value = 7)] FTS_GetMailbox = FTC_MAILBOX_DATA, 
	[ProtoEnum(Name = @"FTS_GetTransferList", Value = 10)] FTS_GetTransferList = FTC_MAILBOX_AUTO, 
	[ProtoEnum(Name = @"FTS_Notification", Value = 16)] FTS_Notification = FTC_NOTIFICATION
}
/// <summary>
/// ABSOLUTE shares 0 with FPT_FILENAME, so a value of 0 cannot say which of the two was meant;
/// FPT_URL is 1.
/// </summary>
[ProtoContract(Name = @"FilePathType")]
public enum FilePathType {
	[ProtoEnum(Name = @"FPT_FILENAME", Value = 0)] FPT_FILENAME = 0, 
	[ProtoEnum(Name = @"FPT_URL", Value = 1)] FPT_URL = 1, 
	[ProtoEnum(Name = @"ABSOLUTE", Value = 0)] ABSOLUTE = 0
}
/// <summary>
/// Numbered 1 to 3 with no zero member, so a default value of 0 has no name.
/// </summary>
[ProtoContract(Name = @"Notify_Message_Type")]
public enum Notify_Message_Type {
	[ProtoEnum(Name = @"RIOS_SnapshotReceived", Value = 1)] RIOS_SnapshotReceived = 1, 
	[ProtoEnum(Name = @"RIOS_NewFileTransfer", Value = 2)] RIOS_NewFileTransfer = 2, 
	[ProtoEnum(Name = @"RIOS_Mailbox_Status", Value = 3)] RIOS_Mailbox_Status = 3
}
/// <summary>
/// PB_NACK is 0, so default(PB_ACK_STATUS) is a negative acknowledgement.
/// </summary>
[ProtoContract(Name = @"PB_ACK_STATUS")]
public enum PB_ACK_STATUS {
	[ProtoEnum(Name = @"PB_NACK", Value = 0)] PB_NACK = 0, 
	[ProtoEnum(Name = @"PB_ACK", Value = 1)] PB_ACK = 1
}
/// <summary>
/// CREATED is 5, the largest value, so ordering comparisons place it after PBFILE_PROCESSED.
/// PENDING and AVAILABLE alias 1 and 2.
/// </summary>
[ProtoContract(Name = @"PB_FILE_STATUS")]
public enum PB_FILE_STATUS {
	[ProtoEnum(Name = @"PBFILE_INVALID", Value = 0)] PBFILE_INVALID = 0, 
	[ProtoEnum(Name = @"PBFILE_PENDING", Value = 1)] PBFILE_PENDING = 1, 
	[ProtoEnum(Name = @"PBFILE_READY", Value = 2)] PBFILE_READY = 2, 
	[ProtoEnum(Name = @"PBFILE_ERROR", Value = 3)] PBFILE_ERROR = 3, 
	[ProtoEnum(Name = @"PBFILE_PROCESSED", Value = 4)] PBFILE_PROCESSED = 4, 
	[ProtoEnum(Name = @"CREATED", Value = 5)] CREATED = 5, 
	[ProtoEnum(Name = @"PENDING", Value = 1)] PENDING = PBFILE_PENDING, 
	[ProtoEnum(Name = @"AVAILABLE", Value = 2)] AVAILABLE = PBFILE_READY
}
/// <summary>
/// Value 2 has three names, PBAVAILABLE, PB_READY and READY, and 0 has PBNEW and NEW;
/// PB_UNCONFIRMED at 5 has no alias.
/// </summary>
[ProtoContract(Name = @"PB_REQUEST_STATUS")]
public enum PB_REQUEST_STATUS {
	[ProtoEnum(Name = @"PBNEW", Value = 0)] PBNEW = 0, 
	[ProtoEnum(Name = @"PBPENDING", Value = 1)] PBPENDING = 1, 
	[ProtoEnum(Name = @"PBAVAILABLE", Value = 2)] PBAVAILABLE = 2, 
	[ProtoEnum(Name = @"PBARCHIVED", Value = 3)] PBARCHIVED = 3, 
	[ProtoEnum(Name = @"PBDELETED", Value = 4)] PBDELETED = 4, 
	[ProtoEnum(Name = @"PB_UNCONFIRMED", Value = 5)] PB_UNCONFIRMED = 5, 
	[ProtoEnum(Name = @"NEW", Value = 0)] NEW = 0, 
	[ProtoEnum(Name = @"PB_READY", Value = 2)] PB_READY = 2, 
	[ProtoEnum(Name = @"PENDING", Value = 1)] PENDING = PBPENDING, 
	[ProtoEnum(Name = @"READY", Value = 2)] READY = PBAVAILABLE, 
	[ProtoEnum(Name = @"ARCHIVED", Value = 3)] ARCHIVED = PBARCHIVED, 
	[ProtoEnum(Name = @"DELETED", Value = 4)] DELETED = PBDELETED
}
/// <summary>
/// The short names alias 1 to 4, so PBTRANS_INVALID, PBTRANS_ERROR and PBTRANS_DELIVERED exist only
/// under their prefixed names.
/// </summary>
[ProtoContract(Name = @"PB_TRANS_STATUS")]
public enum PB_TRANS_STATUS {
	[ProtoEnum(Name = @"PBTRANS_INVALID", Value = 0)] PBTRANS_INVALID = 0, 
	[ProtoEnum(Name = @"PBTRANS_PENDING", Value = 1)] PBTRANS_PENDING = 1, 
	[ProtoEnum(Name = @"PBTRANS_READY", Value = 2)] PBTRANS_READY = 2, 
	[ProtoEnum(Name = @"PBTRANS_ACCEPTED", Value = 3)] PBTRANS_ACCEPTED = 3, 
	[ProtoEnum(Name = @"PBTRANS_REJECTED", Value = 4)] PBTRANS_REJECTED = 4, 
	[ProtoEnum(Name = @"PBTRANS_ERROR", Value = 5)] PBTRANS_ERROR = 5, 
	[ProtoEnum(Name = @"PBTRANS_DELIVERED", Value = 6)] PBTRANS_DELIVERED = 6, 
	[ProtoEnum(Name = @"PENDING", Value = 1)] PENDING = PBTRANS_PENDING, 
	[ProtoEnum(Name = @"READY", Value = 2)] READY = PBTRANS_READY, 
	[ProtoEnum(Name = @"ACCEPTED", Value = 3)] ACCEPTED = PBTRANS_ACCEPTED, 
	[ProtoEnum(Name = @"REJECTED", Value = 4)] REJECTED = PBTRANS_REJECTED
}
}
