using System;
using System.ComponentModel;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// A file of a package over its protobuf FTS_File (Data); changes of Data are passed on
    /// as this object's PropertyChanged.
    /// </summary>
    public class PB_File : INotifyPropertyChanged
    {
        public PB_File(bradavan.rios.fts.FTS_File file)
        {
            Data = file;
            Data.PropertyChanged += (s, e) => PropertyChanged?.Invoke(this, e);
        }

        public bradavan.rios.fts.FTS_File Data { get; private set; }
        public Guid ID { get { return new Guid(Data.FileID); } }
        public string FileName { get { return Data.FileName; } }
        public long FileSize { get { return (long)Data.FileSize; } }

        public long BytesTransferred
        {
            get { return (long)Data.BytesTransferred; }
            set { Data.BytesTransferred = (ulong)value; }
        }

        public bradavan.rios.fts.FTS_File ToPB()
        {
            return Data;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
