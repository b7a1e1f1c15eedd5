using System;

#pragma warning disable 0108

namespace BradaVan.RIOS.CHWCommon.STP
{
	/// <summary>
	/// Execution state of a ST
	/// </summary>
	public enum EXECUTIONSTATE:byte
	{
		/// <summary>not executing</summary>
		NotExecuting = 0,
		/// <summary>executing</summary>
		Executing = 1,
		ON = Executing
	}

	/// <summary>
	/// Type of generated tone
	/// </summary>
	public enum GENERATEDTONETYPE:byte
	{
		/// <summary>normal tone</summary>
		Normal = 0
	}

	/// <summary>
	/// Type of activate TI in the ST
	/// </summary>
	public enum TITYPE:byte
	{
		/// <summary>Playlist</summary>
		Playlist,
		/// <summary>Generated</summary>
		GeneratedTone,
		/// <summary>Silence</summary>
		Silence,
		/// <summary>Audio File</summary>
		AudioFile
	} 

	/// <summary>
	/// Represents the state of the ST
	/// </summary>
	public enum STSTATE:byte
	{
		/// <summary>state is disabled</summary>
		Disabled,
		/// <summary>state is enabled</summary>
		Enabled,
		OFF = Disabled,
		ON = Enabled
	}
	
	/// <summary>Indicates the type of recurrence</summary>
	public enum RECURTYPE:byte
	{
		/// <summary>play once</summary>
		PlayOnce,
		/// <summary>hourly recurrance</summary>
		Hourly,
		/// <summary>daily recurrance</summary>
		Daily,
		/// <summary>weekly recurrance</summary>
		Weekly,
		/// <summary>monthly recurrance</summary>
		Monthly,
		/// <summary>
		/// 255 lies outside the sequential 0-4 range, so new recurrence types can be appended after
		/// Monthly without colliding with it.
		/// </summary>
		Unavailable=255,
		MINUTELY = Hourly,
		AT = PlayOnce,
		DAILY = Daily,
		WEEKLY = Weekly,
		MONTHLY = Monthly
	}

	/// <summary>Result of a STP operation</summary>
	public enum STPRESULT:byte
	{
		/// <summary>operation succeeded</summary>
		Success = 0,
		/// <summary>operation failed</summary>
		OperationFailed = 1,
		STP_OK = Success
	}

	/// <summary>Includes the values for the various request and response PDUs exchanged with the service manager.
	/// <para>Indications use the response pdu code</para></summary>
	public enum STPPDUCODE:byte
	{
		/// <summary>
		/// 255 marks an unset code and is kept apart from every real request, response and
		/// notification value.
		/// </summary>
		Invalid=255,
		/// <summary>
		/// Requests use 0-18 with the top bit clear. Each response is its request plus 128, for
		/// example GetAllDataReq 0 gives 128 and GetAlertFilenamesReq 10 gives 138. A new pair must
		/// keep this offset.
		/// </summary>
		GetAllDataReq=0,
		GetAllDataResp=128,
		ActivateSTReq=1,
		ActivateSTResp=129,
		DeactivateSTReq=2,
		DeactivateSTResp=130,
		DetachReq=3,
		DetachResp=131,
		AddSTReq=4,
		AddSTResp=132,
		UpdateSTReq=5,
		UpdateSTResp=133,
		DeleteSTReq=6,
		DeleteSTResp=134,
		AddTIReq=7,
		AddTIResp=135,
		UpdateTIReq=8,
		UpdateTIResp=136,
		DeleteTIReq=9,
		DeleteTIResp=137,
		GetAlertFilenamesReq=10,
		GetAlertFilenamesResp=138,
		/// <summary>
		/// Notifications occupy 64-68, between requests and responses, and have no request
		/// counterpart.
		/// </summary>
		STChangeNotification=64,
		STDeleteNotification=65,
		TIChangeNotification=66,
		TIDeleteNotification=67,
		ExecutionStateChangeNotification=68,
		ChangeAudioPipe=11,
		NewP56Request=12,
		NewPackageRequest=13,
		ChangeRingdownExtensionNumberResponse=142,
		ChangeSourceEntityResponse=143,
		CreateSourceEntityResponse=144,
		DeactivateP56ErrorHandlerResponse=145,
		DeleteSourceEntityResponse=146,
		GetAllSTs = GetAllDataReq,
		STs = GetAllDataResp,
		ActivateST = ActivateSTReq,
		DeactivateST = DeactivateSTReq,
		DeregisterClient = DetachReq,
		AddST = AddSTReq,
		ModifyST = UpdateSTReq,
		DeleteST = DeleteSTReq,
		CREATE_PLAYLIST_REQ = AddTIReq,
		MODIFY_PLAYLIST_REQ = UpdateTIReq,
		DELETE_TI_REQ = DeleteTIReq,
		TIPAGE = GetAlertFilenamesReq,
		GetAlerts = GetAlertFilenamesResp,
		ST = STChangeNotification,
		STDeleted = STDeleteNotification,
		TI = TIChangeNotification,
		DeleteTI = TIDeleteNotification,
		ExecutionState = ExecutionStateChangeNotification
	}

