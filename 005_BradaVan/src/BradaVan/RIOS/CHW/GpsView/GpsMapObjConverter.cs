/*
 * Translates map drawings between the map library's option objects and the protobuf map objects
 * that travel over the network. When sending, each shape is wrapped in a MapObject whose obj_type
 * says which payload is filled. Circles and pins have their own payloads, while paths, polylines,
 * lines, polygons and rectangles all share MapPath. When receiving, the payload is read back into
 * option objects, the sender's name and overlay class are looked up in the asset repository, and
 * line styling is reset to fixed values. Colors travel as ARGB bits packed into a uint.
 */
namespace BradaVan.RIOS.CHW.GpsView
{
    using System;
    using System.Collections.Generic;
    using BradaVan.RIOS.CHWCommon.Assets;
    using System.Drawing;
    using gmap = BradaVan.ZenleMex;
    using gis = System;

    /// <summary>
    /// Stateless helpers. The sending methods take the local asset ID so that every outgoing object
    /// records its sender's CPPID.
    /// </summary>
    class GpsMapObjConverter
    {
        /// <summary>
        /// The radius is multiplied by 1609.34 (meters per mile), and the uint cast drops the
        /// fraction. For example, 0.5 becomes 804.67 and is sent as 804.
        /// </summary>
        internal static bradavan.rios.gps.MapObject GetMapCircle(gmap.SyCircleOptions sco, AssetID myAssetId)
        {
            var location = new bradavan.rios.gps.Location()
            {
                latitude = sco.Lat,
                longitude = sco.Lng
            };

            var circle = new bradavan.rios.gps.MapCircle()
            {
                obj_id = sco.ID.ToByteArray(),
                location = location,
                radius = (uint)(sco.Radius * 1609.34),
                description = sco.Text,
                name = sco.Name,
                sender_id = myAssetId.CPPID,
                color = (uint)sco.LineForeColor.ToArgb()
            };

            return new bradavan.rios.gps.MapObject()
            {
                obj_type = (uint)bradavan.rios.gps.MapItemType.MapItemTypeCircle,
                map_circle = circle
            };
        }

        /// <summary>
        /// Pins carry no color, width or radius, so only position, name, note and sender cross the
        /// wire.
        /// </summary>
        internal static bradavan.rios.gps.MapObject GetMapMapMarker(gmap.SyPushpinOptions spo, AssetID myAssetId)
        {

            var location = new bradavan.rios.gps.Location()
            {
                latitude = spo.Lat,
                longitude = spo.Lng
            };

            var marker = new bradavan.rios.gps.MapMarker()
            {
                obj_id = spo.ID.ToByteArray(),
                location = location,
                description = spo.Note,
                name = spo.Name,
                sender_id = myAssetId.CPPID
            };

            return new bradavan.rios.gps.MapObject()
            {
                obj_type = (uint)bradavan.rios.gps.MapItemType.MapItemTypePin,
                map_pin = marker
            };
        }

        /// <summary>
        /// Path, polyline and line share one builder and differ only in the obj_type tag, which the
        /// receiver needs to choose the matching Get…Options method.
        /// </summary>
        internal static bradavan.rios.gps.MapObject GetMapPath(gmap.SyPolylineOptions slo, AssetID myAssetId)
        {
            return DoGetMapObjFromPolyline(slo, bradavan.rios.gps.MapItemType.MapItemTypePath, myAssetId);
        }

        internal static bradavan.rios.gps.MapObject GetMapPolyline(gmap.SyPolylineOptions slo, AssetID myAssetId)
        {
            return DoGetMapObjFromPolyline(slo, bradavan.rios.gps.MapItemType.MapItemTypePolyline, myAssetId);
        }

        internal static bradavan.rios.gps.MapObject GetMapLine(gmap.SyPolylineOptions slo, AssetID myAssetId)
        {
            return DoGetMapObjFromPolyline(slo, bradavan.rios.gps.MapItemType.MapItemTypeLine, myAssetId);
        }

        /// <summary>
        /// Polygons and rectangles use the same MapPath payload as polylines, but without arrow
        /// ends.
        /// </summary>
        internal static bradavan.rios.gps.MapObject GetMapPolygon(gmap.SyPolygonOptions sgo, AssetID myAssetId)
        {
            return DoGetMapObjFromPolygon(sgo, bradavan.rios.gps.MapItemType.MapItemTypePolygon, myAssetId);
        }

        internal static bradavan.rios.gps.MapObject GetMapRectangle(gmap.SyPolygonOptions sgo, AssetID myAssetId)
        {
            return DoGetMapObjFromPolygon(sgo, bradavan.rios.gps.MapItemType.MapItemTypeRectangle, myAssetId);
        }

        //----------- receiving

