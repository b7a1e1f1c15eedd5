/*
 * Declares protobuf-net enum contracts for map item shapes, line arrows, map operations and
 * overlay kinds. Each ProtoEnum Value equals the C# value. MapItemType and MapOperationType give
 * the same numbers several names.
 */
using ProtoBuf;

namespace bradavan.rios.gps {
/// <summary>
/// Each of 1 to 7 has three names, an MIT_ one, a MapItemType one and an upper-case one; for
/// example, 6 is MIT_POLYGON, MapItemTypePolygon and POLYGON. There is no zero member.
/// </summary>
[ProtoContract(Name = @"MapItemType")]
public enum MapItemType {
	[ProtoEnum(Name = @"MIT_PIN", Value = 1)] MIT_PIN = 1, 
	[ProtoEnum(Name = @"MIT_PATH", Value = 2)] MIT_PATH = 2, 
	[ProtoEnum(Name = @"MIT_CIRCLE", Value = 3)] MIT_CIRCLE = 3, 
	[ProtoEnum(Name = @"MIT_LINE", Value = 4)] MIT_LINE = 4, 
	[ProtoEnum(Name = @"MIT_RECTANGLE", Value = 5)] MIT_RECTANGLE = 5, 
	[ProtoEnum(Name = @"MIT_POLYGON", Value = 6)] MIT_POLYGON = 6, 
	[ProtoEnum(Name = @"MIT_POLYLINE", Value = 7)] MIT_POLYLINE = 7, 
	[ProtoEnum(Name = @"MapItemTypePin", Value = 1)] MapItemTypePin = 1, 
	[ProtoEnum(Name = @"MapItemTypePath", Value = 2)] MapItemTypePath = 2, 
	[ProtoEnum(Name = @"MapItemTypeCircle", Value = 3)] MapItemTypeCircle = 3, 
	[ProtoEnum(Name = @"MapItemTypeLine", Value = 4)] MapItemTypeLine = 4, 
	[ProtoEnum(Name = @"MapItemTypeRectangle", Value = 5)] MapItemTypeRectangle = 5, 
	[ProtoEnum(Name = @"MapItemTypePolygon", Value = 6)] MapItemTypePolygon = 6, 
	[ProtoEnum(Name = @"MapItemTypePolyline", Value = 7)] MapItemTypePolyline = 7, 
	[ProtoEnum(Name = @"PUSHPIN", Value = 1)] PUSHPIN = MIT_PIN, 
	[ProtoEnum(Name = @"PATH", Value = 2)] PATH = MIT_PATH, 
	[ProtoEnum(Name = @"CIRCLE", Value = 3)] CIRCLE = MIT_CIRCLE, 
	[ProtoEnum(Name = @"LINE", Value = 4)] LINE = MIT_LINE, 
	[ProtoEnum(Name = @"RECTANGLE", Value = 5)] RECTANGLE = MIT_RECTANGLE, 
	[ProtoEnum(Name = @"POLYGON", Value = 6)] POLYGON = MIT_POLYGON, 
	[ProtoEnum(Name = @"POLYLINE", Value = 7)] POLYLINE = MIT_POLYLINE
}
/// <summary>
/// ARW_BOTH is 3, the OR of ARW_START (1) and ARW_FINISH (2), so (value &amp; ARW_START) != 0 tells
/// whether the start has an arrow.
/// </summary>
[ProtoContract(Name = @"MapLineArrows")]
public enum MapLineArrows {
	[ProtoEnum(Name = @"ARW_NONE", Value = 0)] ARW_NONE = 0, 
	[ProtoEnum(Name = @"ARW_START", Value = 1)] ARW_START = 1, 
	[ProtoEnum(Name = @"ARW_FINISH", Value = 2)] ARW_FINISH = 2, 
	[ProtoEnum(Name = @"ARW_BOTH", Value = 3)] ARW_BOTH = 3
}
/// <summary>
/// Value 10 carries OP_UPDATE_LOCATION, DOWNLOAD_UPDATE_ASSET_LOCATION and AssetLocationUpdate.
/// OP_SET_ALL, OP_GET_TRACKS and Redraw have no alias, and OP_NONE is the default.
/// </summary>
[ProtoContract(Name = @"MapOperationType")]
public enum MapOperationType {
	[ProtoEnum(Name = @"OP_NONE", Value = 0)] OP_NONE = 0, 
	[ProtoEnum(Name = @"OP_NEW", Value = 1)] OP_NEW = 1, 
	[ProtoEnum(Name = @"OP_UPDATE", Value = 2)] OP_UPDATE = 2, 
	[ProtoEnum(Name = @"OP_DELETE", Value = 3)] OP_DELETE = 3, 
	[ProtoEnum(Name = @"OP_GET_ALL", Value = 4)] OP_GET_ALL = 4, 
	[ProtoEnum(Name = @"OP_SET_ALL", Value = 5)] OP_SET_ALL = 5, 
	[ProtoEnum(Name = @"OP_GET_TRACKS", Value = 6)] OP_GET_TRACKS = 6, 
	[ProtoEnum(Name = @"OP_CREATE_COLLAB_TEAM", Value = 7)] OP_CREATE_COLLAB_TEAM = 7, 
	[ProtoEnum(Name = @"OP_DELETE_COLLAB_TEAM", Value = 8)] OP_DELETE_COLLAB_TEAM = 8, 
	[ProtoEnum(Name = @"OP_MODIFY_COLLAB_TEAM", Value = 9)] OP_MODIFY_COLLAB_TEAM = 9, 
	[ProtoEnum(Name = @"OP_UPDATE_LOCATION", Value = 10)] OP_UPDATE_LOCATION = 10, 
	[ProtoEnum(Name = @"Redraw", Value = 11)] Redraw = 11, 
	[ProtoEnum(Name = @"DOWNLOAD_UPDATE_ASSET_LOCATION", Value = 10)] DOWNLOAD_UPDATE_ASSET_LOCATION = 10, 
	[ProtoEnum(Name = @"Add", Value = 1)] Add = OP_NEW, 
	[ProtoEnum(Name = @"Update", Value = 2)] Update = OP_UPDATE, 
	[ProtoEnum(Name = @"Remove", Value = 3)] Remove = OP_DELETE, 
	[ProtoEnum(Name = @"RequestAllObjects", Value = 4)] RequestAllObjects = OP_GET_ALL, 
	[ProtoEnum(Name = @"CreateCollabTeamRequest", Value = 7)] CreateCollabTeamRequest = OP_CREATE_COLLAB_TEAM, 
	[ProtoEnum(Name = @"DeleteCollabTeamRequest", Value = 8)] DeleteCollabTeamRequest = OP_DELETE_COLLAB_TEAM, 
	[ProtoEnum(Name = @"ModifyCollabTeamRequest", Value = 9)] ModifyCollabTeamRequest = OP_MODIFY_COLLAB_TEAM, 
	[ProtoEnum(Name = @"AssetLocationUpdate", Value = 10)] AssetLocationUpdate = OP_UPDATE_LOCATION
}
/// <summary>
/// MOT_NONE is 0 and the default. MOT_PIN is 4 here but MIT_PIN is 1 in MapItemType, so a value
/// cast between the two enums changes meaning.
/// </summary>
[ProtoContract(Name = @"MapOverlayType")]
public enum MapOverlayType {
	[ProtoEnum(Name = @"MOT_NONE", Value = 0)] MOT_NONE = 0, 
	[ProtoEnum(Name = @"MOT_PDA", Value = 1)] MOT_PDA = 1, 
	[ProtoEnum(Name = @"MOT_RADIO", Value = 2)] MOT_RADIO = 2, 
	[ProtoEnum(Name = @"MOT_CAMERA", Value = 3)] MOT_CAMERA = 3, 
	[ProtoEnum(Name = @"MOT_PIN", Value = 4)] MOT_PIN = 4
}
}
