/*
 * Models file transfers between assets. TFileTransmissionRecord is a fixed 288-byte packed record
 * for marshalling, and TFileTransmission is its in-memory form, with flags noting changes to
 * status and user response. TFileTransferWorkset groups the transmissions of one request, one per
 * file and destination, keyed by transmission id. Destinations must be set before files are added;
 * the copies of one file share a file id, while each destination copy gets its own transmission
 * id. Incoming updates are merged by transmission id, and the workset reports which transfers
 * addressed to its own node are answered or due for download, plus an overall status.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using BradaVan.RIOS.CHWCommon.RSCP;
using System.IO;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Pack=1 removes padding, so the fields add up exactly: three 16-byte ids (48) plus the
    /// 200-byte name give 248, three UInt32 fields make 260, eight UInt16 time fields make 276, and
    /// three more UInt32 fields reach 288.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack=1,Size=288)]
    public struct TFileTransmissionRecord
    {
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] request_id; // Unique guid for this FTS request
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] trans_id; // Unique guid for this file transmission
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] file_id; // Unique guid for a file regardless of #of destinations
        /// <summary>
        /// Fixed 200-byte, zero-padded name buffer; a 200-character name fills it completely, with
        /// no terminating zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public byte[] FileName;
        public UInt32 FileSize;
        public UInt32 SenderID;
        public UInt32 RecipientID;
        /// <summary>
        /// Both record builders in this file write every time field as zero.
        /// </summary>
        public UInt16 wYear ;
        public UInt16 wMonth;
        public UInt16 wDayOfWeek;
        public UInt16 wDay;
        public UInt16 wHour;
        public UInt16 wMinute;
        public UInt16 wSecond;
        public UInt16 wMilliseconds;        
        public UInt32 Status;             // FTS_STATUS
        public UInt32 UserResponse;       // FTS_USER_ACTION
        public UInt32 BytesTransfered;    // Populated when update is sent using FTO_ONGOING opcode
        public TFileTransmissionRecord(Guid reqGUID,UInt32 m_myAssetID,UInt32 destAssetID, string filePath, Guid fileGUID)
        {
            // The length check runs before any file access, so an over-long path throws whether or
            // not the file exists.
            if (filePath.Length > 200)
            {
                throw new System.Exception("FTS: File name exceeds limit");
            }
             FileInfo fi=new FileInfo(filePath);
             if (fi.Exists)
             {
                 wYear = 0;
                 wMonth = 0;
                 wDayOfWeek = 0;
                 wDay = 0;
                 wHour = 0;
                 wMinute = 0;
                 wSecond = 0;
                 wMilliseconds = 0;

                 // Each record gets a fresh transmission id, while file_id and request_id come
                 // from the caller and can be shared across records.
                 Guid g = Guid.NewGuid();
                 this.trans_id = g.ToByteArray();
                 this.file_id = fileGUID.ToByteArray();
                 this.request_id = reqGUID.ToByteArray();

                 this.FileName = new byte[200];
                 // Copies as many bytes as the path has characters into the zero-filled buffer;
                 // the remaining bytes stay zero.
                 Array.Copy(CommonConversion.AsciiEnc.GetBytes(filePath), 0,this.FileName, 0, filePath.Length);

                 this.FileSize =(UInt32) fi.Length;

                 this.SenderID = m_myAssetID;
                 this.RecipientID = destAssetID;

                 // Status, response and byte count start at zero for a new outgoing transmission.
                 this.Status = 0;
                 this.UserResponse = 0;
                 this.BytesTransfered = 0;

             }
             else
             {
                 throw new Exception("FTS: File Does Not Exist : "+filePath);
             }
        }
        public  void setFileName( string  sName)
        {           
            // Replaces the whole buffer, so no bytes of a previous, longer name remain.
            this.FileName = new byte[200];
                 Array.Copy(CommonConversion.AsciiEnc.GetBytes(sName), 0, this.FileName, 0, sName.Length);
        }
    }
    public class TFileTransmission
    {
        private Guid mRequest_id; // Unique guid for this FTS request
        private Guid mTrans_id; // Unique guid for this file transmission
        private Guid mFile_id; // Unique guid for a file regardless of #of destinations
        private string mFileName;
        private UInt32 mFileSize;
        private UInt32 mSenderID;
        private UInt32 mRecipientID;
        private FTS_USER_ACTION mUserResponse;
        /// <summary>
        /// Set by the UserResponse setter when a different value is assigned; no member of this
        /// class clears it after construction.
        /// </summary>
        private bool mUserResponseChanged;
        private FTS_STATUS mStatus;
        /// <summary>
        /// Same rule as mUserResponseChanged, applied to Status.
        /// </summary>
        private bool mStatusChanged;
        private UInt32 mBytesTransfered;
        private DateTime mFileTime;
        public Guid RequestID
        {
	        get 
	        { 
		        return mRequest_id;
	        }
	        set 
	        { 
		        mRequest_id = value;
	        }
        }
        public Guid TransID
        {
            get { return mTrans_id; }
            set { mTrans_id = value; }
        }

        public Guid FileID
        {
            get { return mFile_id; }
            set { mFile_id = value; }
        }

        public string FileName
        {
            get { return mFileName; }
            set { mFileName = value; }
        }

        public UInt32 FileSize
        {
            get { return mFileSize; }
            set { mFileSize = value; }
        }

        public UInt32 SenderID
        {
            get { return mSenderID; }
            set { mSenderID = value; }
        }

        public UInt32 RecipientID
        {
            get { return mRecipientID; }
            set { mRecipientID = value; }
        }
        public bool getUserResponseChanged()
        {
            return mUserResponseChanged; 
        }
        public FTS_USER_ACTION UserResponse
        {
            get { return mUserResponse; }
            set 
            {
                // Assigning the value already held leaves the changed flag as it was.
                if (mUserResponse != value)
                {
                    mUserResponse = value;
                    mUserResponseChanged = true;
                }
             }
        }
        public bool getStatusChanged()
        {
            return mStatusChanged;
        }
        public FTS_STATUS Status
        {
            get { return mStatus; }
            set
            {
                if (mStatus != value)
                {
                    mStatus = value;
                    mStatusChanged = true;
                }
            }
        }

        public UInt32 BytesTransfered
        {
            get { return mBytesTransfered; }
            set { mBytesTransfered = value; }
        }

        public DateTime FileTime
        {
            get { return mFileTime; }
            set { mFileTime = value; }
        }

        public TFileTransmission(TFileTransmissionRecord FTR)
        {
            // Each id array must hold exactly 16 bytes, or the Guid constructor throws.
            this.mRequest_id = new Guid(FTR.request_id);
            this.mTrans_id = new Guid(FTR.trans_id); 
            this.mFile_id = new Guid(FTR.file_id); 

            this.mFileName = CommonConversion.StrFromBuffer( FTR.FileName);
            this.mFileSize = FTR.FileSize;
            this.mSenderID = FTR.SenderID;
            this.mRecipientID = FTR.RecipientID;
            
            // Values read from the record count as the starting point, so both changed flags begin
            // false.
            this.mUserResponse = (FTS_USER_ACTION)FTR.UserResponse;
            this.mUserResponseChanged = false;
            // The decoded status is stored in mStatus without marking it as changed.
            this.mStatus = (FTS_STATUS)FTR.Status;
            this.mStatusChanged = false ;
            this.mBytesTransfered = FTR.BytesTransfered;
            // FileTime records when this object was built; the record's own time fields are not
            // read.
            this.mFileTime = DateTime.Now;
        }

        /// <summary>
        /// Ids, name, size, sender/recipient, Status and UserResponse carry over. Time and
        /// BytesTransfered are always written as zero.
        /// </summary>
        public TFileTransmissionRecord AsTransmissionRecord()
        {
            
            TFileTransmissionRecord ftr = new TFileTransmissionRecord();
            ftr.request_id = this.RequestID.ToByteArray();
            ftr.trans_id = this.TransID.ToByteArray();
            ftr.file_id = this.FileID.ToByteArray();

            ftr.FileName = new byte[200];
           // Encodes the name into a fresh, zero-filled 200-byte buffer, matching the fixed size
           // declared in the record.
           CommonConversion.AsciiEnc.GetBytes(this.FileName, 0, this.FileName.Length, ftr.FileName, 0);
                     
            ftr.FileSize = this.FileSize;
            ftr.SenderID = this.SenderID;
            ftr.RecipientID = this.RecipientID;
            
            ftr.wYear = 0;
            ftr.wMonth = 0;
            ftr.wDayOfWeek = 0;
            ftr.wDay = 0;
            ftr.wHour = 0;
            ftr.wMinute = 0;
            ftr.wSecond = 0;
            ftr.wMilliseconds = 0;
             
            ftr.Status = (UInt32)this.Status;
            ftr.UserResponse = (UInt32)this.UserResponse;
            ftr.BytesTransfered = 0;
            
            return ftr ;
        }
        public override string ToString()
        {
            // Yields the file name, a space, then the status enum name.
            return string.Format("{0} {1}",mFileName,mStatus);
        }

        public bool BeginReceive(string filename)
        {
            return false;
        }
        public bool WriteNextBlock(byte[] DataBlock,int bsize)
        {
            return false;
        }
        public bool FinishReceive()
        {
            return false;
        }
        internal void RequestFile()
        {
        }
        internal void TransmitFile()
        {
        }
    }

    public class TFileTransferWorkset
    {
        private Guid requestID;
        private List<TFileTransmission> mTransfers;

        /// <summary>
        /// Compared with RecipientID to pick the transfers addressed to this node in GetResponses
        /// and NextDownload.
        /// </summary>
        public uint m_NodeID; // The nodeID of the owner.
        public string m_workPath;

        private List<TRSCP_AssetName> mDestAssets;

        public Guid RequestID
        {
            get { return requestID; }
            set { requestID = value; }
        }
       
        public List<TRSCP_AssetName> DestAssets
        {
        get { return mDestAssets;}
        set { mDestAssets = value;}
        }
        public List<UInt32> GetAssetIDList()
        {
            // Keeps destination order; mDestAssets must have been set, or reading Count throws on
            // null.
            List<UInt32> idList = new List<uint>(mDestAssets.Count);
            for (int jj = 0; jj < mDestAssets.Count; jj++)
            {
                idList.Add(DestAssets[jj].assetID);
            }
            return idList;
        }
        public TFileTransferWorkset(uint NodeID, string workPath,Guid reqID)
        {
            this.m_NodeID = NodeID;
            this.m_workPath = workPath;
            this.requestID = reqID;
            this.mTransfers = new List<TFileTransmission>(10);
        }
        #region Manage-Workset
        public TFileTransmission addTransfer(TFileTransmissionRecord ftr)
        {
            //Check if the transfer already exists.
            TFileTransmission xfer = getTransmissionByGuid( new Guid( ftr.trans_id ));
            // A transmission id already in the workset returns the existing object unchanged; the
            // other values in the record are not applied.
            if (xfer == null) //Does not exist. Create new.
            {
                xfer = new TFileTransmission(ftr);
                mTransfers.Add(xfer);
            }
            return xfer;
        }

        /*Create a list of file transfer objects prepared to send the file to each destination in the 
        * asset list
        */
        public void addFileTransfer(string filePath,Guid fileGUID)
        {
            // mDestAssets must be set through DestAssets or setDestinations first. With two
            // destinations, one file yields two transfers that share fileGUID but have different
            // transmission ids.
            foreach (TRSCP_AssetName destAsset in mDestAssets)
            {
                TFileTransmissionRecord ftNew = new TFileTransmissionRecord(this.RequestID, m_NodeID, destAsset.assetID, filePath,fileGUID);
                addTransfer(ftNew);
            }
        }
        public void addFiles(List<String> filePaths)
        {
            foreach (string aFile in filePaths)
            {
                // Every file gets its own file id, so 3 files sent to 2 destinations give 6
                // transfers and 3 distinct file ids.
                Guid fileGUID = Guid.NewGuid();
                addFileTransfer(aFile,fileGUID);
            }
        }
        #endregion Create/Initiate a FileTransferrequest

        #region WorksetAccessors
        public TFileTransmission getTransmissionByGuid(Guid guid)
        {
            TFileTransmission ftr = null;
            foreach (TFileTransmission xfr in mTransfers)
            {
                // Linear search in insertion order; the first match wins, and null is returned
                // when nothing matches.
                if (xfr.TransID.CompareTo(guid) == 0)
                {
                    ftr = xfr;
                    break;
                }
            }
            return ftr;
        }
        #endregion Accessors

        #region ManageIncomigMsgs

        /* Update the transfer status information from the received record. 
         * If the status of the individual status has changed, it will be updated.
         * Otherwise, the status of the objects status will not change. 
         * If the individual transfer record does not exist in the current workset
         * it will be created.
         */
        public TFileTransmission ApplyFTSUpdate(FTS_OPCODE FTCode, TFileTransmissionRecord ftr)
        {
            TFileTransmission ft= getTransmissionByGuid(new Guid(ftr.trans_id));           
            if (ft == null)
            {
                //TRANSFER RECORD DOES NOT EXIST--CREATE AND ADD TO WORKSET
                ft = this.addTransfer(ftr);
            }
            else
            {
                // Only a status-data update touches an existing transfer, and only its Status; any
                // other opcode returns it unchanged.
                if (FTCode == FTS_OPCODE.FTO_STATUS_DATA)
                {
                    ft.Status = (FTS_STATUS)ftr.Status;
                }
            }
            return ft;
        }

        #endregion ManageIncomigMsgs
        internal List<TFileTransmission> getTransfers()
        {
            // Returns the workset's own list, so callers that modify it change the workset.
            return mTransfers;
        }
        internal TFileTransmissionRecord[] GetResponses()
        {
            // The first pass counts matches so the array can be sized exactly. The second pass
            // repeats the same test, which keeps iRec within the array.
            int nRejects = 0;
            foreach (TFileTransmission ft in mTransfers)
            {
                // Matches transfers addressed to this node that are ready and have already been
                // answered with accept or reject.
                if (ft.RecipientID == this.m_NodeID)
                {
                    if (ft.Status == FTS_STATUS.TS_Ready)
                    {
                        if (ft.UserResponse == FTS_USER_ACTION.TR_USER_REJECT || ft.UserResponse == FTS_USER_ACTION.TR_USER_ACCEPT)
                        {
                            nRejects++;
                        }
                    }
                }
            }
            // With no matches this is an empty array, not null.
            TFileTransmissionRecord[] ftrArray = new TFileTransmissionRecord[nRejects];
            
            int iRec=0;
            foreach (TFileTransmission ft in mTransfers)
            {
                if (ft.RecipientID == this.m_NodeID)
                {
                    if (ft.Status == FTS_STATUS.TS_Ready)
                    {
                        if (ft.UserResponse == FTS_USER_ACTION.TR_USER_REJECT || ft.UserResponse == FTS_USER_ACTION.TR_USER_ACCEPT)
                        {
                            // The record sent back carries Status and UserResponse from
                            // AsTransmissionRecord.
                            ftrArray[iRec++] = ft.AsTransmissionRecord();
                        }
                    }
                }
            }
            return ftrArray;
        }

        internal TFileTransmission NextDownload()
        {
            // Returns the first ready, accepted transfer addressed to this node in list order, or
            // null if none qualifies.
            foreach (TFileTransmission ft in mTransfers)
            {
                if (ft.RecipientID == this.m_NodeID)
                {
                    if (ft.Status == FTS_STATUS.TS_Ready)
                    {
                        if (ft.UserResponse == FTS_USER_ACTION.TR_USER_ACCEPT) // REJECT OR DELETE are Not acceptable
                        {
                            return ft;
                        }
                    }
                }
            }
            return null;
        }
        
        internal void setDestinations(List<TRSCP_AssetName> destAssets)
        {
            // Stores the caller's list itself, so later changes to that list change the
            // destinations that addFileTransfer uses.
            mDestAssets = destAssets; 
        }

        internal string getStatus()
        {
            // An empty workset reports Empty rather than a status name.
            if (mTransfers.Count == 0)
            {
                return "Empty";
            }

            // Counts down once for each transfer whose status equals the first one; reaching zero
            // means all share it. Example: Ready, Ready, Ready gives 3-3=0 and returns the status
            // name, while Ready, Ready, Done leaves 1 and gives In-Progress.
            int overallStatus = mTransfers.Count; 
            FTS_STATUS refStatus = mTransfers[0].Status; 

            foreach (TFileTransmission tx in mTransfers)
            {
                if (tx.Status == refStatus)
                {
                    overallStatus--;
                }
            }
            return (overallStatus == 0) ? refStatus.ToString() : "In-Progress";    
        }
    }
}
