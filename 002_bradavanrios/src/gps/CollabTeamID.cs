/*
 * Wraps a team identifier as its own protobuf-net message with one optional uint: id at tag 1,
 * written as a 4-byte fixed32 rather than a varint.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"CollabTeamID")]
  public class CollabTeamID : IExtensible, INotifyPropertyChanged
  {
    private uint _id;
    public CollabTeamID() { }


    /// <summary>
    /// The member is optional with a DefaultValue of 0, so an id of 0 is left off the wire and
    /// reads back as 0. A reader cannot tell 0 from absent.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id
    {
      get
      {
        return _id;
      }
      set
      {
        _id = value;
        OnPropertyChanged("id");
      }
    }
    private IExtension extensionObject;
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }
}
