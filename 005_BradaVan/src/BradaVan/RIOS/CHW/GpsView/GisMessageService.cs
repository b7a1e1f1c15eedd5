/*
 * Serializes a map message with protobuf-net into a byte array and sends it as a module message
 * from the logon site, tagged with the GPS module ID.
 */
using System.Windows.Threading;
using System.Windows;


namespace BradaVan.RIOS.CHW.GpsView
{
    static class GisMessageService
    {
        public static void SendMapMessage(bradavan.rios.gps.MapMessage msg)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, msg);

            BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(ms.ToArray(),
                BradaVan.RIOS.CHWCommon.Sites.AllSites.LogonSiteID, 
                (uint)bradavan.rios.chw.ModuleID.MID_GPS);
        }
    }

}
