using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Small helpers of the file transfer windows.
    /// </summary>
    public static class FTSUtils
    {
        /// <summary>
        /// The id as 32 hex digits without dashes, as the transfer URL carries it.
        /// </summary>
        public static string guidStr(Guid g)
        {
            return g.ToString("N");
        }

        public static string getAssetDisplayName(uint assetID, IAssetRepository allAssets)
        {
            AssetID ai = new AssetID(assetID);
            Asset a;
            if (allAssets != null && allAssets.TryGetAsset(ai, out a))
            {
                return a.AssetName;
            }
            return ai.ToString();
        }

        /// <summary>
        /// Opens the folder the received files are written to.
        /// </summary>
        public static void OpenTransferFolder(uint myAssetID, PB_TransRequest req)
        {
            Process.Start(Directory.CreateDirectory(BradaVanFolders.MyDocsFileName("RIOS", "FileTransfers")).FullName);
        }

        public static DataGridViewTextBoxColumn addTextColumn(DataGridView grid, string property, string header)
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
            c.DataPropertyName = property;
            c.HeaderText = header;
            c.Name = property;
            grid.Columns.Add(c);
            return c;
        }
    }
}
