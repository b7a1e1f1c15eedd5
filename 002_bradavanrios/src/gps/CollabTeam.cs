/*
 * Protobuf-net message for a collaboration team. It has a required team_id (a nested CollabTeamID
 * message, tag 1), a required name (tag 2) and a repeated members list (tag 3). The scalar setters
 * raise PropertyChanged on every assignment, even when the value is unchanged, so bound views
 * refresh. The list never raises it.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"CollabTeam")]
  public class CollabTeam : IExtensible, INotifyPropertyChanged
  {
    private CollabTeamID _team_id;
    private string _name;
    public CollabTeam() { }

    [ProtoMember(1, IsRequired = true, Name = @"team_id", DataFormat = DataFormat.Default)]
    public CollabTeamID team_id
    {
      get
      {
        return _team_id;
      }
      set
      {
        _team_id = value;
        OnPropertyChanged("team_id");
      }
    }

    [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
    public string name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
        OnPropertyChanged("name");
      }
    }

    /// <summary>
    /// The list is created once and exposed through a getter only. Protobuf-net fills it by adding
    /// to this same instance while reading, so incoming members are appended to whatever it already
    /// holds. Adding or removing items raises no PropertyChanged.
    /// </summary>
    private readonly List<CollabTeamMember> _members = new List<CollabTeamMember>();
    [ProtoMember(3, Name = @"members", DataFormat = DataFormat.Default)]
    public List<CollabTeamMember> members
    {
      get
      {
        return _members;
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
