/*
 * Declares protobuf-net enum contracts for mute modes, scan status bits, encryptor types, secure
 * modes and secure rates. Every ProtoEnum Value equals the member's own C# value, so a field of
 * one of these types is carried as that integer. Several enums add later name sets that reuse
 * earlier numbers. After a round trip only the number is known, not which alias was written.
 */
using ProtoBuf;

namespace bradavan.rios.codan {
/// <summary>
/// Voice, SelCall and Digital alias values 0 to 2, and default(MuteStateMode) is Mute_Voice, not
/// Mute_Unknown.
/// </summary>
[ProtoContract(Name = @"MuteStateMode")]
public enum MuteStateMode {
	[ProtoEnum(Name = @"Mute_Voice", Value = 0)] Mute_Voice = 0, 
	[ProtoEnum(Name = @"Mute_SelCall", Value = 1)] Mute_SelCall = 1, 
	[ProtoEnum(Name = @"Mute_Digital", Value = 2)] Mute_Digital = 2, 
	[ProtoEnum(Name = @"Mute_Unknown", Value = 3)] Mute_Unknown = 3, 
	[ProtoEnum(Name = @"Mute_LeaveAsIs", Value = 4)] Mute_LeaveAsIs = 4, 
	[ProtoEnum(Name = @"Voice", Value = 0)] Voice = 0, 
	[ProtoEnum(Name = @"SelCall", Value = 1)] SelCall = Mute_SelCall, 
	[ProtoEnum(Name = @"Digital", Value = 2)] Digital = Mute_Digital
}
/// <summary>
/// Every member but ScanFlag_Unknown is a distinct power of two, so states can be combined by
/// bitwise OR and tested by mask. For example, Scanning with Pause is 1 | 4 = 5, and 0,
/// ScanFlag_Unknown, is the value with no bit set.
/// </summary>
[ProtoContract(Name = @"ScanFlag")]
public enum ScanFlag {
	[ProtoEnum(Name = @"ScanFlag_Scanning", Value = 1)] ScanFlag_Scanning = 1, 
	[ProtoEnum(Name = @"ScanFlag_Lock", Value = 2)] ScanFlag_Lock = 2, 
	[ProtoEnum(Name = @"ScanFlag_Pause", Value = 4)] ScanFlag_Pause = 4, 
	[ProtoEnum(Name = @"ScanFlag_Preparing", Value = 8)] ScanFlag_Preparing = 8, 
	[ProtoEnum(Name = @"ScanFlag_App", Value = 16)] ScanFlag_App = 16, 
	[ProtoEnum(Name = @"ScanFlag_Call", Value = 32)] ScanFlag_Call = 32, 
	[ProtoEnum(Name = @"ScanFlag_Voice", Value = 64)] ScanFlag_Voice = 64, 
	[ProtoEnum(Name = @"ScanFlag_CSP", Value = 128)] ScanFlag_CSP = 128, 
	[ProtoEnum(Name = @"ScanFlag_Unknown", Value = 0)] ScanFlag_Unknown = 0
}
/// <summary>
/// Two numbering schemes share this enum: the SE_ members and pke are single bits from 1 to 8192,
/// while the upper-case names reuse 0 to 4096 under other names. So 8 is SE_VoiceRM50iAES256,
/// CBC500 and DV1 at once, and 0 is SE_Unknown, NONE and none. Enum.ToString may return any of a
/// value's names, so compare values, not printed names.
/// </summary>
[ProtoContract(Name = @"SecureEncryptor_Type")]
public enum SecureEncryptor_Type {
	[ProtoEnum(Name = @"SE_VoiceCES128", Value = 1)] SE_VoiceCES128 = 1, 
	[ProtoEnum(Name = @"SE_VoiceAES256", Value = 2)] SE_VoiceAES256 = 2, 
	[ProtoEnum(Name = @"SE_VoiceCIVS", Value = 4)] SE_VoiceCIVS = 4, 
	[ProtoEnum(Name = @"SE_VoiceRM50iAES256", Value = 8)] SE_VoiceRM50iAES256 = 8, 
	[ProtoEnum(Name = @"SE_VoiceRM50iDES56", Value = 16)] SE_VoiceRM50iDES56 = 16, 
	[ProtoEnum(Name = @"SE_VoiceRM50iPlain", Value = 32)] SE_VoiceRM50iPlain = 32, 
	[ProtoEnum(Name = @"SE_DataRM50iAES256", Value = 64)] SE_DataRM50iAES256 = 64, 
	[ProtoEnum(Name = @"SE_DataRM50iDES56", Value = 128)] SE_DataRM50iDES56 = 128, 
	[ProtoEnum(Name = @"SE_DataRM50iPlain", Value = 256)] SE_DataRM50iPlain = 256, 
	[ProtoEnum(Name = @"SE_DataRM50eAES256", Value = 512)] SE_DataRM50eAES256 = 512, 
	[ProtoEnum(Name = @"SE_DataRM50eDES56", Value = 1024)] SE_DataRM50eDES56 = 1024, 
	[ProtoEnum(Name = @"SE_DataRM50ePlain", Value = 2048)] SE_DataRM50ePlain = 2048, 
	[ProtoEnum(Name = @"SE_VoiceDVP200AES", Value = 4096)] SE_VoiceDVP200AES = 4096, 
	[ProtoEnum(Name = @"SE_Unknown", Value = 0)] SE_Unknown = 0, 
	[ProtoEnum(Name = @"pke", Value = 8192)] pke = 8192, 
	[ProtoEnum(Name = @"NONE", Value = 0)] NONE = 0, 
	[ProtoEnum(Name = @"CIVS", Value = 1)] CIVS = 1, 
	[ProtoEnum(Name = @"CESCOMBO", Value = 2)] CESCOMBO = 2, 
	[ProtoEnum(Name = @"CLEAR", Value = 4)] CLEAR = 4, 
	[ProtoEnum(Name = @"CBC500", Value = 8)] CBC500 = 8, 
	[ProtoEnum(Name = @"DV1", Value = 8)] DV1 = 8, 
	[ProtoEnum(Name = @"TEK3DES", Value = 16)] TEK3DES = 16, 
	[ProtoEnum(Name = @"ERROR", Value = 16)] ERROR = 16, 
	[ProtoEnum(Name = @"TEK3DES_V2", Value = 32)] TEK3DES_V2 = 32, 
	[ProtoEnum(Name = @"DV2", Value = 32)] DV2 = 32, 
	[ProtoEnum(Name = @"CLEAR_SPEECH", Value = 64)] CLEAR_SPEECH = 64, 
	[ProtoEnum(Name = @"CLEAR_71A", Value = 128)] CLEAR_71A = 128, 
	[ProtoEnum(Name = @"CBC40", Value = 256)] CBC40 = 256, 
	[ProtoEnum(Name = @"CBC56", Value = 512)] CBC56 = 512, 
	[ProtoEnum(Name = @"CBC93", Value = 1024)] CBC93 = 1024, 
	[ProtoEnum(Name = @"CBC100", Value = 2048)] CBC100 = 2048, 
	[ProtoEnum(Name = @"AES256PVT", Value = 4096)] AES256PVT = 4096, 
	[ProtoEnum(Name = @"aes", Value = 2)] aes = SE_VoiceAES256, 
	[ProtoEnum(Name = @"none", Value = 0)] none = SE_Unknown
}
/// <summary>
/// Values 0 to 9 have no aliases, so each number maps to one name, and the default is
/// PPcomSecureMode_Global, not PPcomSecureMode_Default.
/// </summary>
[ProtoContract(Name = @"SecureMod")]
public enum SecureMod {
	[ProtoEnum(Name = @"PPcomSecureMode_Global", Value = 0)] PPcomSecureMode_Global = 0, 
	[ProtoEnum(Name = @"PPcomSecureMode_Corp", Value = 1)] PPcomSecureMode_Corp = 1, 
	[ProtoEnum(Name = @"PPcomSecureMode_DV", Value = 2)] PPcomSecureMode_DV = 2, 
	[ProtoEnum(Name = @"PPcomSecureMode_DVP200", Value = 3)] PPcomSecureMode_DVP200 = 3, 
	[ProtoEnum(Name = @"PPcomSecureMode_Test", Value = 4)] PPcomSecureMode_Test = 4, 
	[ProtoEnum(Name = @"PPcomSecureMode_Default", Value = 5)] PPcomSecureMode_Default = 5, 
	[ProtoEnum(Name = @"PPcomSecureMode_Private", Value = 6)] PPcomSecureMode_Private = 6, 
	[ProtoEnum(Name = @"PPcomSecureMode_Off", Value = 7)] PPcomSecureMode_Off = 7, 
	[ProtoEnum(Name = @"PPcomSecureMode_Internal", Value = 8)] PPcomSecureMode_Internal = 8, 
	[ProtoEnum(Name = @"PPcomSecureMode_Unknown", Value = 9)] PPcomSecureMode_Unknown = 9
}
/// <summary>
/// Enum order does not follow the number in the names: SecureRate_1200 is 0, SecureRate_2400 is 1
/// and SecureRate_600 is 2, so less-than on values does not rank by that number. The csr_ and RATE
/// names alias 0 to 4, while SecureRate_Unknown at 5 has no alias.
/// </summary>
[ProtoContract(Name = @"SecureRate_Type")]
public enum SecureRate_Type {
	[ProtoEnum(Name = @"SecureRate_1200", Value = 0)] SecureRate_1200 = 0, 
	[ProtoEnum(Name = @"SecureRate_2400", Value = 1)] SecureRate_2400 = 1, 
	[ProtoEnum(Name = @"SecureRate_600", Value = 2)] SecureRate_600 = 2, 
	[ProtoEnum(Name = @"SecureRate_480", Value = 3)] SecureRate_480 = 3, 
	[ProtoEnum(Name = @"SecureRate_300", Value = 4)] SecureRate_300 = 4, 
	[ProtoEnum(Name = @"SecureRate_Unknown", Value = 5)] SecureRate_Unknown = 5, 
	[ProtoEnum(Name = @"csr_1200", Value = 0)] csr_1200 = 0, 
	[ProtoEnum(Name = @"RATE1K2", Value = 0)] RATE1K2 = 0, 
	[ProtoEnum(Name = @"RATE2K4", Value = 1)] RATE2K4 = 1, 
	[ProtoEnum(Name = @"RATE600", Value = 2)] RATE600 = 2, 
	[ProtoEnum(Name = @"csr_2400", Value = 1)] csr_2400 = SecureRate_2400, 
	[ProtoEnum(Name = @"csr_600", Value = 2)] csr_600 = SecureRate_600, 
	[ProtoEnum(Name = @"RATE480", Value = 3)] RATE480 = SecureRate_480, 
	[ProtoEnum(Name = @"RATE300", Value = 4)] RATE300 = SecureRate_300
}
}
