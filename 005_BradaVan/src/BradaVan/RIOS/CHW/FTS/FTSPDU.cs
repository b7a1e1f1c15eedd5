/*
 * Carries one FTS protocol message as a set of tagged fields. Encode writes those fields into an
 * EncoderBuffer, and Decode rebuilds them from a DecoderBuffer. Both override CompoundTypeBase,
 * and nested items such as IE_File, IE_Transfer, IE_TransRequest and DESTLIST are written and read
 * as compound types inside this one. The constructors set the code, stamp the local creation time
 * and put all three state fields at PENDING. Every read in Decode names its tag and a fallback for
 * when the tag is absent, so Decode can read fields in a different order from the one Encode
 * writes them in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BradaVan.Global.Prot;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using System.ComponentModel;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Holds a Protocol Data Unit for FTS
    /// </summary>
    public class FTSPDU : CompoundTypeBase, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region fields
        /// <summary>
        /// This is private, so it changes only in the constructors, which set local time, and in
        /// Decode, which takes the sender's value or DateTime.MinValue when the tag is absent.
        /// </summary>
        private DateTime CreationTime;
        /// <summary>
        /// The private setter means only the constructors and Decode assign the message code.
        /// </summary>
        public FTSPDUCODE Code { get; private set; }
        public String ErrorString = null;
        public FTSRESULT FTSResult;
        /// <summary>
        /// Encode sends this value, but Decode stores the peer's value in RemoteVersion and leaves
        /// this field as the constructor set it.
        /// </summary>
        public int Version;
        /// <summary>
        /// After Decode this holds the sender's Version, or 0 when the Version tag is absent.
        /// </summary>
        public int RemoteVersion = 0;
        public Guid MessageID = Guid.Empty;
        public Guid RequestID = Guid.Empty;
        public Guid TransID = Guid.Empty;
        /// <summary>
        /// For the array fields, null means Encode writes nothing for that tag. After Decode these
        /// arrays are never null, only empty when no items arrived.
        /// </summary>
        public Guid[] TransIDs = null;
        public Guid FileID = Guid.Empty;
        public Guid[] FileIDs = null;
        public IE_File File = null;
        public IE_File[] Files = null;
        public IE_Transfer Transfer = null;
        public IE_Transfer[] Transfers = null;
        public FTS_TRANS_STATUS TranState;
        public FTS_FILE_STATUS FileState;
        public FTS_REQUEST_STATUS RequestState;
        public long BytesTotal = 0;
        public long BytesTransferred = 0;
        public int SenderID = 0;              //ID of the host that is actually transferring the file
        public int RecipientID = 0; //ID of the host that receives the file
        public DESTLIST Destinations = null;
        public IE_TransRequest TransferRequest = null;
        public IE_TransRequest[] RequestList;
        #endregion

        #region constructors
        /// <summary>
        /// With no code given, the message starts as FTSPDUCODE_Invalid until Decode replaces it.
        /// </summary>
        public FTSPDU()
        {
            Version = 1;
            Code = FTSPDUCODE.FTSPDUCODE_Invalid;
            CreationTime = DateTime.Now;
            TranState = FTS_TRANS_STATUS.PENDING;
            FileState = FTS_FILE_STATUS.PENDING;
            RequestState = FTS_REQUEST_STATUS.PENDING;
            BytesTotal = 0;
            BytesTransferred = 0;
            SenderID = 0;
            RecipientID = 0;
        }
        public FTSPDU(FTSPDUCODE ftc)
        {
            Version = 1;
            Code = ftc;
            CreationTime = DateTime.Now;
            TranState = FTS_TRANS_STATUS.PENDING;
            FileState = FTS_FILE_STATUS.PENDING;
            RequestState = FTS_REQUEST_STATUS.PENDING;
            BytesTotal = 0;
            BytesTransferred = 0;
            SenderID = 0;
            RecipientID = 0;
        }
        public FTSPDU(FTSPDUCODE ftc, FTSRESULT result, String resultString)
        {
            Code = ftc;
            ErrorString = resultString;
            FTSResult = result;
            CreationTime = DateTime.Now;
            TranState = FTS_TRANS_STATUS.PENDING;
            FileState = FTS_FILE_STATUS.PENDING;
            RequestState = FTS_REQUEST_STATUS.PENDING;
            BytesTotal = 0;
            BytesTransferred = 0;
            SenderID = 0;
            RecipientID = 0;
        }
        #endregion

        #region protocol methods
        /// <summary>
        /// Scalar and GUID fields are written on every call. The single optional items are written
        /// only when non-null. Each array element becomes its own item under one shared tag, so
        /// three TransIDs produce three TransIDs items, which Decode counts with GetItemCount and
        /// reads back by index.
        /// </summary>
        protected override void Encode(EncoderBuffer buffer)
        {
            buffer.AddENUM_BYTE(FTSIE.FTSPDUCode, Code);
            buffer.AddINTEGER(FTSIE.Version, Version);
            buffer.AddGUID(FTSIE.MessageID, MessageID);
            // A null ErrorString is left out here, and Decode then fills in an empty string, so
            // null on the sending side arrives as "".
            if (ErrorString != null)
            {
                buffer.AddSTRING(FTSIE.ErrorString, ErrorString);
            }
            buffer.AddENUM_BYTE(FTSIE.FTSResult, FTSResult);
            buffer.AddGUID(FTSIE.RequestID, RequestID);
            buffer.AddGUID(FTSIE.TransID, TransID);
            if (TransIDs != null)
            {
                // Elements are added in array order, and this order is the index order Decode uses
                // to rebuild the array.
                foreach (Guid g in TransIDs)
                {
                    buffer.AddGUID(FTSIE.TransIDs, g);
                }
            }
            buffer.AddGUID(FTSIE.FileID, FileID);
            if (FileIDs != null)
            {
                foreach (Guid g in FileIDs)
                {
                    buffer.AddGUID(FTSIE.FileIDs, g);
                }
            }
            if (File != null)
            {
                buffer.AddCompoundType(FTSIE.File, File);
            }
            if (Files != null)
            {
                foreach (IE_File f in Files)
                {
                    buffer.AddCompoundType(FTSIE.Files, f);
                }
            }
            if (Transfer != null)
            {
                buffer.AddCompoundType(FTSIE.Transfer, Transfer);
            }
            if (Transfers != null)
            {
                foreach (IE_Transfer t in Transfers)
                {
                    buffer.AddCompoundType(FTSIE.Transfers, t);
                }
            }
            if (TransferRequest != null)
            {
                buffer.AddCompoundType(FTSIE.TransferRequest, TransferRequest);
            }
            if (RequestList != null)
            {
                foreach (IE_TransRequest r in RequestList)
                {
                    buffer.AddCompoundType(FTSIE.TransferRequests, r);
                }
            }
            // The state enums are written unconditionally, so a receiver always gets an explicit
            // state even if it is still PENDING.
            buffer.AddENUM_BYTE(FTSIE.TransferState, TranState);
            buffer.AddENUM_BYTE(FTSIE.FileState, FileState);
            buffer.AddENUM_BYTE(FTSIE.RequestState, RequestState);
            buffer.AddINTEGER64(FTSIE.BytesTotal, BytesTotal);
            buffer.AddINTEGER64(FTSIE.BytesTransfered, BytesTransferred);
            buffer.AddINTEGER(FTSIE.SenderID, SenderID);
            buffer.AddINTEGER(FTSIE.RecipientID, RecipientID);
            // Sending the creation time lets the receiver keep the sender's timestamp instead of
            // its own decode time.
            buffer.AddDATETIME(FTSIE.CreationTime, CreationTime);
            if (Destinations != null)
            {
                buffer.AddCompoundType(FTSIE.DestList, Destinations);
            }
        }
        /// <summary>
        /// Every field is reassigned here, including optional ones, so decoding into a reused
        /// instance leaves nothing from its previous contents.
        /// </summary>
        protected override void Decode(DecoderBuffer buffer)
        {
            // A missing code tag falls back to FTSPDUCODE_Invalid, the same value the
            // parameterless constructor uses.
            Code = (FTSPDUCODE)buffer.GetENUM_BYTE(FTSIE.FTSPDUCode, FTSPDUCODE.FTSPDUCODE_Invalid);
            RemoteVersion = buffer.GetInteger(FTSIE.Version, 0);
            CreationTime = buffer.GetDateTime(FTSIE.CreationTime, DateTime.MinValue);
            MessageID = buffer.GetGuid(FTSIE.MessageID, Guid.Empty);
            ErrorString = buffer.GetString(FTSIE.ErrorString, "");
            // A missing result tag reads as FTSRESULT_Success.
            FTSResult = (FTSRESULT)buffer.GetENUM_BYTE(FTSIE.FTSResult, FTSRESULT.FTSRESULT_Success);
            RequestID = buffer.GetGuid(FTSIE.RequestID, Guid.Empty);
            TransID = buffer.GetGuid(FTSIE.TransID, Guid.Empty);
            // The fallbacks for absent state tags differ from the constructors' PENDING: transfer
            // state becomes REJECTED, file state ERROR and request state NEW.
            TranState = (FTS_TRANS_STATUS)buffer.GetENUM_BYTE(FTSIE.TransferState, FTS_TRANS_STATUS.REJECTED);
            List<Guid> guidList = new List<Guid>();
            // The item count of the tag fixes how many indexed reads follow, and with a count of 0
            // the loop is skipped and the array ends up empty.
            int itemCount = buffer.GetItemCount(FTSIE.TransIDs);
            for (int i = 0; i < itemCount; i++)
            {
                guidList.Add(buffer.GetGuid(FTSIE.TransIDs, Guid.Empty, i));
            }
            TransIDs = guidList.ToArray();
            FileID = buffer.GetGuid(FTSIE.FileID, Guid.Empty);
            guidList = new List<Guid>();
            itemCount = buffer.GetItemCount(FTSIE.FileIDs);
            for (int i = 0; i < itemCount; i++)
            {
                guidList.Add(buffer.GetGuid(FTSIE.FileIDs, Guid.Empty, i));
            }
            FileIDs = guidList.ToArray();
            // The as cast leaves File null whenever the buffer's result is not an IE_File. The
            // same rule applies to Transfer, TransferRequest and Destinations below.
            File = buffer.GetCompoundType(FTSIE.File, typeof(IE_File)) as IE_File;
            Transfer = buffer.GetCompoundType(FTSIE.Transfer, typeof(IE_Transfer)) as IE_Transfer;
            List<IE_File> FileList = new List<IE_File>();
            itemCount = buffer.GetItemCount(FTSIE.Files);
            for (int i = 0; i < itemCount; i++)
            {
                // Each indexed item goes through an as cast, so an entry that is not an IE_File is
                // stored as null inside the array rather than being skipped.
                FileList.Add(buffer.GetCompoundType(FTSIE.Files, typeof(IE_File), i) as IE_File);
            }
            Files = FileList.ToArray();
            List<IE_Transfer> TransferList = new List<IE_Transfer>();
            itemCount = buffer.GetItemCount(FTSIE.Transfers);
            for (int i = 0; i < itemCount; i++)
            {
                TransferList.Add(buffer.GetCompoundType(FTSIE.Transfers, typeof(IE_Transfer), i) as IE_Transfer);
            }
            Transfers = TransferList.ToArray();
            TransferRequest = buffer.GetCompoundType(FTSIE.TransferRequest, typeof(IE_TransRequest)) as IE_TransRequest;
            List<IE_TransRequest> RList = new List<IE_TransRequest>();
            itemCount = buffer.GetItemCount(FTSIE.TransferRequests);
            for (int i = 0; i < itemCount; i++)
            {
                RList.Add(buffer.GetCompoundType(FTSIE.TransferRequests, typeof(IE_TransRequest), i) as IE_TransRequest);
            }
            RequestList = RList.ToArray();
            // Byte counters default to 0 when absent, so a message without them reads as no bytes
            // total and none transferred.
            BytesTotal = buffer.GetInteger64(FTSIE.BytesTotal, 0);
            BytesTransferred = buffer.GetInteger64(FTSIE.BytesTransfered, 0);
            SenderID = buffer.GetInteger(FTSIE.SenderID, 0);
            RecipientID = buffer.GetInteger(FTSIE.RecipientID, 0);
            Destinations = buffer.GetCompoundType(FTSIE.DestList, typeof(DESTLIST)) as DESTLIST;
            // FileState and RequestState are read last, but their position does not matter because
            // each read names its tag.
            FileState = (FTS_FILE_STATUS)buffer.GetENUM_BYTE(FTSIE.FileState, FTS_FILE_STATUS.ERROR);
            RequestState = (FTS_REQUEST_STATUS)buffer.GetENUM_BYTE(FTSIE.RequestState, FTS_REQUEST_STATUS.NEW);
        }
        #endregion
    }
}
