
/*
 * Defines the fixed integer codes of a message protocol: combinable session option bits, the logon
 * outcomes, and the message type codes. Each value depends on where its member is declared or what
 * it is explicitly assigned, so reordering members changes the codes.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Each member is a distinct single bit, from 1 for the first up to 2048 for the last. Any set
    /// of options can therefore be combined with bitwise OR and tested with AND.
    /// </summary>
    public enum BSCI_FLAGS : int
    {
        SESSION_FLAG_ZLIB_COMPRESSION		= 1 << 0,
        SESSION_FLAG_PORT_ACCESS_CTRL		= 1 << 1,
        SESSION_FLAG_TRANSMISSION_LOG       = 1 << 2,
        SESSION_FLAG_KEEPALIVE_REPLY		= 1 << 3, 
        SESSION_FLAG_NO_CI_UPDATES			= 1 << 4,
        SESSION_FLAG_NO_NET_UPDATES			= 1 << 5,
        SESSION_FLAG_STP_NOTIFICATIONS	    = 1 << 6,
        SESSION_FLAG_CHAT_V2		        = 1 << 7,
        SESSION_FLAG_DEPRECATED             = 1 << 8,
        SESSION_FLAG_SITECONFIG_V2          = 1 << 9,
        SESSION_FLAG_SERVER_KEEPALIVE       = 1 << 10,
        SESSION_FLAG_SERVER_DEBUG           = 1 << 11
    }

    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. Its members take implicit values
    /// 0 through 4 in the order they are declared.
    /// </summary>
    enum BSCI_Logon_Result : int
    {
        UDB_LOGON_SUCCESS,
        UDB_INVALID_USER_ID,
        UDB_UNKNOWN_APP_TYPE,
        UDB_ACCESS_DENIED,
        UDB_INVALID_CODEC
    };

    public enum BSCI_MESSAGE_CODES : int
	{
        BSCI_LOGON_REQ = 0,
		BSCI_LOGON_ANS,
        /// <summary>
        /// Codes 2 and 3 are skipped. Members after this one count up from 4 without gaps; for
        /// example, BSCI_CI_UPDATE is 5 and BSCI_END_OF_DATA is 20. Inserting a member anywhere in
        /// this run shifts the value of every later member.
        /// </summary>
        BSCI_NET_UPDATE_IND = 4,
		BSCI_CI_UPDATE,
        BSCI_MENU_ENTER,
        BSCI_MENU_EXIT,
        BSCI_COMMDB_REQ,
        BSCI_COMMDB_ANS,
        BSCI_AUDIO_BLOCK,
		BSCI_AUDIO_ACTIVE,
        BSCI_LO_CONNECT,
        BSCI_LO_DISCONNECT,
        BSCI_LO_DATA,
        BSCI_NET_CHANGE_POS,
        BSCI_ALL_USERS_REQ,
        BSCI_USER_RECORD,
        BSCI_ALL_USERGROUPS_REQ,
        BSCI_USERGROUP_RECORD,
        BSCI_END_OF_DATA,
        BSCI_NEW_USER_RECORD,
        BSCI_NEW_USERGROUP_RECORD,
        BSCI_USER_DELETE,
        BSCI_USERGROUP_DELETE,
        BSCI_CHAT_LINE,
        BSCI_HANGUP_PHONE,
        BSCI_REQUEST_VALUE,
        BSCI_UPDATE_REQ,
        BSCI_UPDATE_ANS,
        BSCI_UPDATE_BLOCK,
        BSCI_UPDATE_ACK,
        BSCI_KEEPALIVE,
        BSCI_AUDIO_BLOCK_EX,
        BSCI_INSTANT_RECALL_REQ,
        BSCI_INSTANT_RECALL_ANS,
        BSCI_PRESET_REQ,
        BSCI_PRESET_ANS,
        BSCI_ALERT_SIGNAL,
        BSCI_AUDIO_FILELIST,
        BSCI_BANDWIDTH_VALUES,
        BSCI_CONFIG_REQ,
        BSCI_CONFIG0,
        BSCI_CONFIG1,
        BSCI_CONFIG1_CONF,
        BSCI_NET_UPDATE_REJECTED,
        BSCI_USID_CHANGED,
        BSCI_PAGING_CONFIG_REQ,
        BSCI_PAGING_CONFIG_UPDATE,
        BSCI_MEDIA_BLOCK,
        BSCI_MEDIA_STREAM_ON,
        BSCI_MEDIA_STREAM_OFF,
        BSCI_MEDIA_LASTBLOCK,
        BSCI_ALL_PORTAUTH_REQ,
        BSCI_ALL_PORTAUTH_DATA,
        BSCI_INSTANT_RECALL_ANS_EX,
        BSCI_TRANSMISSION_LOG_EVENT,
        BSCI_ASSET_ALERT_STATE,
        BSCI_REQ_DATA,
        BSCI_GPS_VIEWGROUP,
        BSCI_ACK_MESSAGE,
        BSCI_CHAT_PICTURE,
        BSCI_LOGON_COMPLETE,
        BSCI_VIDEO_EVENT,
        BSCI_MODULE_MESSAGE,
        BSCI_ACK_TRANSMISSION,
        BSCI_CIPB_UPDATE,
        BSCI_NOT_LICENSED,
        BSCI_GPS_LOCATION,
        BSCI_OPEN_PORT_BUNDLE_ANS,
        BSCI_CFC_ASSIGNMENTS_UPDATE,
        BSCI_TRANS_LOG_DATA,
        BSCI_SERVER_EVENT,
        BSCI_SERVER_CPU_MEM_DATA,
        BSCI_AUTHED_DATA,
        /// <summary>
        /// Aliases from here on reuse earlier values and add no new codes; for example,
        /// BSCI_CI_UPDATE has two aliases. A switch therefore cannot list two names of one value as
        /// separate cases, and ToString may return any of the shared names.
        /// </summary>
        BSCI_NET_UPDATE = BSCI_NET_UPDATE_IND,
        BSCI_ASSET_UPDATE = BSCI_CI_UPDATE,
        BSCIMSG_SENDCI = BSCI_CI_UPDATE,
        BSCI_SITE_PORT_AUTH_UPDATE = BSCI_ALL_PORTAUTH_DATA,
        BSCI_LogonConfirmCode = BSCI_LOGON_COMPLETE,
        CFG0REQ = BSCI_CONFIG_REQ,
        CFG0 = BSCI_CONFIG0,
        CFG1 = BSCI_CONFIG1,
        CFG1CONF = BSCI_CONFIG1_CONF,
        NO_LICENSE = BSCI_NOT_LICENSED
	}
}
