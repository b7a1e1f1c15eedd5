/*
 * Data context for the main client window. It holds client and media settings and one command that
 * writes "ViewWeb" to the console.
 */
using BradaVan.Common.Visual.MVVM;
using System.ComponentModel;
using System.Windows;

namespace PELDATRA.RIOSClient
{
	class MainWinModel : INotifyPropertyChanged
	{
		public GUIAction ViewWebCommand { get; set; }
		public BradaVan.RIOS.CHW.RIOSClient RC { get; internal set; }
		public int SIPStoreMode { get; set; }
		public string MediaBaseHost { get; set; }
		public string MediaBasePort { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The null check skips raising the event when no handler is attached.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		public int SIP_STUN_Mode
		{
			get
			{
				return mSIP_STUN_Mode;
			}
			set
			{
				// The setter does not call OnPropertyChanged, so bound views are not told when
				// this value changes.
				mSIP_STUN_Mode = value;
			}
		}
		private int mSIP_STUN_Mode = 0;

		public MainWinModel()
		{
			InitCommands();
		}

		public void InitCommands()
		{
			// The can-execute predicate always returns true, so the command is always enabled.
			ViewWebCommand = new GUIAction(param => ViewWebsite(), param => true, "View Web", "");
		}

		private void ViewWebsite()
		{
			System.Console.WriteLine("ViewWeb");
		}
	}
}