        internal static gmap.SyCircleOptions GetCircleOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            // Reads map_circle without checking obj_type, so the caller must already have
            // dispatched on the tag.
            bradavan.rios.gps.MapCircle circle = mobj.map_circle;

            var retVal = new gmap.SyCircleOptions();
            retVal.ID = new Guid(circle.obj_id);
            retVal.Lat = circle.location.latitude;
            retVal.Lng = circle.location.longitude;
            // Because the sender truncated to whole meters, a round trip can lose a little. 0.5
            // goes out as 804 and comes back as about 0.4996.
            retVal.Radius = circle.radius / 1609.34;
            retVal.LineForeColor = GetColor(circle.color);
            // Weight, visibility and opacity are not part of the circle message, so every received
            // circle is drawn with these fixed values.
            retVal.LineWeight = 2;
            retVal.LineVisible = true;
            retVal.LineOpacity = 1;
            retVal.Text = circle.description;
            retVal.DrawItemType = gmap.DrawItemType.Circle;
            retVal.Name = circle.name;

            retVal.SenderID = circle.sender_id;
            // The name and sender type come from the local repository, so the same sender ID can
            // show differently on machines with different asset lists.
            retVal.SenderName = GetAssetName(circle.sender_id, allAssets);
            retVal.SenderType = GetAssetType(circle.sender_id, allAssets);

            return retVal;
        }

        internal static gmap.SyPushpinOptions GetPushpinOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            // As with circles, obj_type must already have selected the pin payload.
            bradavan.rios.gps.MapMarker marker = mobj.map_pin;

            var retVal = new gmap.SyPushpinOptions();
            retVal.ID = new Guid(marker.obj_id);
            retVal.Lat = marker.location.latitude;
            retVal.Lng = marker.location.longitude;
            retVal.Note = marker.description;
            retVal.DrawItemType = gmap.DrawItemType.Pushpin;
            retVal.Name = marker.name;

            retVal.SenderID = marker.sender_id;
            retVal.SenderName = GetAssetName(marker.sender_id, allAssets);
            retVal.SenderType = GetAssetType(marker.sender_id, allAssets);

