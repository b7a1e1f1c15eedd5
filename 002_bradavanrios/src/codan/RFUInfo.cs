/*
 * Describes one available unit by an address string and a name string, both marked required so
 * protobuf-net writes them on every serialization. Neither field has an initializer, so a new
 * instance holds null in both until they are set. Setters raise PropertyChanged after storing the
 * value.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.codan{
	[global::System.Serializable, ProtoContract(Name=@"RFUInfo")]
	public class RFUInfo : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		private string _RFU_Address;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RFU_Address", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RFU_Address
		{
			get { return _RFU_Address; }
			set
            {
                _RFU_Address = value;
                OnPropertyChanged("RFU_Address");
            }
		}

		private string _RFU_Name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RFU_Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RFU_Name
		{
			get { return _RFU_Name; }
			set
            {
                _RFU_Name = value;
                OnPropertyChanged("RFU_Name");
            }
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
