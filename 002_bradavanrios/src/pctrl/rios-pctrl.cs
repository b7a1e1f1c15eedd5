/*
 * Declares protobuf-net enums for port-control command codes and port data set selectors.
 * GET_ALL_PORTS aliases PCTRL_ALL_PORTS at 1. PCtrlCommandCode has no zero member, while
 * PortDataSets starts at RP_Basic with 0.
 */
using ProtoBuf;

namespace bradavan.rios.pctrl {
[ProtoContract(Name = @"PCtrlCommandCode")]
public enum PCtrlCommandCode {
	[ProtoEnum(Name = @"PCTRL_ALL_PORTS", Value = 1)] PCTRL_ALL_PORTS = 1, 
	[ProtoEnum(Name = @"PCTRL_CI_UPDATE", Value = 2)] PCTRL_CI_UPDATE = 2, 
	[ProtoEnum(Name = @"PCTRL_RELOAD_SIP", Value = 3)] PCTRL_RELOAD_SIP = 3, 
	[ProtoEnum(Name = @"PCTRL_PTT_CHANNEL", Value = 4)] PCTRL_PTT_CHANNEL = 4, 
	[ProtoEnum(Name = @"GET_ALL_PORTS", Value = 1)] GET_ALL_PORTS = PCTRL_ALL_PORTS
}
[ProtoContract(Name = @"PortDataSets")]
public enum PortDataSets {
	[ProtoEnum(Name = @"RP_Basic", Value = 0)] RP_Basic = 0, 
	[ProtoEnum(Name = @"RP_DestList", Value = 1)] RP_DestList = 1, 
	[ProtoEnum(Name = @"RP_ConnStats", Value = 2)] RP_ConnStats = 2
}
}
