using ProtoBuf;

namespace bradavan.rios.gps {
/// <summary>
/// The members start at 1 with no zero entry, so an unset item type decodes to 0, which is no
/// shape.
/// </summary>
[ProtoContract(Name = @"MapItemType")]
public enum MapItemType {
	[ProtoEnum(Name = @"PUSHPIN", Value = 1)] PUSHPIN = 1, 
	[ProtoEnum(Name = @"PATH", Value = 2)] PATH = 2, 
	[ProtoEnum(Name = @"CIRCLE", Value = 3)] CIRCLE = 3, 
	[ProtoEnum(Name = @"LINE", Value = 4)] LINE = 4, 
	[ProtoEnum(Name = @"RECTANGLE", Value = 5)] RECTANGLE = 5, 
	[ProtoEnum(Name = @"POLYGON", Value = 6)] POLYGON = 6, 
	[ProtoEnum(Name = @"POLYLINE", Value = 7)] POLYLINE = 7, 
	[ProtoEnum(Name = @"MapItemTypePin", Value = 1)] MapItemTypePin = 1, 
	[ProtoEnum(Name = @"MapItemTypePath", Value = 2)] MapItemTypePath = 2, 
	[ProtoEnum(Name = @"MapItemTypeCircle", Value = 3)] MapItemTypeCircle = 3, 
	[ProtoEnum(Name = @"MapItemTypeLine", Value = 4)] MapItemTypeLine = 4, 
	[ProtoEnum(Name = @"MapItemTypeRectangle", Value = 5)] MapItemTypeRectangle = 5, 
	[ProtoEnum(Name = @"MapItemTypePolygon", Value = 6)] MapItemTypePolygon = 6, 
	[ProtoEnum(Name = @"MapItemTypePolyline", Value = 7)] MapItemTypePolyline = 7
}
[ProtoContract(Name = @"MapLineArrows")]
public enum MapLineArrows {
	/// <summary>
	/// ARW_BOTH is 3, the bitwise OR of START (1) and FINISH (2). Each end can be tested with its
	/// own bit.
	/// </summary>
	[ProtoEnum(Name = @"ARW_NONE", Value = 0)] ARW_NONE = 0, 
	[ProtoEnum(Name = @"ARW_START", Value = 1)] ARW_START = 1, 
	[ProtoEnum(Name = @"ARW_FINISH", Value = 2)] ARW_FINISH = 2, 
	[ProtoEnum(Name = @"ARW_BOTH", Value = 3)] ARW_BOTH = 3
}
[ProtoContract(Name = @"MapOperationType")]
public enum MapOperationType {
	/// <summary>
	/// OP_NONE at 0 makes an omitted operation decode as doing nothing.
	/// </summary>
	[ProtoEnum(Name = @"OP_NONE", Value = 0)] OP_NONE = 0, 
	[ProtoEnum(Name = @"Add", Value = 1)] Add = 1, 
	[ProtoEnum(Name = @"Update", Value = 2)] Update = 2, 
	[ProtoEnum(Name = @"Remove", Value = 3)] Remove = 3, 
	[ProtoEnum(Name = @"RequestAllObjects", Value = 4)] RequestAllObjects = 4, 
	[ProtoEnum(Name = @"OP_SET_ALL", Value = 5)] OP_SET_ALL = 5, 
	[ProtoEnum(Name = @"OP_GET_TRACKS", Value = 6)] OP_GET_TRACKS = 6, 
	[ProtoEnum(Name = @"CreateCollabTeamRequest", Value = 7)] CreateCollabTeamRequest = 7, 
	[ProtoEnum(Name = @"DeleteCollabTeamRequest", Value = 8)] DeleteCollabTeamRequest = 8, 
	[ProtoEnum(Name = @"ModifyCollabTeamRequest", Value = 9)] ModifyCollabTeamRequest = 9, 
	[ProtoEnum(Name = @"AssetLocationUpdate", Value = 10)] AssetLocationUpdate = 10, 
	[ProtoEnum(Name = @"Redraw", Value = 11)] Redraw = 11, 
	[ProtoEnum(Name = @"DOWNLOAD_UPDATE_ASSET_LOCATION", Value = 10)] DOWNLOAD_UPDATE_ASSET_LOCATION = 10
}
[ProtoContract(Name = @"MapOverlayType")]
public enum MapOverlayType {
	/// <summary>
	/// MOT_NONE is the zero and therefore the default overlay.
	/// </summary>
	[ProtoEnum(Name = @"MOT_NONE", Value = 0)] MOT_NONE = 0, 
	[ProtoEnum(Name = @"MOT_PDA", Value = 1)] MOT_PDA = 1, 
	[ProtoEnum(Name = @"MOT_RADIO", Value = 2)] MOT_RADIO = 2, 
	[ProtoEnum(Name = @"MOT_CAMERA", Value = 3)] MOT_CAMERA = 3, 
	[ProtoEnum(Name = @"MOT_PIN", Value = 4)] MOT_PIN = 4
}
}
