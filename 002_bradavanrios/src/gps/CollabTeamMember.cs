/*
 * Protobuf-net message naming one team member by a required asset_id (tag 1, fixed32); CollabTeam
 * holds a list of these.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"CollabTeamMember")]
  public class CollabTeamMember : IExtensible, INotifyPropertyChanged
  {
    private uint _asset_id;
    public CollabTeamMember() { }

    /// <summary>
    /// Required, so protobuf-net writes it even when it is 0. FixedSize always costs 4 bytes: an id
    /// of 5 still takes 4 bytes where a varint would take 1.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"asset_id", DataFormat = DataFormat.FixedSize)]
    public uint asset_id
    {
      get
      {
        return _asset_id;
      }
      set
      {
        _asset_id = value;
        OnPropertyChanged("asset_id");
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
