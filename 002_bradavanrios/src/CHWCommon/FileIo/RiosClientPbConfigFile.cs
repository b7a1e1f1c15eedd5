using System;
using System.IO;
using System.Text;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHWCommon.FileIo
{
    /// <summary>
    /// A protobuf settings file in the client's AppData folder: one description line, then the
    /// protobuf body.
    /// </summary>
    public class RiosClientPbConfigFile
    {
        public bool Read<T>(string fileName, out T value)
        {
            value = default(T);
            string path = BradaVanFolders.AppDataRiosClientFileName(fileName);
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                byte[] data = File.ReadAllBytes(path);
                int start = Array.IndexOf(data, (byte)'\n') + 1;
                value = ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(data, start, data.Length - start));
                return true;
            }
            catch (Exception e)
            {
                Log.WriteError(nameof(RiosClientPbConfigFile), "Reading " + path + ": " + e.Message);
                return false;
            }
        }

        public void Write<T>(string fileName, string description, T value)
        {
            using (FileStream fs = File.Create(BradaVanFolders.AppDataRiosClientFileName(fileName)))
            {
                byte[] head = Encoding.UTF8.GetBytes(description.Replace("\n", " ") + "\n");
                fs.Write(head, 0, head.Length);
                ProtoBuf.Serializer.Serialize(fs, value);
            }
        }
    }
}
