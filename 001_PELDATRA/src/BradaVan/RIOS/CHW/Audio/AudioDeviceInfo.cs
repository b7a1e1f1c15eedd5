/*
 * Wraps one audio endpoint for display in a bound list. The MMDevice constructor copies the
 * endpoint's ID, name, state and data flow, while the string constructor builds a placeholder that
 * has only a name. SetState changes the state and raises change notices for StateName and
 * DeviceStateColor, which are both derived from State, so bound views refresh them.
 */
using NAudio.CoreAudioApi;
using BradaVan.Common.Visual.MVVM;
using System.CodeDom;
using System.Windows.Media;

namespace BradaVan.RIOS.CHW.Audio
{
  public class AudioDeviceInfo : ViewModelBase
  {
    public string DeviceID { set; get; }
    public string DeviceName { set; get; }
    public DeviceState State { set; get; }
    MMDevice dev;
    public string StateName { get { return State.ToString(); } }
    internal MMDevice GetDevice()
    {
      return dev;
    }
    public DataFlow DeviceType { set; get; }
    public string DeviceTypeName { get { return DeviceType.ToString(); } }
    /// <summary>
    /// Leaves the device and DeviceID null, so GetDevice returns null for such an entry.
    /// </summary>
    public AudioDeviceInfo(string s)
    {
      DeviceName = s;
    }
    public System.Windows.Media.SolidColorBrush DeviceStateColor
    {
      get
      {
        switch (State)
        {
          case DeviceState.Active:
            return Brushes.Green;
          case DeviceState.Disabled:
            return Brushes.Gray;
          case DeviceState.NotPresent:
            return Brushes.Maroon;
          case DeviceState.Unplugged:
            return Brushes.Red;
          default:
            return Brushes.Pink;
        }
      }
    }
    public AudioDeviceInfo(MMDevice d)
    {
      dev = d;
      DeviceID = d.ID;
      DeviceName = d.FriendlyName;
      State = d.State;
      DeviceType = d.DataFlow;

    }
    /// <summary>
    /// Use this rather than the State setter, because the setter raises no change notice.
    /// </summary>
    public void SetState(DeviceState s)
    {
      State = s;
      this.OnPropertyChanged("StateName");
      this.OnPropertyChanged("DeviceStateColor");
    }
    public override string ToString()
    {
      return this.DeviceName;
    }
  }
}