   /// <summary>
   /// Represents the information elements in the PDU 
   /// </summary>
   public enum IE:byte
   {
		/// <remarks>Indicates an invalid information element</remarks>
		Invalid = 255,
		/// <remarks>Indicates a ST</remarks>
		ST = 0,
		/// <remarks>Indicates a playlist for a TI</remarks>
		Playlist,
		/// <remarks>Indicates the ID for a TI or ST</remarks>
		ID,
		/// <remarks>Indicates the start time for a ST</remarks>
		StartTime,
		/// <remarks>Indicates a recurring type</remarks>
		RecurringType,
		/// <remarks>Indicates a recurring interval</remarks>
		RecurringInterval,
		/// <remarks>Indicates a TI</remarks>
		TI,
		/// <remarks>Indicates number of repeats within a TI</remarks>
		NumRepeats,
		/// <remarks>Indicates a repeat interval</remarks>
		RepeatInterval,
		/// <remarks>Indicates a generated tone</remarks>
		GeneratedTone,
		/// <remarks>Indicates silence time</remarks>
		Silence,
		/// <remarks>Indicates an audio file TI</remarks>
		AudioFile,
		/// <remarks>Indicates a generated tone type</remarks>
		ToneType,
		/// <remarks>Indicates frequency tor tone generation</remarks>
		Frequency,
		/// <remarks>Indicates a time duration in increments of 100ms</remarks>
		Duration,
		/// <remarks>Indicates an interval between audio file playbacks</remarks>
		Interval,
		/// <remarks>Indicates an audio file name</remarks>
		AudioFileName,
		/// <remarks>Indicates a STP PDU header</remarks>
		STPHeader,
		/// <remarks>Indicates one or more STs bound to a notification PDU</remarks>
		STs,
		/// <remarks>Indicates a list of TIs</remarks>
		TIs,
		/// <summary>
		/// From here on the values are implicit and continue from TIs = 19, so Version is 20 and
		/// CheckSum is 40. Inserting or reordering a member shifts every later value on the wire.
		/// </summary>
		Version,
		STIDs,
		Strings,
		ExecutionState,
		TIType,
		STPResult,
		CreationTime,
		ErrorString,
		STPPDUCode,
		MessageID,
		IDs,
		STPPDU,
		/// <summary>
		/// Name is 32. STState then takes 33.
		/// </summary>
		Name,
		/// <remarks>Activate/Deactivate</remarks>
		STState,
		/// <remarks>iDirectory</remarks>
		RIOSAssets,
		/// <remarks>iDirectory</remarks>
		DestList,
		/// <remarks>SchedTaskMgr execution steps</remarks>
		ExecutionStepName,
		/// <remarks>iDirectory</remarks>
		Files,
		
		/// <summary>
		/// LastModified is 38. It follows Files at 37.
		/// </summary>
		LastModified,
		
		/// <summary>
		/// FileSize is 39.
		/// </summary>
		FileSize,
		
		/// <summary>
		/// CheckSum is 40, the highest information element in use.
		/// </summary>
		CheckSum,
		STP_Request = STPPDU,
		STMS = STPPDU,
		IE_TI_SET_ALERTLIST = STPPDU
   } 
}
