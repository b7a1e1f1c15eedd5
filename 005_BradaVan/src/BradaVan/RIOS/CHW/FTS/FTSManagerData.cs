/*
 * Holds bindable models for a file-transfer screen. IE_File describes one file, and PB_Transfer
 * and IE_Transfer describe a transfer of a PB_File or IE_File to one recipient. Every setter
 * raises PropertyChanged so bound controls refresh. Each transfer subscribes to its file's events
 * and re-raises them under its own property names. Pushing byte counts or a READY state into a
 * transfer also updates the file it holds. Each class can write and read a subset of its fields
 * through tag-keyed EncoderBuffer and DecoderBuffer calls, and can convert to the FTS_File or
 * FTS_Transfer messages through ToPB.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.ComponentModel;
using System.IO;
using BradaVan.Global.Prot;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHW;
using BradaVan.RIOS.CHWCommon;



namespace BradaVan.RIOS.CHW.FTS
{
	public class IE_File : BradaVan.Global.Prot.CompoundTypeBase, INotifyPropertyChanged
	{
		#region Properties - Bound To UI Controls (UpdateSourceTrigger=PropertyChanged)

		private string m_fileName;
		private long m_fileSize;
		private long m_BytesUploaded;
		private DateTime m_fileDateTime;
		private Guid m_ID;
		private FTS_FILE_STATUS m_status;

		public string FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				m_fileName = value;
				OnPropertyChanged("FileName");
				// DisplayFileName is derived from the path, so bindings on it are notified here as
				// well.
				OnPropertyChanged("DisplayFileName");
			}
		}
		public string DisplayFileName
		{
			get
			{
				// FileInfo.Name keeps only the last path segment, so "/data/out/run.bin" shows as
				// "run.bin".
				FileInfo fi = new FileInfo (m_fileName);
				return fi.Name;
			}
		}
		public long FileSize {
			get
			{ 
				return m_fileSize;
			}
			set {
				m_fileSize = value;
				OnPropertyChanged ("FileSize");
			}
		}
		public long BytesTransferred
		{
			get
			{ 
				return m_BytesUploaded;
			}
			set {
				m_BytesUploaded = value;
				OnPropertyChanged ("BytesTransferred");
				// UploadProgress is computed from this value, so it is re-announced with every
				// byte count change.
				OnPropertyChanged ("UploadProgress");
			}
		}
		public string UploadProgress { 
			get {
				// For example, 512 of 2048 bytes gives 0.25, scaled to 25 and formatted with one
				// decimal as "25.0%". A size of zero or less yields "0%" and skips the division.
				if (FileSize > 0) {
					double r = (((double)BytesTransferred) / (double)FileSize);
					r *= 100.0;
					
					return String.Format ("{0}%", r.ToString ("N1"));
				}
				return "0%";
			}
		}
		public DateTime FileDateTime
		{
			get
			{ 
				return m_fileDateTime;
			}
			set {
				m_fileDateTime = value;
				OnPropertyChanged ("FileDateTime");
			}
		}
		public Guid ID {
			get
			{ 
				return m_ID;
			}
			set {
				m_ID = value;
				OnPropertyChanged ("ID");
			}
		}
		
		public FTS_FILE_STATUS Status
		{
			get { 
				return m_status;
			}
			set { 
				m_status = value;
				OnPropertyChanged ("Status");    
			}
		}
		public IE_File ()
		{
			// Each object made with this constructor gets a fresh random ID. Objects built from a
			// message or decoded from a buffer take their ID from that source instead.
			ID = Guid.NewGuid();
		}
        public IE_File(TFileTransmissionRecord ftr)
        {
        }
		private TFileTransmissionRecord asTransmissionRecord ()
		{
			TFileTransmissionRecord ret = default(TFileTransmissionRecord);

            return ret;
        }
        public IE_File(bradavan.rios.fts.FTS_File pbFile)
		{
			// The Guid(byte[]) constructor needs exactly 16 bytes in FileID. The setters below
			// fire events, but nothing can be subscribed to this object yet.
			ID = new Guid(pbFile.FileID);
            FileName = pbFile.FileName;
            // The message carries the time as a Windows file time in UTC, which is a count of
            // 100-nanosecond ticks since 1601. ToPB converts it back with ToFileTimeUtc.
            FileDateTime = DateTime.FromFileTimeUtc((long)pbFile.FileDateTime);
            BytesTransferred = (long)pbFile.BytesTransferred;
            FileSize = (long)pbFile.FileSize;
            // The status enum is converted by numeric value, so both enums must keep matching
            // values.
            Status = (FTS_FILE_STATUS)pbFile.Status;            
        }
        public bradavan.rios.fts.FTS_File ToPB()
        {
            return new bradavan.rios.fts.FTS_File()
			{
				FileID = ID.ToByteArray(),
				DisplayFileName = DisplayFileName,
				FileName = FileName,
				FileDateTime = (ulong)FileDateTime.ToFileTimeUtc(),
				BytesTransferred = (ulong)BytesTransferred,
				FileSize = (ulong)FileSize,
				UploadProgress = (uint)((float)BytesTransferred / (float)FileSize * 100f),
                Status = (bradavan.rios.fts.PB_FILE_STATUS)Status,
				PathType = bradavan.rios.fts.FilePathType.ABSOLUTE
			};
        }

		protected override void Encode (EncoderBuffer buffer) {

			// Each value is written under its FTSIE tag. Decode reads the same five tags, and
			// BytesTransferred is not among them.
			buffer.AddGUID (FTSIE.ID, ID);
			buffer.AddSTRING (FTSIE.FileName, m_fileName);
			buffer.AddINTEGER64 (FTSIE.FileSize, m_fileSize);
			buffer.AddDATETIME (FTSIE.FileDateTime, m_fileDateTime);
			buffer.AddENUM_BYTE (FTSIE.FileState, m_status);
		}
		protected override void Decode (DecoderBuffer buffer) {

			// Fields are set directly rather than through the properties, so decoding raises no
			// PropertyChanged. Each missing tag falls back to the given default, and a missing
			// timestamp becomes the local time at decoding.
			m_ID = buffer.GetGuid(FTSIE.ID, Guid.Empty);
			m_fileName = buffer.GetString (FTSIE.FileName, "");
			m_fileSize = buffer.GetInteger64 (FTSIE.FileSize, 0L);
			m_fileDateTime = buffer.GetDateTime (FTSIE.FileDateTime, DateTime.Now);
			m_status = (FTS_FILE_STATUS)buffer.GetENUM_BYTE (FTSIE.FileState, FTS_FILE_STATUS.PENDING);			
		}
		#endregion
		#region INotifyPropertyChanged impl.
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged (string propertyName)
        {
            // When no handler is attached, raising an event is a no-op.
            if (PropertyChanged != null)
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
		}
        #endregion

	} // END class IE_File



	public class PB_Transfer : BradaVan.Global.Prot.CompoundTypeBase, INotifyPropertyChanged
	{
		#region Properties - Bound To UI Controls (UpdateSourceTrigger=PropertyChanged)

		private Guid m_RequestId;
		private Guid m_TransId;
		private Guid m_FileId;
		/// <summary>
		/// This field is public, so code that assigns it directly skips the subscription made in
		/// the File setter.
		/// </summary>
		public PB_File m_File;
		private bool m_UserAction;
		private uint m_RecipientID;
		private bradavan.rios.fts.PB_TRANS_STATUS m_TranState;
		private bradavan.rios.fts.PB_ACK_STATUS m_AckState;
		private long m_BytesTransfered;
		private long m_BytesTotal;

		/// <summary>
		/// The manager is set only by the constructors that take one and is used just for recipient
		/// name lookup.
		/// </summary>
		private FTSManager mFTSManager;


		public Guid RequestId
		{
			get
			{
				return m_RequestId;
			}
			set
			{
				m_RequestId = value;
				OnPropertyChanged("RequestId");				
			}			
		}
		public Guid TransId {
			get
			{ 
				return m_TransId;
			}
			set {
				m_TransId = value;
				OnPropertyChanged("TransId");
			}
		}
		public Guid FileId {
			get
			{
				return m_FileId;
			}
			set {
				m_FileId = value;
				OnPropertyChanged ("FileId");
			}
		}
		public PB_File File
		{
			get
			{ 
				return m_File;
			}
			set
			{
				m_File = value;
				// The transfer subscribes to the new file so that the file's status and progress
				// changes show up as this transfer's FileStatus and UploadProgress. A null file is
				// stored without subscribing.
				if (m_File != null)
				{
					m_File.PropertyChanged += m_File_PropertyChanged;
				}
			}
		}
		void m_File_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The file's Status maps to FileStatus and its BytesTransferred maps to
			// UploadProgress. Any other property name is ignored.
			if (e.PropertyName == "Status")
			{
				OnPropertyChanged("FileStatus");
				return;
			}
			if (e.PropertyName == "BytesTransferred")
			{
				OnPropertyChanged ("UploadProgress");
			}
		}
		private string extractName (string s)
		{
			FileInfo fi = new FileInfo (s);
			return fi.Name;
		}
		public string FileName
		{
			get
			{ 
				if (m_File == null)
				{
					return "Unknown-File";
				}
				return extractName (m_File.FileName);
			}
		}
		public bradavan.rios.fts.PB_FILE_STATUS FileStatus {
			get
			{
				if (m_File == null)
				{
					// CREATED is reported when no file is attached.
					return bradavan.rios.fts.PB_FILE_STATUS.CREATED;
				}
				// The status is read from the file's Data rather than from a field on this
				// transfer.
				return m_File.Data.Status;
				
			}
		}
		public bool UserAction {
			get
			{ 
				return m_UserAction;
			}
			set {
				m_UserAction = value;
				OnPropertyChanged ("UserAction");
			}
		}
		public uint RecipientID 
		{
			get
			{ 
				return m_RecipientID;
			}
			set {
				m_RecipientID = value;
				// The change is announced under the name "DestID", so bindings have to listen for
				// that name.
				OnPropertyChanged ("DestID");
			}
		}
		/// <summary>
		/// Without a manager (the default constructor) the AssetID's own name is given.
		/// </summary>
		private string getAssetDisplayName (uint assetID)
		{
			AssetID ai = new AssetID (assetID);
			Asset a;
			// A found asset supplies its AssetName. An unknown ID falls back to the AssetID's
			// string form, the same as when there is no manager.
			if( mFTSManager != null && mFTSManager.m_AllAssets.TryGetAsset (ai, out a))
			{
				return a.AssetName; 
			}
			return ai.ToString();
		}
		public string RecipientName {
			get
			{ 
				return getAssetDisplayName (m_RecipientID);
			}
		}
		public string ByteCounts {
			get
			{ 
				return String.Format ("{0}/{1}", m_BytesTransfered, m_BytesTotal);
			}
		}
		public string UploadProgress {
			get
			{ 
				if (File != null) {
					if (File.FileSize > 0) {
						// The guard tests the file's size, but the divisor is this transfer's
						// BytesTotal. For example, 1024 bytes of a 4096 total gives "25.0%".
						double r = (((double)File.BytesTransferred) / (double)m_BytesTotal);
						r *= 100.0;

						return String.Format ("{0}%", r.ToString ("N1"));
					}
				}
				return "n/a";
			}
		}
		public override string ToString ()
		{
			// Builds a log line from the recipient name, short file name, transfer ID and state,
			// plus the hash code that tells instances apart.
			return String.Format ("==> {0} : {1} | TID={2} ({3}) hash[{4}]",
				RecipientName, 
				FileName,
				TransId, 
				TranState,
				this.GetHashCode());
		}
		

		public bradavan.rios.fts.PB_TRANS_STATUS TranState {
			get
			{ 
				return m_TranState;
			}
			set { 
				m_TranState = value;
				if (File != null)
				{
					// Reaching READY marks the attached file AVAILABLE. Other states leave the
					// file status untouched.
					if (value == bradavan.rios.fts.PB_TRANS_STATUS.READY)
					{
						File.Data.Status = bradavan.rios.fts.PB_FILE_STATUS.AVAILABLE;
					}
				}
				OnPropertyChanged ("TranState");
			}
		}

		public bradavan.rios.fts.PB_ACK_STATUS AckState
		{
			get { 
				return m_AckState;
			}
			set { 
				m_AckState = value;
				OnPropertyChanged ("AckState");
			}
		}
		public long BytesTransfered
		{
			get
			{ 
				return m_BytesTransfered;
			}
			set {
				m_BytesTransfered = value;
				if (File != null) {
					// The count is mirrored into the file. The file's own BytesTransferred
					// notification then comes back through m_File_PropertyChanged as this
					// transfer's UploadProgress.
					File.BytesTransferred = m_BytesTransfered;
				}
				OnPropertyChanged ("BytesTransfered");
				OnPropertyChanged ("ByteCounts");
			}
		}
		public long BytesTotal
		{
			get
			{ 
				return m_BytesTotal;
			}
			set {
				m_BytesTotal = value;
				OnPropertyChanged ("BytesTotal");
				OnPropertyChanged ("ByteCounts");
			}
		}

		public	PB_Transfer ()
		{
			// TransId starts as Guid.Empty until a real transfer ID is assigned.
			m_TransId = Guid.Empty;
		}
		public PB_Transfer (Guid reqID, Guid fileID, FTSManager ftsManager)
		{
			m_TransId = Guid.Empty;
			mFTSManager = ftsManager;
			m_RequestId = reqID;
			m_FileId = fileID;
		}
		public  PB_Transfer (Guid ReqId, bradavan.rios.fts.FTS_Transfer t, FTSManager ftsManager)
		{
			// The manager is stored first so that later name lookups can resolve assets. The ReqId
			// argument is not read, and RequestId comes from the message.
			mFTSManager = ftsManager;
			RequestId = new Guid(t.RequestId);
			TransId = new Guid(t.TransId);
			FileId = new Guid(t.File.FileID);
			// File has to be assigned before BytesTransfered and TranState. The setters of those
			// two push the byte count and the READY status into whatever file is attached at that
			// moment.
			File = new PB_File(t.File);
			UserAction = t.UserAction;
			RecipientID = t.RecipientID;			
			BytesTransfered = (long) t.BytesTransfered;
			BytesTotal = (long) t.BytesTotal;
			TranState = t.TranState;
			AckState = t.AckState;			
		}
		public bradavan.rios.fts.FTS_Transfer ToPB()
		{
            return new bradavan.rios.fts.FTS_Transfer()
			{
				RequestId = this.RequestId.ToByteArray(),
				TransId = this.TransId.ToByteArray(),
				FileId = this.FileId.ToByteArray(),
				File = this.File.ToPB(),
				UserAction = this.UserAction,
				RecipientID = this.RecipientID,
				RecipientName = this.RecipientName,
				ByteCounts = this.ByteCounts,
				UploadProgress = "",
				BytesTransfered = (ulong) this.BytesTransfered,
				BytesTotal = (ulong) this.BytesTotal,
				TranState = this.TranState,
				AckState = this.AckState,
				FileStatus = this.FileStatus,
			};
		}


		protected override void Encode (EncoderBuffer buffer) {
			
			// Only IDs, recipient, states and byte counts are written. The file itself is not part
			// of this encoding.
			buffer.AddGUID (FTSIE.RequestID, m_RequestId);
			buffer.AddGUID (FTSIE.TransID, m_TransId);
			buffer.AddGUID (FTSIE.FileID, m_FileId);
			buffer.AddINTEGER (FTSIE.RecipientID, (int)m_RecipientID);
			buffer.AddENUM_BYTE (FTSIE.TransferState, m_TranState);
			buffer.AddENUM_BYTE (FTSIE.AckState, m_AckState);			
			buffer.AddINTEGER64 (FTSIE.BytesTransfered, m_BytesTransfered);
			buffer.AddINTEGER64 (FTSIE.BytesTotal, m_BytesTotal);
		}

		protected override void Decode (DecoderBuffer buffer) {
			
			m_RequestId = buffer.GetGuid (FTSIE.RequestID, Guid.Empty);
			m_TransId = buffer.GetGuid (FTSIE.TransID, Guid.Empty);
			m_FileId = buffer.GetGuid (FTSIE.FileID, Guid.Empty);
			m_RecipientID = (uint)buffer.GetInteger (FTSIE.RecipientID, 0);
			
            // The defaults are FTS enum values cast by number into the PB enums, so both enum
            // families must share values.
            m_TranState = (bradavan.rios.fts.PB_TRANS_STATUS)buffer.GetENUM_BYTE (FTSIE.TransferState, FTS_TRANS_STATUS.PENDING);
            m_AckState = (bradavan.rios.fts.PB_ACK_STATUS) buffer.GetENUM_BYTE (FTSIE.AckState, FTS_ACK_STATUS.NACK);
			// Fields are assigned directly, so decoding raises no change events and does not
			// update any attached file.
			m_BytesTotal = buffer.GetInteger64 (FTSIE.BytesTotal, 0L);
			m_BytesTransfered = buffer.GetInteger64 (FTSIE.BytesTransfered, 0L);
		}
		#endregion
		#region INotifyPropertyChanged impl.
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged (string propertyName)
        {
            if (PropertyChanged != null)
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
		}
        #endregion

	} // END class PB_Transfer

	public class IE_Transfer : CompoundTypeBase, INotifyPropertyChanged
	{
		#region Properties - Bound To UI Controls (UpdateSourceTrigger=PropertyChanged)

		private Guid m_RequestId;
		private Guid m_TransId;
		private Guid m_FileId;
		/// <summary>
		/// This public field can be assigned without going through the File setter's event
		/// subscription.
		/// </summary>
		public IE_File m_File;
		private bool m_UserAction;
		private uint m_RecipientID;
		private FTS_TRANS_STATUS m_TranState;
		private FTS_ACK_STATUS m_AckState;
		private long m_BytesTransfered;
		private long m_BytesTotal;

		private FTSManager mFTSManager;

		public Guid RequestId
		{
			get
			{
				return m_RequestId;
			}
			set
			{
				m_RequestId = value;
				OnPropertyChanged("RequestId");				
			}			
		}
		public Guid TransId {
			get
			{ 
				return m_TransId;
			}
			set {
				m_TransId = value;
				OnPropertyChanged("TransId");
			}
		}
		public Guid FileId {
			get
			{
				return m_FileId;
			}
			set {
				m_FileId = value;
				OnPropertyChanged ("FileId");
			}
		}
		public IE_File File
		{
			get
			{ 
				return m_File;
			}
			set
			{
				m_File = value;
				if (m_File != null)
				{
					// The transfer subscribes so that changes on the IE_File surface as this
					// transfer's FileStatus and UploadProgress.
					m_File.PropertyChanged += m_File_PropertyChanged;
				}
			}
		}
		void m_File_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Status")
			{
				OnPropertyChanged("FileStatus");
				return;
			}
			if (e.PropertyName == "BytesTransferred")
			{
				OnPropertyChanged ("UploadProgress");
			}
		}
		private string extractName (string s)
		{
			FileInfo fi = new FileInfo (s);
			return fi.Name;
		}
		public string FileName
		{
			get
			{ 
				if (m_File == null)
				{
					return "Unknown-File";
				}
				return extractName (m_File.FileName);
			}
		}
		public FTS_FILE_STATUS FileStatus {
			get
			{
				if (m_File == null)
				{
					// INVALID is reported when no file is attached.
					return FTS_FILE_STATUS.INVALID;
				}
				return m_File.Status;
				
			}
		}
		public bool UserAction {
			get
			{ 
				return m_UserAction;
			}
			set {
				m_UserAction = value;
				OnPropertyChanged ("UserAction");
			}
		}
		public uint RecipientID 
		{
			get
			{ 
				return m_RecipientID;
			}
			set {
				m_RecipientID = value;
				// As in PB_Transfer, the change is announced under the name "DestID".
				OnPropertyChanged ("DestID");
			}
		}
		private string getAssetDisplayName (uint assetID)
		{
			AssetID ai = new AssetID (assetID);
			Asset a;
			// This lookup reads the manager's asset list without a null check, so it needs the
			// constructor that takes an FTSManager. An ID that is not found is shown as the
			// AssetID's string form.
			if( mFTSManager.m_AllAssets.TryGetAsset (ai, out a))
			{
				return a.AssetName; 
			}
			return ai.ToString();
		}
		public string RecipientName {
			get
			{ 
				return getAssetDisplayName (m_RecipientID);
			}
		}
		public string ByteCounts {
			get
			{ 
				return String.Format ("{0}/{1}", m_BytesTransfered, m_BytesTotal);
			}
		}
		public string UploadProgress {
			get
			{ 
				if (File != null) {
					if (File.FileSize > 0) {
						// The progress is the file's transferred bytes over this transfer's
						// BytesTotal, shown with one decimal. The result is "n/a" when there is no
						// file or its size is not positive.
						double r = (((double)File.BytesTransferred) / (double)m_BytesTotal);
						r *= 100.0;

						return String.Format ("{0}%", r.ToString ("N1"));
					}
				}
				return "n/a";
			}
		}
		public override string ToString ()
		{
			return String.Format ("==> {0} : {1} | TID={2} ({3}) hash[{4}]",
				RecipientName, 
				FileName,
				TransId, 
				TranState,
				this.GetHashCode());
		}
		

		public FTS_TRANS_STATUS TranState {
			get
			{ 
				return m_TranState;
			}
			set { 
				m_TranState = value;
				if (File != null)
				{
					if (value == FTS_TRANS_STATUS.READY)
					{
						// READY moves the file to AVAILABLE, and the file's Status notification
						// then reaches this transfer as FileStatus.
						File.Status = FTS_FILE_STATUS.AVAILABLE;
					}
				}
				OnPropertyChanged ("TranState");
			}
		}

		public FTS_ACK_STATUS AckState
		{
			get { 
				return m_AckState;
			}
			set { 
				m_AckState = value;
				OnPropertyChanged ("AckState");
			}
		}
		public long BytesTransfered
		{
			get
			{ 
				return m_BytesTransfered;
			}
			set {
				m_BytesTransfered = value;
				if (File != null) {
					// The byte count is copied into the file so that the file's progress and this
					// transfer's UploadProgress stay in step.
					File.BytesTransferred = m_BytesTransfered;
				}
				OnPropertyChanged ("BytesTransfered");
				OnPropertyChanged ("ByteCounts");
			}
		}
		public long BytesTotal
		{
			get
			{ 
				return m_BytesTotal;
			}
			set {
				m_BytesTotal = value;
				OnPropertyChanged ("BytesTotal");
				OnPropertyChanged ("ByteCounts");
			}
		}

		public	IE_Transfer ()
		{
			m_TransId = Guid.Empty;
		}
		public IE_Transfer (Guid reqID, Guid fileID, FTSManager ftsManager)
		{
			m_TransId = Guid.Empty;
			// Only the IDs and the manager are set here. The file, recipient and states stay at
			// their defaults until the caller assigns them.
			mFTSManager = ftsManager;
			m_RequestId = reqID;
			m_FileId = fileID;
		}



		protected override void Encode (EncoderBuffer buffer) {
			
			// Uses the same tags and order as PB_Transfer.Encode, so either class can encode these
			// fields in the same layout.
			buffer.AddGUID (FTSIE.RequestID, m_RequestId);
			buffer.AddGUID (FTSIE.TransID, m_TransId);
			buffer.AddGUID (FTSIE.FileID, m_FileId);
			buffer.AddINTEGER (FTSIE.RecipientID, (int)m_RecipientID);
			buffer.AddENUM_BYTE (FTSIE.TransferState, m_TranState);
			buffer.AddENUM_BYTE (FTSIE.AckState, m_AckState);			
			buffer.AddINTEGER64 (FTSIE.BytesTransfered, m_BytesTransfered);
			buffer.AddINTEGER64 (FTSIE.BytesTotal, m_BytesTotal);
		}

		protected override void Decode (DecoderBuffer buffer) {
			
			m_RequestId = buffer.GetGuid (FTSIE.RequestID, Guid.Empty);
			m_TransId = buffer.GetGuid (FTSIE.TransID, Guid.Empty);
			m_FileId = buffer.GetGuid (FTSIE.FileID, Guid.Empty);
			m_RecipientID = (uint)buffer.GetInteger (FTSIE.RecipientID, 0);
			
			// A missing tag leaves the transfer PENDING with a NACK acknowledgement and zero byte
			// counts.
			m_TranState = (FTS_TRANS_STATUS)buffer.GetENUM_BYTE (FTSIE.TransferState, FTS_TRANS_STATUS.PENDING);
			m_AckState = (FTS_ACK_STATUS) buffer.GetENUM_BYTE (FTSIE.AckState, FTS_ACK_STATUS.NACK);
			m_BytesTotal = buffer.GetInteger64 (FTSIE.BytesTotal, 0L);
			m_BytesTransfered = buffer.GetInteger64 (FTSIE.BytesTransfered, 0L);
		}
		#endregion
		
		#region INotifyPropertyChanged impl.
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged (string propertyName)
        {
            if (PropertyChanged != null)
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
		}
		public bradavan.rios.fts.FTS_Transfer ToPB()
        {
            // File must be set, and RecipientName needs the manager. The three status enums are
            // converted by numeric value into their PB counterparts.
            return new bradavan.rios.fts.FTS_Transfer()
			{
				RequestId = this.RequestId.ToByteArray(),
				TransId = this.TransId.ToByteArray(),
				FileId = this.FileId.ToByteArray(),
				File = this.File.ToPB(),
				UserAction = this.UserAction,
				RecipientID = this.RecipientID,
				RecipientName = this.RecipientName,
				ByteCounts = this.ByteCounts,
				UploadProgress = "",
				BytesTransfered = (ulong) this.BytesTransfered,
				BytesTotal = (ulong) this.BytesTotal,
				TranState = (bradavan.rios.fts.PB_TRANS_STATUS)this.TranState,
				AckState = (bradavan.rios.fts.PB_ACK_STATUS)this.AckState,
				FileStatus = (bradavan.rios.fts.PB_FILE_STATUS)this.FileStatus,
			};
        }
        #endregion

	} // END class IE_Transfer



}
