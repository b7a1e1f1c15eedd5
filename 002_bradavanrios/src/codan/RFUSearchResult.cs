/*
 * Wraps a list of RFUInfo entries as one protobuf-net message under repeated tag 1. The list is
 * readonly and getter-only, so reading adds to the existing list, and adding or removing entries
 * raises no PropertyChanged.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.codan{
	[global::System.Serializable, ProtoContract(Name=@"RFUSearchResult")]
	public class RFUSearchResult : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		private readonly List<RFUInfo> _avail_units = new List<RFUInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"avail_units", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<RFUInfo> avail_units
		{
			get { return _avail_units; }
		}

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
