/*
 * Declares protobuf-net enums for message codes, send states and device platforms, each ProtoEnum
 * Value matching the C# value.
 */
using ProtoBuf;

namespace bradavan.rios.rioslite {
[ProtoContract(Name = @"APNMessageCode")]
public enum APNMessageCode {
	[ProtoEnum(Name = @"APN_RegisterDevie", Value = 1)] APN_RegisterDevie = 1, 
	[ProtoEnum(Name = @"APN_UnRegisterDevice", Value = 2)] APN_UnRegisterDevice = 2, 
	[ProtoEnum(Name = @"APN_NotifyDevice", Value = 3)] APN_NotifyDevice = 3, 
	[ProtoEnum(Name = @"APN_NotifyDeviceList", Value = 4)] APN_NotifyDeviceList = 4, 
	[ProtoEnum(Name = @"APN_NotifyTopic", Value = 5)] APN_NotifyTopic = 5
}
/// <summary>
/// The send states run 0 to 3, with SendStatus_NEW as the zero and default value, whereas
/// APNMessageCode starts at 1 and has no zero member.
/// </summary>
[ProtoContract(Name = @"APNMessageState")]
public enum APNMessageState {
	[ProtoEnum(Name = @"SendStatus_NEW", Value = 0)] SendStatus_NEW = 0, 
	[ProtoEnum(Name = @"SendStatus_PROCESSING", Value = 1)] SendStatus_PROCESSING = 1, 
	[ProtoEnum(Name = @"SendStatus_SENT", Value = 2)] SendStatus_SENT = 2, 
	[ProtoEnum(Name = @"SendStatus_ERROR", Value = 3)] SendStatus_ERROR = 3
}
/// <summary>
/// RIOS_WINDOWS is 0, so an unset DeviceType reads as RIOS_WINDOWS.
/// </summary>
[ProtoContract(Name = @"DeviceType")]
public enum DeviceType {
	[ProtoEnum(Name = @"RIOS_WINDOWS", Value = 0)] RIOS_WINDOWS = 0, 
	[ProtoEnum(Name = @"RIOS_ANDROID", Value = 1)] RIOS_ANDROID = 1, 
	[ProtoEnum(Name = @"RIOS_iPHONE", Value = 2)] RIOS_iPHONE = 2, 
	[ProtoEnum(Name = @"RIOS_iPHONED", Value = 3)] RIOS_iPHONED = 3
}
}
