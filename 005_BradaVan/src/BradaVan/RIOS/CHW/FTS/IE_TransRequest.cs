/*
 * Models a file-transfer request: local files to be sent to a list of destination assets, with one
 * transfer record for each file and destination pair. Callers add files with AddFile, fill
 * Destinations, then call CreateTransferRecords, which pairs every file with every destination
 * asset. The request is serialized two ways: Encode and Decode write and read tagged fields
 * through the encoder and decoder buffers, and ToPB copies the same data into a
 * bradavan.rios.fts.FTS_TransRequest message. IsReady and IsCompleted summarize the request from
 * its transfers' states, and linkRecords rebuilds each transfer's File reference from its FileId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using BradaVan.Global.Prot;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using BradaVan.RIOS.CHWCommon.Assets;

using System.IO;
namespace BradaVan.RIOS.CHW.FTS
{
    public class IE_TransRequest : CompoundTypeBase, IComparable, INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor replaces this with a fresh Guid.NewGuid().
        /// </summary>
        Guid mRequestID = new Guid();
        String mName;
        DateTime mRequestDateTime;
        /// <summary>
        /// Its setter raises no PropertyChanged, unlike RequestID, Name and RequestDateTime.
        /// </summary>
        uint mSenderID = 0;
        /// <summary>
        /// SenderName reads assets through this, so it must be non-null there; it is also handed to
        /// every transfer built by CreateTransfersForFile. The parameterless constructor leaves it
        /// null.
        /// </summary>
        FTSManager mFTSManager = null;
        FTS_REQUEST_STATUS mStatus = FTS_REQUEST_STATUS.NEW;

        public Guid RequestID
        {
            get { return mRequestID; }
            set { mRequestID = value; OnPropertyChanged("RequestID"); }
        }

        public String Name
        {
            // Falls back to "no-name" when unset or empty, so ToPB sends that placeholder, while
            // Encode writes the raw mName field.
            get { if (String.IsNullOrEmpty(mName)) { return "no-name"; } else { return mName; } }
            set { mName = value; OnPropertyChanged("Name"); }
        }

        public DateTime RequestDateTime
        {
            get { return mRequestDateTime; }
            set { mRequestDateTime = value; OnPropertyChanged("RequestDateTime"); }
        }

        /// <summary>
        /// Uses the current culture's short date and short time patterns, so the text varies with
        /// the machine's culture settings.
        /// </summary>
        public String Timestamp
        {
            get 
            { return String.Format("{0} {1}", RequestDateTime.ToShortDateString(), RequestDateTime.ToShortTimeString());
              
            }
        }

        public uint SenderID
        {
            get { return mSenderID; }
            set { mSenderID = value; }
        }

        public String SenderName { get { return FTSUtils.getAssetDisplayName(SenderID, mFTSManager.m_AllAssets); } }

        public List<IE_File> Files;
        public DESTLIST Destinations;

        public int FileCount { get { return Files.Count; } }
        public int RecipientCount { get { return Destinations.Assets.Count; } }

        public FTS_REQUEST_STATUS Status
        {
            get { return mStatus; }
            set
            {
                // Notifications are raised only on a real change; assigning the current value
                // leaves the state as it is and raises nothing.
                if (mStatus != value)
                {
                    FTS_REQUEST_STATUS oldStatus = mStatus;
                    mStatus = value;
                    OnStatusChanged(oldStatus, value);
                    OnPropertyChanged("Status");
                }
                else
                {
                    mStatus = value;
                }
            }
        }

        void OnStatusChanged(FTS_REQUEST_STATUS oldStatus, FTS_REQUEST_STATUS value)
        {
        }


        /// <summary>
        /// Builds a new array on each read, in the same order as Destinations.Assets.
        /// </summary>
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

        /// <summary>
        /// Initialized here rather than in the constructor; after CreateTransferRecords it holds
        /// one entry per file and destination pair.
        /// </summary>
        public List<IE_Transfer> Transfers = new List<IE_Transfer>();

        public IE_TransRequest() : this(null)
        {
        }

        /// <summary>
        /// Assigning NEW to Status matches the field's initial value, so that setter takes its
        /// no-change branch and raises nothing.
        /// </summary>
        public IE_TransRequest(FTSManager ftsManager)
        {
            this.mFTSManager = ftsManager;
            RequestID = Guid.NewGuid();
            RequestDateTime = System.DateTime.Now;
            SenderID = 0;
            Status = FTS_REQUEST_STATUS.NEW;
            Files = new List<IE_File>();
            Destinations = new BradaVan.RIOS.CHWCommon.STP.CompoundTypes.DESTLIST();

        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Scalars come first, then one FTSIE.Files entry per file and one FTSIE.Transfers entry
        /// per transfer under a repeated tag, then the destination list; Decode reads the same tags
        /// back by index.
        /// </summary>
        protected override void Encode(EncoderBuffer buffer)
        {
            buffer.AddGUID(FTSIE.RequestID, mRequestID);
            buffer.AddSTRING(FTSIE.Name, mName);
            buffer.AddDATETIME(FTSIE.RequestDateTime, mRequestDateTime);
            // SenderID is cast to int, so in the default unchecked context values above
            // int.MaxValue are written as negative numbers; Decode's cast back to uint restores
            // the same bits.
            buffer.AddINTEGER(FTSIE.SenderID, (int)mSenderID);
            buffer.AddENUM_BYTE(FTSIE.RequestState, mStatus);

            if (this.Files != null)
            {
                foreach (IE_File f in this.Files)
                {
                    buffer.AddCompoundType(FTSIE.Files, f);
                }
            }

            if (this.Transfers != null)
            {
                foreach (IE_Transfer t in Transfers)
                {
                    buffer.AddCompoundType(FTSIE.Transfers, t);
                }
            }
            buffer.AddCompoundType(FTSIE.DestList, Destinations);
        }

        /// <summary>
        /// Each getter takes a fallback for an absent tag: the constructor's RequestID and
        /// RequestDateTime, 0 for the sender and PENDING for the status. Files and Transfers are
        /// replaced by new lists rather than appended to.
        /// </summary>
        protected override void Decode(DecoderBuffer buffer)
        {
            RequestID = buffer.GetGuid(FTSIE.RequestID, RequestID);
            // Written to the field directly, so no PropertyChanged is raised for Name.
            mName = buffer.GetString(FTSIE.Name, "NoName");
            RequestDateTime = buffer.GetDateTime(FTSIE.RequestDateTime, RequestDateTime);
            SenderID = (uint)buffer.GetInteger(FTSIE.SenderID, 0);
            Status = (FTS_REQUEST_STATUS)buffer.GetENUM_BYTE(FTSIE.RequestState, FTS_REQUEST_STATUS.PENDING);

            List<IE_File> files = new List<IE_File>();
            // Number of FTSIE.Files entries; each is then fetched by its index.
            int count = buffer.GetItemCount(FTSIE.Files);
            for (int i = 0; i < count; i++)
            {
                // The as cast adds null for an entry that is not an IE_File.
                files.Add(buffer.GetCompoundType(FTSIE.Files, typeof(IE_File), i) as IE_File);
            }
            Files = files;

            List<IE_Transfer> transfers = new List<IE_Transfer>();
            count = buffer.GetItemCount(FTSIE.Transfers);
            for (int i = 0; i < count; i++)
            {
                transfers.Add(buffer.GetCompoundType(FTSIE.Transfers, typeof(IE_Transfer), i) as IE_Transfer);
            }
            Transfers = transfers;

            Destinations = buffer.GetCompoundType(FTSIE.DestList, typeof(DESTLIST)) as DESTLIST;

        }


        /// <summary>
        /// RequestID goes out as the Guid's 16-byte array and the date as a UTC file time cast to
        /// ulong. Status is cast by number to PB_REQUEST_STATUS, so the two enums must keep
        /// matching values. Each destination becomes a RIOSContact holding its CPPID and site id.
        /// </summary>
        public bradavan.rios.fts.FTS_TransRequest ToPB()
        {
            bradavan.rios.fts.FTS_TransRequest t = new bradavan.rios.fts.FTS_TransRequest();
            t.RequestID = RequestID.ToByteArray();
            t.Name = Name;
            t.RequestDateTime = (ulong)RequestDateTime.ToFileTimeUtc();
            t.SenderID = SenderID;
            t.RequestState = (bradavan.rios.fts.PB_REQUEST_STATUS)Status;

            foreach (IE_File f in Files)
            {
                t.Files.Add(f.ToPB());
            }
            foreach (IE_Transfer tr in Transfers)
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



        /// <summary>
        /// Size and last write time are read from disk here, so the file must exist;
        /// FileInfo.Length throws FileNotFoundException otherwise. Only the file record is added;
        /// transfers for it come from CreateTransfersForFile or CreateTransferRecords.
        /// </summary>
        public IE_File AddFile(string fname)
        {
            FileInfo fi = new FileInfo(fname);
            IE_File f = new IE_File();
            f.FileName = fi.FullName;
            f.FileSize = fi.Length;
            f.FileDateTime = fi.LastWriteTime;
            f.ID = Guid.NewGuid();

            f.Status = FTS_FILE_STATUS.PENDING;
            Files.Add(f);

            return f;
        }

        /// <summary>
        /// Appends one PENDING transfer per destination asset, each with a new TransId and the file
        /// size as BytesTotal; for example, 2 destinations give 2 transfers. Existing transfers are
        /// kept, so calling it twice for the same file adds a second set.
        /// </summary>
        public void CreateTransfersForFile(IE_File f)
        {
            for (int i = 0; i < Destinations.Assets.Count; i++)
            {
                IE_Transfer t = new IE_Transfer(this.RequestID, f.ID, mFTSManager);

                t.TransId = Guid.NewGuid();
                t.FileId = f.ID;
                t.RequestId = RequestID;
                t.RecipientID = Destinations.Assets[i].AssetID.CPPID;
                t.BytesTransfered = 0;
                t.BytesTotal = f.FileSize;
                t.TranState = FTS_TRANS_STATUS.PENDING;
                t.File = f;
                Transfers.Add(t);
            }
        }

        /// <summary>
        /// Clears and rebuilds: with 3 files and 2 destinations, Transfers ends with 6 entries,
        /// grouped by file in Files order.
        /// </summary>
        public void CreateTransferRecords()
        {
            Transfers.Clear();
            for (int i = 0; i < Files.Count; i++)
            {
                IE_File f = Files[i];
                FileInfo finfo = new FileInfo(f.FileName);
                CreateTransfersForFile(f);
            }
        }

        /// <summary>
        /// Counts down from the transfer total for each READY transfer; true only when all are
        /// READY, and also true when there are no transfers.
        /// </summary>
        public bool IsReady()
        {
            int notready = Transfers.Count;
            for (int i = 0; i < Transfers.Count; i++)
            {
                if (Transfers[i].TranState == FTS_TRANS_STATUS.READY) notready--;
            }
            return (notready == 0);
        }

        /// <summary>
        /// A transfer counts as finished when DELIVERED or REJECTED; with no transfers the result
        /// is true.
        /// </summary>
        public bool IsCompleted()
        {
            int notcmp = Transfers.Count;
            for (int i = 0; i < Transfers.Count; i++)
            {
                if (Transfers[i].TranState == FTS_TRANS_STATUS.DELIVERED) notcmp--;
                else if (Transfers[i].TranState == FTS_TRANS_STATUS.REJECTED) notcmp--;
            }
            return (notcmp == 0);
        }

        /// <summary>
        /// Orders by SenderID, then RequestDateTime; RequestID and Name are not compared, so two
        /// distinct requests can compare equal.
        /// </summary>
        public int CompareTo(Object obj)
        {
            IE_TransRequest me = this;
            IE_TransRequest other = obj as IE_TransRequest;

            if (me.SenderID > other.SenderID) return 1;
            else if (me.SenderID < other.SenderID) return -1;
            else if (me.RequestDateTime > other.RequestDateTime) return 1;
            else if (me.RequestDateTime < other.RequestDateTime) return -1;
            else return 0;


        }

        /// <summary>
        /// Linear search returning the first match, or null when no file has that ID.
        /// </summary>
        public IE_File findFile(Guid id)
        {
            for (int i = 0; i < Files.Count; i++)
            {
                if (Files[i].ID == id) return Files[i];
            }
            return null;
        }

        public IE_Transfer findTransfer(Guid id)
        {
            for (int i = 0; i < Transfers.Count; i++)
            {
                if (Transfers[i].TransId == id) return Transfers[i];
            }
            return null;
        }


        /// <summary>
        /// A transfer whose FileId matches no file in Files gets a null File.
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
