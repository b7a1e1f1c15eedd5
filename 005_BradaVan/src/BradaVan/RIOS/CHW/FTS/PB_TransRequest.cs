/*
 * Wraps a bradavan.rios.fts.FTS_TransRequest message, kept in Data, as a bindable object for a
 * transfer request, with files, transfers and destinations held in separate lists beside it. Name,
 * SenderID and Status read and write Data directly, while RequestID, RequestDateTime, Files,
 * Transfers and Destinations live in this object and reach a message only through ToPB. One
 * constructor starts a new local request; the other wraps a received message. Building transfers,
 * the ready and completed checks, ordering and lookups follow the same steps as IE_TransRequest,
 * using the PB_ types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media;

using BradaVan.Global.Prot;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;

namespace BradaVan.RIOS.CHW.FTS
{
    public class PB_TransRequest : CompoundTypeBase, IComparable, INotifyPropertyChanged
    {
        public Guid RequestID
        {
            get { return mRequestID; }
            set { mRequestID = value; OnPropertyChanged("RequestID"); }
        }

        public String Name
        {
            get { return Data.Name; }
            set { Data.Name = value; OnPropertyChanged("Name"); }
        }

        public uint SenderID
        {
            get { return Data.SenderID; }
            set { Data.SenderID = value; }
        }

        public int FileCount
        {
            get { return Files.Count; }
        }

        public int RecipientCount
        {
            get { return Destinations.Assets.Count; }
        }

        public bradavan.rios.fts.PB_REQUEST_STATUS Status
        {
            get { return Data.RequestState; }
            // StatusLabel is derived from the same state, so both names are raised; unlike
            // IE_TransRequest, this raises them even when the value does not change.
            set { Data.RequestState = value; OnPropertyChanged("Status"); OnPropertyChanged("StatusLabel"); }
        }
        public String ActionStatus { get; private set; }

        /// <summary>
        /// Any state outside the five listed maps to "Unknown".
        /// </summary>
        public string StatusLabel
        {
            get 
            {
                switch (Data.RequestState)
                {
                    case bradavan.rios.fts.PB_REQUEST_STATUS.NEW: return "New Request/Local";
                    case bradavan.rios.fts.PB_REQUEST_STATUS.PENDING: return "Pending Upload";
                    case bradavan.rios.fts.PB_REQUEST_STATUS.READY: return "Ready/Available";
                    case bradavan.rios.fts.PB_REQUEST_STATUS.ARCHIVED:return "Archived!";
                    case bradavan.rios.fts.PB_REQUEST_STATUS.DELETED:return "Deleted.";
                    default:return "Unknown";
                }

            }
        }

        public AssetID[] DestAssetIDs
        {
            get
            {
                AssetID[] a = new AssetID[Destinations.Assets.Count];
                for (int i = 0; i < Destinations.Assets.Count; i++)
                {
                    a[i] = Destinations.Assets[i].AssetID;
                }
                return a;
            }
        }

        Guid mRequestID = new Guid();
        public List<PB_File> Files;

        public List<PB_Transfer> Transfers = new List<PB_Transfer>();
        public DESTLIST Destinations;

        internal FTSManager mFTSManager = null;

        /// <summary>
        /// Data must be created first because the SenderID and Status setters write into it.
        /// RequestID and RequestDateTime are kept in fields, so they are not written into Data. The
        /// parameter shares the field's name, hence this.mFTSManager.
        /// </summary>
        public PB_TransRequest(FTSManager mFTSManager)
        {
            Data = new bradavan.rios.fts.FTS_TransRequest();
            RequestID = Guid.NewGuid();
            RequestDateTime = System.DateTime.Now;
            SenderID = 0;
            Status = bradavan.rios.fts.PB_REQUEST_STATUS.NEW;
            Files = new List<PB_File>();
            Destinations = new DESTLIST();
            this.mFTSManager = mFTSManager;
        }

        public bradavan.rios.fts.FTS_TransRequest Data { get; set; }

        public Brush UserColor { get { return Brushes.Black; } }
        public double MyRowHeight { get { return 26; } }
        /// <summary>
        /// Needs mFTSManager: the constructor given it sets it, the mailbox model hands it in.
        /// </summary>
        public String SenderName { get { return FTSUtils.getAssetDisplayName(SenderID, mFTSManager.m_AllAssets); } }
        DateTime mRequestDateTime;
        public DateTime RequestDateTime
        {
            get { return mRequestDateTime; }
            set { mRequestDateTime = value; OnPropertyChanged("RequestDateTime"); }
        }

        public String Timestamp
        {
            get
            { return String.Format("{0} {1}", RequestDateTime.ToShortDateString(), RequestDateTime.ToShortTimeString()); }

        }

        /// <summary>
        /// Keeps the received message itself as Data, so Name, SenderID and Status go on reading
        /// from it and the SenderID and Status assignments write back the values already there. The
        /// message's transfers are not copied: Transfers stays empty, and IsReady and IsCompleted
        /// return true until transfers are added.
        /// </summary>
        public PB_TransRequest(bradavan.rios.fts.FTS_TransRequest pbTR)
        {
            Data = pbTR;
            SenderID = pbTR.SenderID;
            Status = pbTR.RequestState;
            // Reverses ToPB's conversion; the result is a UTC DateTime, and Timestamp formats it
            // without converting to local time.
            RequestDateTime = DateTime.FromFileTimeUtc((long)pbTR.RequestDateTime);
            // The Guid(byte[]) constructor throws unless the message holds exactly 16 bytes.
            RequestID = new Guid(pbTR.RequestID);

            RequestDateTime = System.DateTime.FromFileTimeUtc((long)pbTR.RequestDateTime);

            Files = new List<PB_File>();
            foreach (bradavan.rios.fts.FTS_File f in pbTR.Files)
            {
                Files.Add(new PB_File(f));
            }

            Destinations = new DESTLIST();
            foreach (bradavan.rios.fts.RIOSContact r in pbTR.Destinations)
            {
                Destinations.Assets.Add(new RIOSASSET(r));
            }

        }

        /// <summary>
        /// Builds a new message rather than returning Data; Name and SenderID come from Data, and
        /// Status needs no cast because it already has the message's enum type.
        /// </summary>
        public bradavan.rios.fts.FTS_TransRequest ToPB()
        {
            bradavan.rios.fts.FTS_TransRequest t = new bradavan.rios.fts.FTS_TransRequest();
            t.RequestID = RequestID.ToByteArray();
            t.Name = Name;
            t.RequestDateTime = (ulong)RequestDateTime.ToFileTimeUtc();
            t.SenderID = SenderID;
            t.RequestState = Status;

            foreach (PB_File f in Files)
            {
                t.Files.Add(f.ToPB());
            }
            foreach (PB_Transfer tr in Transfers)
            {
                t.Transfers.Add(tr.ToPB());
            }
      
            foreach (RIOSASSET a in Destinations.Assets)
            {
                bradavan.rios.fts.RIOSContact r = new bradavan.rios.fts.RIOSContact();
                r.asset_id = a.AssetID.CPPID;
                r.site_id = (uint)a.SiteID;
                t.Destinations.Add(r);
            }
            return t;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void Encode(EncoderBuffer buffer)
        {
        }

        protected override void Decode(DecoderBuffer buffer)
        {
        }

        /// <summary>
        /// Builds the message-level FTS_File first: size as ulong, last write time as a UTC file
        /// time and a new id as 16 bytes. FileInfo.Length throws if the file does not exist.
        /// </summary>
        public PB_File AddFile(string fname)
        {
            FileInfo fi = new FileInfo(fname);
            PB_File f = new PB_File( new bradavan.rios.fts.FTS_File
             {
                 FileName = fi.FullName,
                 FileSize = (ulong)fi.Length,
                 FileDateTime = (ulong)fi.LastWriteTime.ToFileTimeUtc(),
                 FileID = System.Guid.NewGuid().ToByteArray(),
                 Status = bradavan.rios.fts.PB_FILE_STATUS.PENDING
             });
            Files.Add(f);

            return f;
        }

        /// <summary>
        /// Appends one PENDING transfer per destination asset; calling it again for the same file
        /// adds a second set.
        /// </summary>
        public void CreateTransfersForFile(PB_File f)
        {
            for (int i = 0; i < Destinations.Assets.Count; i++)
            {
                PB_Transfer t = new PB_Transfer(RequestID, f.ID, mFTSManager);

                t.TransId = System.Guid.NewGuid();
                t.FileId = f.ID;
                t.RequestId = RequestID;
                t.RecipientID = Destinations.Assets[i].AssetID.CPPID;
                t.BytesTransfered = 0;
                t.BytesTotal = f.FileSize;
                t.TranState = bradavan.rios.fts.PB_TRANS_STATUS.PENDING;
                t.File = f;
                Transfers.Add(t);
            }
        }

        /// <summary>
        /// Clears and rebuilds, giving files times destinations entries grouped by file.
        /// </summary>
        public void CreateTransferRecords()
        {
            Transfers.Clear();
            for (int i = 0; i < Files.Count; i++)
            {
                PB_File f = Files[i];
                FileInfo finfo = new FileInfo(f.FileName);
                CreateTransfersForFile(f);
            }
        }

        /// <summary>
        /// True only when every transfer is READY, and also true with no transfers.
        /// </summary>
        public bool IsReady()
        {
            int notready = Transfers.Count;
            for (int i = 0; i < Transfers.Count; i++)
            {
                if (Transfers[i].TranState == bradavan.rios.fts.PB_TRANS_STATUS.READY) notready--;
            }
            return (notready == 0);
        }

        /// <summary>
        /// Here ACCEPTED or REJECTED counts as finished, where IE_TransRequest checks DELIVERED;
        /// with no transfers the result is true.
        /// </summary>
        public bool IsCompleted()
        {
            int notcmp = Transfers.Count;
            for (int i = 0; i < Transfers.Count; i++)
            {
                if (Transfers[i].TranState == bradavan.rios.fts.PB_TRANS_STATUS.ACCEPTED) notcmp--;
                else if (Transfers[i].TranState == bradavan.rios.fts.PB_TRANS_STATUS.REJECTED) notcmp--;
            }
            return (notcmp == 0);
        }

        /// <summary>
        /// Orders by SenderID, then RequestDateTime; equal values in both give 0.
        /// </summary>
        public int CompareTo(Object obj)
        {
            PB_TransRequest me = this;
            PB_TransRequest other = obj as PB_TransRequest;

            if (me.SenderID > other.SenderID) return 1;
            else if (me.SenderID < other.SenderID) return -1;
            else if (me.RequestDateTime > other.RequestDateTime) return 1;
            else if (me.RequestDateTime < other.RequestDateTime) return -1;
            else return 0;


        }

        /// <summary>
        /// Returns the first file with that ID, or null.
        /// </summary>
        public PB_File findFile(Guid id)
        {
            for (int i = 0; i < Files.Count; i++)
            {
                if (Files[i].ID == id) return Files[i];
            }
            return null;
        }

        public PB_Transfer findTransfer(Guid id)
        {
            for (int i = 0; i < Transfers.Count; i++)
            {
                if (Transfers[i].TransId == id) return Transfers[i];
            }
            return null;
        }


        /// <summary>
        /// A transfer whose FileId matches no file gets a null File.
        /// </summary>
        public void linkRecords()
        {
            for (int i = 0; i < Transfers.Count; i++)
            {
                Transfers[i].File = findFile(Transfers[i].FileId);
            }
        }

    }
}