            return retVal;
        }
 
        /// <summary>
        /// An unknown sender defaults to Remote. A known asset's overlay class is cast straight to
        /// SySenderType, so both enums must keep matching numeric values.
        /// </summary>
        private static gmap.SySenderType GetAssetType(uint cppid, IAssetRepository allAssets)
        {
            gmap.SySenderType retVal = gmap.SySenderType.Remote;

            Asset asset;
            if (allAssets.TryGetAsset(new AssetID(cppid), out asset))
            {
                retVal = (gmap.SySenderType)asset.GetMapOverlayClass();
            }

            return retVal;
        }

        /// <summary>
        /// Starts from the name AssetID derives from the raw ID and replaces it with the
        /// repository's asset name only when the asset is found.
        /// </summary>
        private static string GetAssetName(uint cppid, IAssetRepository allAssets)
        {
            AssetID aid = new AssetID(cppid);
            string retVal = aid.Name;
            Asset asset;
            if (allAssets.TryGetAsset(aid, out asset))
            {
                retVal = asset.AssetName;
            }
            return retVal;
        }

        /// <summary>
        /// These wrappers only choose the DrawItemType that the shared readers stamp on the result.
        /// </summary>
        internal static gmap.SyPolylineOptions GetMapPathOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            return DoGetPolylineOptions(mobj, gmap.DrawItemType.Path, allAssets);
        }

        internal static gmap.SyPolylineOptions GetMapPolylineOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            return DoGetPolylineOptions(mobj, gmap.DrawItemType.Polyline, allAssets);
        }
        internal static gmap.SyPolylineOptions GetLineOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            return DoGetPolylineOptions(mobj, gmap.DrawItemType.Line, allAssets);
        }

        internal static gmap.SyPolygonOptions GetPolygonOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            return DoGetPolygonOptions(mobj, gmap.DrawItemType.Polygon, allAssets);
        }

        internal static gmap.SyPolygonOptions GetRectangleOptions(bradavan.rios.gps.MapObject mobj, IAssetRepository allAssets)
        {
            return DoGetPolygonOptions(mobj, gmap.DrawItemType.Rectangle, allAssets);
        }

        /// <summary>
        /// Waypoints are copied in order, one Location each, so the vertex order is kept. An empty
        /// waypoint list gives an empty path.
        /// </summary>
        private static bradavan.rios.gps.MapObject DoGetMapObjFromPolygon(gmap.SyPolygonOptions sgo, bradavan.rios.gps.MapItemType mapItemType, AssetID myAssetId)
        {
            bradavan.rios.gps.MapPath path = new bradavan.rios.gps.MapPath()
            {
                obj_id = sgo.ID.ToByteArray(),
                description = sgo.Text,
                width = (uint)sgo.LineWeight,
                name = sgo.Name,
                sender_id = myAssetId.CPPID,
                color = (uint)sgo.LineForeColor.ToArgb()
            };

            foreach (var wp in sgo.WayPoints)
            {
                bradavan.rios.gps.Location location = new bradavan.rios.gps.Location();
                location.latitude = wp.Lat;
                location.longitude = wp.Lng;
                path.path.Add(location);
            }

            return new bradavan.rios.gps.MapObject()
            {
                obj_type = (uint)mapItemType,
                map_path = path
            };
        }

        /// <summary>
        /// Same as the polygon builder, plus the end type cast by number to MapLineArrows.
        /// DoGetPolylineOptions casts it back, so the two enums must line up value for value.
        /// </summary>
        private static bradavan.rios.gps.MapObject DoGetMapObjFromPolyline(gmap.SyPolylineOptions slo, bradavan.rios.gps.MapItemType mapItemType, AssetID myAssetId)
        {
            bradavan.rios.gps.MapPath path = new bradavan.rios.gps.MapPath()
            {
                obj_id = slo.ID.ToByteArray(),
                description = slo.Text,
                width = (uint)slo.LineWeight,
                name = slo.Name,
                sender_id = myAssetId.CPPID,
                color = (uint)slo.LineForeColor.ToArgb(),
                arrows = (bradavan.rios.gps.MapLineArrows)slo.EndType
            };

            foreach (var wp in slo.WayPoints)
            {
                bradavan.rios.gps.Location location = new bradavan.rios.gps.Location();
                location.latitude = wp.Lat;
                location.longitude = wp.Lng;
                path.path.Add(location);
            }

            return new bradavan.rios.gps.MapObject()
            {
                obj_type = (uint)mapItemType,
                map_path = path
            };
        }

        /// <summary>
        /// Rebuilds a polygon or rectangle from a MapPath. The shape kind comes from the caller,
        /// not from obj_type.
        /// </summary>
        private static gmap.SyPolygonOptions DoGetPolygonOptions(bradavan.rios.gps.MapObject mobj, gmap.DrawItemType drawItemType, IAssetRepository allAssets)
        {
            bradavan.rios.gps.MapPath path = mobj.map_path;

            var retVal = new gmap.SyPolygonOptions();
            retVal.ID = new Guid(path.obj_id);
            retVal.Text = path.description;
            // The received width field is not read, so every polygon is drawn 2 wide and opaque.
            retVal.LineWeight = 2;
            retVal.LineForeColor = GetColor(path.color);
            retVal.LineVisible = true;
            retVal.LineOpacity = 1;
            // A fresh list is needed because the loop below adds to it. A path with no locations
            // gives an empty list.
            retVal.WayPoints = new List<gmap.SyLatLng>();
            retVal.DrawItemType = drawItemType;
            retVal.Name = path.name;

            retVal.SenderID = path.sender_id;
            retVal.SenderName = GetAssetName(path.sender_id, allAssets);
            retVal.SenderType = GetAssetType(path.sender_id, allAssets);

            foreach (bradavan.rios.gps.Location loc in path.path)
            {
                retVal.WayPoints.Add(new gmap.SyLatLng(loc.latitude, loc.longitude));
            }

            return retVal;
        }

        /// <summary>
        /// Mirrors DoGetPolygonOptions and also restores the arrow end type.
        /// </summary>
        private static gmap.SyPolylineOptions DoGetPolylineOptions(bradavan.rios.gps.MapObject mobj, gmap.DrawItemType drawItemType, IAssetRepository allAssets)
        {
            bradavan.rios.gps.MapPath path = mobj.map_path;

            var retVal = new gmap.SyPolylineOptions();
            retVal.ID = new Guid(path.obj_id);
            retVal.Text = path.description;
            retVal.LineWeight = 2;
            retVal.LineForeColor = GetColor(path.color);
            retVal.LineVisible = true;
            retVal.LineOpacity = 1;
            retVal.WayPoints = new List<gmap.SyLatLng>();
            retVal.DrawItemType = drawItemType;
            retVal.Name = path.name;

            retVal.SenderID = path.sender_id;
            retVal.SenderName = GetAssetName(path.sender_id, allAssets);
            retVal.SenderType = GetAssetType(path.sender_id, allAssets);
            retVal.EndType = (gmap.SyPolylineEndType)path.arrows;

            foreach (bradavan.rios.gps.Location loc in path.path)
            {
                retVal.WayPoints.Add(new gmap.SyLatLng(loc.latitude, loc.longitude));
            }

            return retVal;
        }

        /// <summary>
        /// Casting back to int restores the exact bits that ToArgb produced, so alpha and all three
        /// channels survive the round trip.
        /// </summary>
        private static Color GetColor(uint mcolor)
        {
            var retVal = Color.FromArgb((int)mcolor);
            return retVal;
        }
    }
}
