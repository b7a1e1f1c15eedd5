using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BradaVan.Global.Prot;
using BradaVan.Global.Tools;
using System.Windows;
using System.ComponentModel;

#region IE Definitions

namespace BradaVan.RIOS.CHWCommon.STP.CompoundTypes
{
	#region ST
	public class ST : CompoundTypeBase, INotifyPropertyChanged
	{
		public ST()
		{
			RecurringType = RECURTYPE.PlayOnce;
			StartTime = DateTime.Now;
			TI = new PLAYLIST();
			DestinationList = new DESTLIST();
			m_running = false;
			m_executionStepName = "";
		}

		public Guid ID { get; set; }
		public DateTime StartTime{ get; set; }
		public RECURTYPE RecurringType { get; set; }
		public Int32 RecurringInterval { get; set; }

		public TI TI { get; set; }
		
		string m_name;
		public string Name 
		{ 
			get { return m_name; } 
			set 
			{
				m_name = value;
			}
		}
	
		public STSTATE STState { get; set; }
		public DESTLIST DestinationList { get; set; }

		string m_executionStepName;
		public string ExecutionStepName
		{
			get { return m_executionStepName; }
			set
			{
				m_executionStepName = value;
				// StatusText is derived from Running and ExecutionStepName, so changes to either
				// raise StatusText.
				OnPropertyChanged("StatusText");
			}
		}
		
		bool m_running;
		public bool Running 
		{ 
			get { return m_running; } 
			set
			{
				m_running = value;
				OnPropertyChanged("StatusText");
			}
		}

		private string AddOrdinal(int num)
		{
			int num2 = num % 100;
			// Values ending in 11, 12 or 13 take "th". For example, 11 gives 11th, 21 gives 21st,
			// and 112 gives 112th.
			if ((num2 < 11) || (13 < num2))
			{
				switch (num % 10)
				{
					case 1: return num.ToString() + "st";
					case 2: return num.ToString() + "nd";
					case 3: return num.ToString() + "rd";
					default: return num.ToString() + "th";
				}
			}
			return num.ToString() + "th";
		}


		public string StatusText
		{
			get
			{
				switch( STState)
				{
					case STSTATE.Disabled:
						return "Disabled";
					case STSTATE.Enabled:
						if (Running)
							return ExecutionStepName;
						else
							return "Idle";
					default:
						return "Unknown";
				}
			}
		}

		public string ScheduleText 
		{
			get 
			{
				switch (RecurringType)
				{
					// RecurringInterval is the day of the month here. For example, 22 gives
					// "Monthly on the 22nd at ...".
					case RECURTYPE.Monthly: return string.Format("Monthly on the {0} at {1}", AddOrdinal(RecurringInterval), StartTime.ToShortTimeString());
					// RecurringInterval is cast to DayOfWeek, so 0 is Sunday and 6 is Saturday.
					case RECURTYPE.Weekly: return string.Format("Weekly on {0} at {1}", (DayOfWeek)RecurringInterval, StartTime.ToShortTimeString());
					case RECURTYPE.PlayOnce: 
						// A one-off start time already in the past is shown as playing at once.
						if (StartTime < DateTime.Now)
							return "Immediately";
						return string.Format("Play on {0} at {1}", StartTime.ToShortDateString(), StartTime.ToShortTimeString());
					case RECURTYPE.Daily: 
						// RecurringInterval counts seconds after midnight. The fixed date only
						// supplies something to format. For example, 30600 shows as 8:30 AM in a
						// US culture.
						DateTime t = new DateTime(2001, 1, 1, 0, 0, 0);
						t = t.AddSeconds(RecurringInterval);
						return string.Format("Daily at {0}", t.ToShortTimeString());
					// RecurringInterval counts seconds past the hour. For example, 900 gives
					// "minute 15". Leftover seconds are dropped.
					case RECURTYPE.Hourly: return string.Format("Hourly at minute {0:00}", (RecurringInterval/60));
					default: return "";
				}
			}
		}
		
