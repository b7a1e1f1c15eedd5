/*
 * Declares protobuf-net enum contracts for chat notification styles, configuration operations,
 * connection events, location modes, management commands, push notification kinds and RPI
 * direction. Each ProtoEnum Value matches the C# value, so only the integer identifies a member.
 * ConfigOperation and ConnectionEventCode each keep a second name set that points at the same
 * numbers. A receiver therefore sees one value whichever alias a sender used.
 */
using ProtoBuf;

namespace bradavan.rios.config {
/// <summary>
/// NotificationAndPopup is 3, the bitwise OR of NotificationBar (1) and PopupMessage (2), so each
/// bit can be tested on its own, and None is 0.
/// </summary>
[ProtoContract(Name = @"ChatNotificationsType")]
public enum ChatNotificationsType {
	[ProtoEnum(Name = @"None", Value = 0)] None = 0, 
	[ProtoEnum(Name = @"NotificationBar", Value = 1)] NotificationBar = 1, 
	[ProtoEnum(Name = @"PopupMessage", Value = 2)] PopupMessage = 2, 
	[ProtoEnum(Name = @"NotificationAndPopup", Value = 3)] NotificationAndPopup = 3
}
/// <summary>
/// Operations 0 to 25 each have one GLOBAL_ or CONFIG_ name, and the twelve CMD_, CFG_, LIST and
/// UPDATE names below reuse some of those numbers. For example, CMD_GET_SITE_STATUS is 20, the same
/// as GLOBAL_GET_ALL_PORTS, so a switch handles both in one case. Listing both as case labels fails
/// to compile as a duplicate. default(ConfigOperation) is GLOBAL_CONFIG_ERROR.
/// </summary>
[ProtoContract(Name = @"ConfigOperation")]
public enum ConfigOperation {
	[ProtoEnum(Name = @"GLOBAL_CONFIG_ERROR", Value = 0)] GLOBAL_CONFIG_ERROR = 0, 
	[ProtoEnum(Name = @"GLOBAL_CONFIG_MODULE", Value = 1)] GLOBAL_CONFIG_MODULE = 1, 
	[ProtoEnum(Name = @"GLOBAL_GET_CONFIG_STATE", Value = 2)] GLOBAL_GET_CONFIG_STATE = 2, 
	[ProtoEnum(Name = @"GLOBAL_GET_ALL_CONFIG", Value = 3)] GLOBAL_GET_ALL_CONFIG = 3, 
	[ProtoEnum(Name = @"GLOBAL_SET_ALL_CONFIG", Value = 4)] GLOBAL_SET_ALL_CONFIG = 4, 
	[ProtoEnum(Name = @"GLOBAL_SET_LEGACY_CONFIG", Value = 5)] GLOBAL_SET_LEGACY_CONFIG = 5, 
	[ProtoEnum(Name = @"GLOBAL_GET_LEGACY_CONFIG", Value = 6)] GLOBAL_GET_LEGACY_CONFIG = 6, 
	[ProtoEnum(Name = @"GLOBAL_CLIENT_UPDATE", Value = 7)] GLOBAL_CLIENT_UPDATE = 7, 
	[ProtoEnum(Name = @"GLOBAL_UDB_GET", Value = 8)] GLOBAL_UDB_GET = 8, 
	[ProtoEnum(Name = @"GLOBAL_UDB_SET", Value = 9)] GLOBAL_UDB_SET = 9, 
	[ProtoEnum(Name = @"GLOBAL_GET_CLIENT_CONFIG", Value = 10)] GLOBAL_GET_CLIENT_CONFIG = 10, 
	[ProtoEnum(Name = @"GLOBAL_GET_SERVER_CONFIG", Value = 11)] GLOBAL_GET_SERVER_CONFIG = 11, 
	[ProtoEnum(Name = @"GLOBAL_SET_SERVER_CONFIG", Value = 12)] GLOBAL_SET_SERVER_CONFIG = 12, 
	[ProtoEnum(Name = @"GLOBAL_RESET_SERVER_CONFIG", Value = 13)] GLOBAL_RESET_SERVER_CONFIG = 13, 
	[ProtoEnum(Name = @"GLOBAL_RESTART_SERVER", Value = 14)] GLOBAL_RESTART_SERVER = 14, 
	[ProtoEnum(Name = @"CONFIG_BACKUP_WORKSPACE", Value = 15)] CONFIG_BACKUP_WORKSPACE = 15, 
	[ProtoEnum(Name = @"CONFIG_RESTORE_WORKSPACE", Value = 16)] CONFIG_RESTORE_WORKSPACE = 16, 
	[ProtoEnum(Name = @"CONFIG_SERVER_VALIDATION", Value = 17)] CONFIG_SERVER_VALIDATION = 17, 
	[ProtoEnum(Name = @"GLOBAL_SET_ALIAS_FILE", Value = 18)] GLOBAL_SET_ALIAS_FILE = 18, 
	[ProtoEnum(Name = @"GLOBAL_SET_SSL_MODE", Value = 19)] GLOBAL_SET_SSL_MODE = 19, 
	[ProtoEnum(Name = @"GLOBAL_GET_ALL_PORTS", Value = 20)] GLOBAL_GET_ALL_PORTS = 20, 
	[ProtoEnum(Name = @"GLOBAL_GET_BSCI_CLIENTS", Value = 21)] GLOBAL_GET_BSCI_CLIENTS = 21, 
	[ProtoEnum(Name = @"GLOBAL_DROP_BSCI_ALL", Value = 22)] GLOBAL_DROP_BSCI_ALL = 22, 
	[ProtoEnum(Name = @"GLOBAL_DROP_BSCI_CLIENT", Value = 23)] GLOBAL_DROP_BSCI_CLIENT = 23, 
	[ProtoEnum(Name = @"GLOBAL_PORT_GET_DESTS", Value = 24)] GLOBAL_PORT_GET_DESTS = 24, 
	[ProtoEnum(Name = @"GLOBAL_PORT_GET_NETS", Value = 25)] GLOBAL_PORT_GET_NETS = 25, 
	[ProtoEnum(Name = @"CMD_CONFIG_ERROR", Value = 0)] CMD_CONFIG_ERROR = GLOBAL_CONFIG_ERROR, 
	[ProtoEnum(Name = @"CMD_GET_ALL_CONFIG", Value = 3)] CMD_GET_ALL_CONFIG = GLOBAL_GET_ALL_CONFIG, 
	[ProtoEnum(Name = @"CMD_SET_ALL_CONFIG", Value = 4)] CMD_SET_ALL_CONFIG = GLOBAL_SET_ALL_CONFIG, 
	[ProtoEnum(Name = @"CFG_UPDATE_DEVICE", Value = 7)] CFG_UPDATE_DEVICE = GLOBAL_CLIENT_UPDATE, 
	[ProtoEnum(Name = @"LIST", Value = 8)] LIST = GLOBAL_UDB_GET, 
	[ProtoEnum(Name = @"UPDATE", Value = 9)] UPDATE = GLOBAL_UDB_SET, 
	[ProtoEnum(Name = @"CFG_REQ", Value = 10)] CFG_REQ = GLOBAL_GET_CLIENT_CONFIG, 
	[ProtoEnum(Name = @"CMD_CONFIG_REQ", Value = 11)] CMD_CONFIG_REQ = GLOBAL_GET_SERVER_CONFIG, 
	[ProtoEnum(Name = @"CMD_GET_SITE_STATUS", Value = 20)] CMD_GET_SITE_STATUS = GLOBAL_GET_ALL_PORTS, 
	[ProtoEnum(Name = @"CMD_CONNECTION_LIST", Value = 21)] CMD_CONNECTION_LIST = GLOBAL_GET_BSCI_CLIENTS, 
	[ProtoEnum(Name = @"CMD_DROP_ALL_CONNECTIONS", Value = 22)] CMD_DROP_ALL_CONNECTIONS = GLOBAL_DROP_BSCI_ALL, 
	[ProtoEnum(Name = @"CMD_DROP_CONNECTION", Value = 23)] CMD_DROP_CONNECTION = GLOBAL_DROP_BSCI_CLIENT
}
/// <summary>
/// Two name sets share values 0 to 3: ClientEvtConnected matches CONNECTION_EVENT_ADD,
/// ClientEvtLoggedIn matches CONNECTION_EVENT_CLIENTID_READY, ClientEvtLogonFail matches
/// CONNECTION_EVENT_CLIENTID_NOTREADY and ClientEvtDisconnected matches CONNECTION_EVENT_DROP.
/// </summary>
[ProtoContract(Name = @"ConnectionEventCode")]
public enum ConnectionEventCode {
	[ProtoEnum(Name = @"ClientEvtConnected", Value = 0)] ClientEvtConnected = 0, 
	[ProtoEnum(Name = @"ClientEvtLoggedIn", Value = 1)] ClientEvtLoggedIn = 1, 
	[ProtoEnum(Name = @"ClientEvtLogonFail", Value = 2)] ClientEvtLogonFail = 2, 
	[ProtoEnum(Name = @"ClientEvtDisconnected", Value = 3)] ClientEvtDisconnected = 3, 
	[ProtoEnum(Name = @"CONNECTION_EVENT_ADD", Value = 0)] CONNECTION_EVENT_ADD = 0, 
	[ProtoEnum(Name = @"CONNECTION_EVENT_CLIENTID_READY", Value = 1)] CONNECTION_EVENT_CLIENTID_READY = ClientEvtLoggedIn, 
	[ProtoEnum(Name = @"CONNECTION_EVENT_CLIENTID_NOTREADY", Value = 2)] CONNECTION_EVENT_CLIENTID_NOTREADY = ClientEvtLogonFail, 
	[ProtoEnum(Name = @"CONNECTION_EVENT_DROP", Value = 3)] CONNECTION_EVENT_DROP = ClientEvtDisconnected
}
/// <summary>
/// Four modes numbered 0 to 3 with no aliases; the default, 0, is AcquisitionBalanced.
/// </summary>
[ProtoContract(Name = @"LocationModeType")]
public enum LocationModeType {
	[ProtoEnum(Name = @"AcquisitionBalanced", Value = 0)] AcquisitionBalanced = 0, 
	[ProtoEnum(Name = @"AcquisitionHighAcc", Value = 1)] AcquisitionHighAcc = 1, 
	[ProtoEnum(Name = @"AcquisitionLowPwr", Value = 2)] AcquisitionLowPwr = 2, 
	[ProtoEnum(Name = @"AcquisitionNoPwr", Value = 3)] AcquisitionNoPwr = 3
}
/// <summary>
/// Commands 1 to 4 have no aliases, and default(ManageCommand) is SM_None.
/// </summary>
[ProtoContract(Name = @"ManageCommand")]
public enum ManageCommand {
	[ProtoEnum(Name = @"SM_None", Value = 0)] SM_None = 0, 
	[ProtoEnum(Name = @"SM_GetSystemProfile", Value = 1)] SM_GetSystemProfile = 1, 
	[ProtoEnum(Name = @"SM_SetSystemProfile", Value = 2)] SM_SetSystemProfile = 2, 
	[ProtoEnum(Name = @"SM_SetLicenseOnly", Value = 3)] SM_SetLicenseOnly = 3, 
	[ProtoEnum(Name = @"SM_UpdatePortConfig", Value = 4)] SM_UpdatePortConfig = 4
}
/// <summary>
/// Disabled is 0, so an unset PushNotificationType reads as Disabled.
/// </summary>
[ProtoContract(Name = @"PushNotificationType")]
public enum PushNotificationType {
	[ProtoEnum(Name = @"Disabled", Value = 0)] Disabled = 0, 
	[ProtoEnum(Name = @"GoogleCloud", Value = 1)] GoogleCloud = 1, 
	[ProtoEnum(Name = @"PhoneSms", Value = 2)] PhoneSms = 2
}
/// <summary>
/// Only 1 and 2 are defined, so default(RPIDir), which is 0, matches neither RPI_IN nor RPI_OUT,
/// and Enum.IsDefined returns false for it.
/// </summary>
[ProtoContract(Name = @"RPIDir")]
public enum RPIDir {
	[ProtoEnum(Name = @"RPI_IN", Value = 1)] RPI_IN = 1, 
	[ProtoEnum(Name = @"RPI_OUT", Value = 2)] RPI_OUT = 2
}
}