		protected override void Encode(EncoderBuffer buffer)
		{
			buffer.AddGUID(IE.ID, ID);
			buffer.AddENUM_BYTE(IE.STState, STState);
			buffer.AddDATETIME(IE.StartTime, StartTime);
			buffer.AddENUM_BYTE(IE.RecurringType, RecurringType);
			buffer.AddINTEGER(IE.RecurringInterval, RecurringInterval);
			buffer.AddSTRING(IE.Name, Name);
			buffer.AddCompoundType(IE.TI, TI);
			buffer.AddCompoundType(IE.DestList, DestinationList);
		}

		protected override void Decode(DecoderBuffer buffer)
		{
			ID = buffer.GetGuid(IE.ID, Guid.Empty);
			StartTime = buffer.GetDateTime(IE.StartTime, DateTime.MinValue);
			RecurringType = (RECURTYPE)buffer.GetENUM_BYTE(IE.RecurringType, RECURTYPE.Unavailable);
			// A missing interval decodes as 120, not 0.
			RecurringInterval = buffer.GetInteger(IE.RecurringInterval, 120);
			Name = buffer.GetString(IE.Name, "");
			STState = (STSTATE)buffer.GetENUM_BYTE(IE.STState, STSTATE.Disabled);
			DestinationList = buffer.GetCompoundType(IE.DestList, typeof(DESTLIST)) as DESTLIST;
			// TI is abstract, so a concrete type is passed. TI implements IHasSubType, and its
			// CreateSubType picks the subclass from the marker present in the context.
			TI = buffer.GetCompoundType(IE.TI, typeof(SILENCE)) as TI;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if ( PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
	#endregion

	#region STPFILE
	public class STPFILE : CompoundTypeBase
	{
		public string Name { get; set; }
		public Int64 Size { get; set; }
		public DateTime LastModified { get; set; }

		protected override void Encode(EncoderBuffer buffer)
		{
			buffer.AddSTRING(IE.Name, Name);
			buffer.AddINTEGER64(IE.FileSize, Size);
			buffer.AddDATETIME(IE.LastModified, LastModified);
		}

		protected override void Decode(DecoderBuffer buffer)
		{
			Name = buffer.GetString(IE.Name, "");
			Size = buffer.GetInteger64(IE.FileSize, 0);
			// A missing timestamp decodes as the local current time.
			LastModified = buffer.GetDateTime(IE.LastModified, DateTime.Now);
		}
	}

	#endregion STPFILE   


	#region STPPDU
	public class STPPDU	: CompoundTypeBase
	{
		public STPPDU()
		{
			Code = STPPDUCODE.Invalid;
			CreationTime = DateTime.Now;
		}

		public STPPDU(STPPDUCODE code)
		{
			Code = code;
			CreationTime = DateTime.Now;
		}

		public STPPDU(STPPDUCODE code, STPRESULT result, string resultString)
		{
			Code = code;
			CreationTime = DateTime.Now;
			ErrorString = resultString;
			STPResult = result;
		}

		public Guid? MessageID { get; set; }
		public STPPDUCODE Code { get; private set; }
		public int RemoteVersion { get; private set; }
		public DateTime CreationTime{ get; private set; }
		public STPRESULT STPResult { get; private set; }
		public string ErrorString { get; private set; }

		public ST ST { get; set; }
		public TI TI { get; set; }
		public ST[] STs { get; set; }
		public TI[] TIs { get; set; }
		public Guid[] IDs { get; set; }
		public Guid? ID { get; set; }
		public STPFILE[] Files { get; set; }

		public EXECUTIONSTATE ExecutionState { get; set; }
		public string ExecutionStepName { get; set; }

		protected override void Encode(EncoderBuffer buffer)
		{
			buffer.AddENUM_BYTE(IE.STPPDUCode, Code);
			// The local version is sent. The peer's version is read back into RemoteVersion, and
			// is 0 when absent.
			buffer.AddINTEGER(IE.Version, STPGlobal.Version);
			buffer.AddDATETIME(IE.CreationTime, CreationTime);

			if (MessageID != null)
				buffer.AddGUID(IE.MessageID, MessageID.Value);

			// STPResult is only sent together with a non-null ErrorString. When it is absent, the
			// receiver decodes Success.
			if (ErrorString != null)
			{
				buffer.AddENUM_BYTE(IE.STPResult, STPResult);
				buffer.AddSTRING(IE.ErrorString, ErrorString);
			}

			// Platlist, Silence....
			if (ST != null)
				buffer.AddCompoundType(IE.ST, ST);

			if (TI != null)
				buffer.AddCompoundType(IE.TI, TI);

			if (STs != null)
			{
				// Each element is written under the same IE tag. Decode reads them back by index
				// in the same order.
				foreach (ST st in STs)
				{
					buffer.AddCompoundType(IE.STs, st);
				}
			}
			
			if (TIs != null)
			{
				foreach (TI ti in TIs)
				{
					buffer.AddCompoundType(IE.TIs, ti);
				}
			}

			if (ID != null)
				buffer.AddGUID(IE.ID, ID.Value);

			if (IDs != null)
			{
				foreach (Guid id in IDs)
				{
					buffer.AddGUID(IE.IDs, id);
				}
			}

			if (Files != null)
			{
				foreach (STPFILE file in Files)
				{
					buffer.AddCompoundType(IE.Files, file);
				}
			}

			buffer.AddENUM_BYTE(IE.ExecutionState, ExecutionState);
			if (ExecutionStepName != null)
				buffer.AddSTRING(IE.ExecutionStepName, ExecutionStepName);
		}

		protected override void Decode(DecoderBuffer buffer)
		{
			Code = (STPPDUCODE)buffer.GetENUM_BYTE(IE.STPPDUCode, STPPDUCODE.Invalid);
			RemoteVersion = buffer.GetInteger(IE.Version, 0);
			CreationTime = buffer.GetDateTime(IE.CreationTime, DateTime.MinValue);
			// An absent MessageID decodes to Guid.Empty, not null. Re-encoding a decoded PDU
			// therefore sends Guid.Empty. The same applies to ID.
			MessageID = buffer.GetGuid(IE.MessageID, Guid.Empty);
			ErrorString = buffer.GetString(IE.ErrorString, "");
			STPResult = (STPRESULT)buffer.GetENUM_BYTE(IE.STPResult, STPRESULT.Success);

			ST = buffer.GetCompoundType(IE.ST, typeof(ST)) as ST;
			TI = buffer.GetCompoundType(IE.TI, typeof(SILENCE)) as TI;

			List<ST> sts = new List<ST>();
			int count = buffer.GetItemCount(IE.STs);
			for (int i = 0; i < count; i++)
			{
				sts.Add(buffer.GetCompoundType(IE.STs, typeof(ST), i) as ST);
			}
			// After Decode the arrays are never null, only empty.
			STs = sts.ToArray();

			List<TI> tis = new List<TI>();
			count = buffer.GetItemCount(IE.TIs);
			for (int i = 0; i < count; i++)
			{
				tis.Add(buffer.GetCompoundType(IE.TIs, typeof(SILENCE), i) as TI);
			}
			TIs = tis.ToArray();

			ID = buffer.GetGuid(IE.ID, Guid.Empty);

			List<Guid> lids = new List<Guid>();
			count = buffer.GetItemCount(IE.IDs);
			for (int i = 0; i < count; i++)
			{
				lids.Add(buffer.GetGuid(IE.IDs, Guid.Empty, i));
			}
			IDs = lids.ToArray();

			List<STPFILE> files = new List<STPFILE>();
			count = buffer.GetItemCount(IE.Files);
			for (int i = 0; i < count; i++)
			{
				files.Add(buffer.GetCompoundType(IE.Files, typeof(STPFILE), i) as STPFILE);
			}
			Files = files.ToArray();

			ExecutionState = (EXECUTIONSTATE)buffer.GetENUM_BYTE(IE.ExecutionState, EXECUTIONSTATE.NotExecuting);
			ExecutionStepName = buffer.GetString(IE.ExecutionStepName, "");
		}
	} // end of STPPDU
	#endregion // STPPDU

	#region TI

	public abstract class TI : CompoundTypeBase, IHasSubType, INotifyPropertyChanged
	{
		protected abstract void EncodeSubclass(EncoderBuffer buffer);
		protected abstract void DecodeSubclass(DecoderBuffer buffer);

		#region variables

		int m_numRepeats;
		public int NumRepeats
		{
			get { return m_numRepeats; }
			set 
			{
				m_numRepeats = value;
				OnPropertyChanged("NumRepeats");
			}
		}

		public int RepeatInterval { get; set; }

		string m_name;
		public string Name
		{
			get { return m_name; }
			set 
			{
				m_name = value;
				OnPropertyChanged("Name");
			}
		}
		public IE TIChoice { get; protected set; }

		public Guid ID { get; set; }
		
		public virtual int NumFiles { get { return 0; } }
		#endregion variables

		public TI()
		{
			// Each new TI gets a fresh ID. Decode overwrites it, with Guid.Empty when absent.
			ID = Guid.NewGuid();
		}

		public int RepeatIntervalInUnits
		{
			get
			{
				// Must use the same index as RepeatIntervalUnitIndex. For example, 7200 seconds
				// gives 2 (hours).
				switch (RepeatIntervalUnitIndex)
				{
					case 1:
						return RepeatInterval / 60;
					case 2:
						return RepeatInterval / 3600;
					case 3:
						return RepeatInterval / 86400;
					default:
						return RepeatInterval;
				}
			}
		}

		public int RepeatIntervalUnitIndex
		{
			get
			{
				// Picks the largest unit that divides evenly: 0 seconds, 1 minutes, 2 hours, 3
				// days. For example, 7200 gives 2, 90 gives 0, and 0 gives 3.
				if (RepeatInterval % 86400 == 0)
				{
					return 3;
				}
				if (RepeatInterval % 3600 == 0)
				{
					return 2;
				}
				if (RepeatInterval % 60 == 0)
				{
					return 1;
				}
				return 0;
			}
		}

		public bool NumRepeatsDefined
		{
			get { return (NumRepeats > 0); }
		}

		public bool WillRepeat
		{
			get
			{
				// Any nonzero NumRepeats counts here, negatives included. NumRepeatsDefined needs
				// a value above 0.
				return NumRepeats != 0 && RepeatInterval != 0;
			}
		}

		public bool RepeatCheck
		{
			get
			{
				return NumRepeats > 0;
			}
			set
			{
				if (!value)
				{
					NumRepeats = 0;
				}
				else
				{
					// Checking keeps an existing count and only sets 1 when none was set.
					if (NumRepeats == 0)
						NumRepeats = 1;
				}
				OnPropertyChanged("RepeatCheck");
			}
		}

		public string NumRepeatsText 
		{
			get 
			{
				if (NumRepeats < 1)
				{
					return "";
				}
				else
				{
					return (NumRepeats.ToString());
				}
			}
		}

		protected override void Encode(EncoderBuffer buffer)
		{
			buffer.AddGUID(IE.ID, ID);
			buffer.AddINTEGER(IE.NumRepeats, NumRepeats);
			buffer.AddINTEGER(IE.RepeatInterval, RepeatInterval);
			buffer.AddSTRING(IE.Name, Name);
			// Subclass fields go in a nested block tagged with TIChoice. Decode must load the same
			// context in the same order.
			buffer.CompoundTypeStart(TIChoice);
			EncodeSubclass(buffer);
			buffer.CompoundTypeEnd();
		}

		protected override void Decode(DecoderBuffer buffer)
		{
			ID = buffer.GetGuid(IE.ID, Guid.Empty);
			NumRepeats = buffer.GetInteger(IE.NumRepeats, 0);
			RepeatInterval = buffer.GetInteger(IE.RepeatInterval, 0);
			Name = buffer.GetString(IE.Name, "");
			buffer.LoadSubclassContext(TIChoice);
			DecodeSubclass(buffer);
			buffer.UnloadSubclassContext();
		}

		public CompoundTypeBase CreateSubType(DecodingContext context)
		{
			// The first marker found wins, in this order. Null is returned when none is present.
			if (context.GetPos(IE.Playlist) != -1)
			{
				return new PLAYLIST();
			}
			else if (context.GetPos(IE.GeneratedTone) != -1)
			{
				return new GENERATEDTONE(400, 2000);
			}
			else if (context.GetPos(IE.AudioFile) != -1)
			{
				return new AUDIOFILE("");
			}
			else if (context.GetPos(IE.Silence) != -1)
			{
				return new SILENCE(1000);
			}
			return null;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
	#endregion TI
}
#endregion IE Definitions
