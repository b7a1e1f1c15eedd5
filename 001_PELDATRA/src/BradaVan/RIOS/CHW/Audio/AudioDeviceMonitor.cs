/*
 * Keeps lists of the system's active audio endpoints and relays Core Audio endpoint notifications
 * to subscribers on the thread that created the monitor. Create it on the thread whose
 * SynchronizationContext should receive events, then call Start, which registers for notifications
 * and fills DeviceList, CaptureDevices and RenderDevices; Stop unregisters. Each callback reads
 * the device name, then FireEvent either runs SyncEvent at once on the creating thread or posts it
 * to the captured context. SyncEvent updates the matching DeviceList entry and raises the public
 * event for that event kind. Only EnumDevices rebuilds the lists.
 */
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using System;
using System.Threading;
using BradaVan.Global.Tools;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHW.Audio
{
  public class AudioDeviceMonitor : IMMNotificationClient
  {
    private MMDeviceEnumerator deviceEnum =
            new MMDeviceEnumerator();
    /// <summary>
    /// One shared placeholder is put first in both CaptureDevices and RenderDevices, so index 0 of
    /// each means no device. It is not in DeviceList, so GetDeviceById never returns it.
    /// </summary>
    private AudioDeviceInfo UnusedDevice =
            new AudioDeviceInfo("-- Unused --");
    public  ObservableCollection<AudioDeviceInfo> DeviceList = new ObservableCollection<AudioDeviceInfo>();
    /// <summary>
    /// Device List of Capture Devices, microphones
    /// </summary>
    public  ObservableCollection<AudioDeviceInfo> CaptureDevices = new ObservableCollection<AudioDeviceInfo>();
    /// <summary>
    /// Device List of Render Devices, speakers
    /// </summary>
    public  ObservableCollection<AudioDeviceInfo> RenderDevices = new ObservableCollection<AudioDeviceInfo>();


    public delegate void DOnAudioDeviceStateChanged(string deviceID, DeviceState state,string deviceName);
    public delegate void DOnAudioDeviceAdded(string deviceID);
    public delegate void DOnAudioDeviceRemoved(string deviceID);
    public delegate void DOnAudioDefaultDeviceChanged(string deviceID);

    public event DOnAudioDeviceStateChanged OnAudioDeviceStateChanged;
    public event DOnAudioDeviceAdded OnAudioDeviceAdded;
    public event DOnAudioDeviceRemoved OnAudioDeviceRemoved;
    public event DOnAudioDefaultDeviceChanged OnAudioDefaultDeviceChanged;
    private SynchronizationContext _MainContext = null;
    private int _MainThreadId;
    private enum AudioDeviceEvent { Event_StateChanged, Event_DefaultChanged, Event_DeviceAdded, Event_DeviceRemoved}

    public Control _control;
    public AudioDeviceMonitor() 
    {
      // Captured here so that events raised on other threads can be posted back to this thread,
      // which needs a SynchronizationContext, such as a UI thread.
      _MainContext = SynchronizationContext.Current;
      _MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
    }
    public void Start()
    {
      deviceEnum.RegisterEndpointNotificationCallback(this);
      EnumDevices();
    }
    public void Stop()
    {
      deviceEnum.UnregisterEndpointNotificationCallback(this);
    }

    /// <summary>
    /// Returns a list index, so "-- Unused --" gives 0 and an unknown name gives -1. With duplicate
    /// names, the first match wins.
    /// </summary>
    public int GetCaptureDeviceByName(string name)
    {
      for (int i = 0; i < CaptureDevices.Count; i++)
        if (CaptureDevices[i].DeviceName == name)
          return i;
      return -1;
    }
    public int GetRenderDeviceByName(string name)
    {
      for (int i = 0; i < RenderDevices.Count; i++)
        if (RenderDevices[i].DeviceName == name)
          return i;
      return -1;

    }
    /// <summary>
    /// Searches only DeviceList, which holds the devices that were active at the last EnumDevices
    /// call. Any other ID gives null.
    /// </summary>
    public AudioDeviceInfo GetDeviceById(string deviceId)
    {
      foreach (AudioDeviceInfo d in DeviceList)
        if (d.DeviceID == deviceId)
          return d;
      return null;
    }
    private void GetInputDevices()
    {
      CaptureDevices.Clear();
      CaptureDevices.Add(UnusedDevice);
      foreach (MMDevice d in deviceEnum.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active))
      {
        AudioDeviceInfo device_x = new AudioDeviceInfo(d);
        CaptureDevices.Add(device_x);
      }
     
    }
    private void GetOutputDevices()
    {
      RenderDevices.Clear();
      RenderDevices.Add(UnusedDevice);
      foreach (MMDevice d in deviceEnum.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active))
      {
        AudioDeviceInfo device_x = new AudioDeviceInfo(d);

        RenderDevices.Add(device_x);
      }
     
    }
    private void GetAllDevices()
    {
      DeviceList.Clear();
      foreach (MMDevice d in deviceEnum.EnumerateAudioEndPoints(DataFlow.All, DeviceState.Active))
      {
        AudioDeviceInfo device_x = new AudioDeviceInfo(d);
        DeviceList.Add(device_x);
      }
    }
    /// <summary>
    /// Each call replaces every entry with new AudioDeviceInfo objects, so entries taken earlier no
    /// longer get SetState updates.
    /// </summary>
    public void EnumDevices()
    {
      GetAllDevices();
      GetInputDevices();
      GetOutputDevices();
    }

    /// <summary>
    /// flow and role are accepted but not passed on. A call already on the creating thread runs at
    /// once instead of being queued.
    /// </summary>
    private void FireEvent(string deviceId, AudioDeviceEvent evt,
            DataFlow flow, Role role,DeviceState state,string deviceName)
    {
      if (System.Threading.Thread.CurrentThread.ManagedThreadId == _MainThreadId)
      {
       
          SyncEvent(deviceId, evt, state, deviceName);
        
        return;
      }
      _MainContext.Post(x => SyncEvent(deviceId, evt, state,deviceName),null);
    }
    private void SyncEvent(string deviceID, AudioDeviceEvent evt, DeviceState state,string deviceName)
    {
      Console.WriteLine("Event on Device: " + deviceID);
      // The state is set before the event is raised, so handlers already see it in DeviceList. A
      // device missing from DeviceList, such as a newly added one, only gets the event.
      AudioDeviceInfo info = GetDeviceById(deviceID);
      if (info != null)
        info.SetState(state);
      switch (evt)
      {
        case AudioDeviceEvent.Event_StateChanged:
          if (OnAudioDeviceStateChanged != null)
            OnAudioDeviceStateChanged(deviceID, state,deviceName);
          break;
        case AudioDeviceEvent.Event_DeviceAdded:
          if (OnAudioDeviceAdded != null)
            OnAudioDeviceAdded(deviceID);
          break;
        case AudioDeviceEvent.Event_DeviceRemoved:
          if (OnAudioDeviceRemoved != null)
            OnAudioDeviceRemoved(deviceID);
          break;
        case AudioDeviceEvent.Event_DefaultChanged:
          if (OnAudioDefaultDeviceChanged != null)
            OnAudioDefaultDeviceChanged(deviceID);
          break;
        default:
          Console.WriteLine("Not Now");
          break;
      }
    }
    /// <summary>
    /// Any exception in the inner block, including one from FireEvent, is logged. It is then
    /// followed by a NotPresent event carrying whatever name was read, which may be empty.
    /// </summary>
    public void OnDeviceStateChanged(string deviceId, DeviceState newState)
    {

      try
      {
        bool bUnPlugged = false;
        string sDeviceName = "";
        try
        {
          MMDevice dev = deviceEnum.GetDevice(deviceId);
          sDeviceName = dev.DeviceFriendlyName;

          FireEvent(deviceId, AudioDeviceEvent.Event_StateChanged,
                               DataFlow.All, Role.Communications, newState, dev.DeviceFriendlyName);
        }
        catch (Exception ex)
        {
          Log.WriteException("AudioDevMonitor", ex);
          bUnPlugged = true;
        }
        if (bUnPlugged)
          FireEvent(deviceId, AudioDeviceEvent.Event_StateChanged,
                               DataFlow.All, Role.Communications, DeviceState.NotPresent, sDeviceName);


      }
      catch (Exception ex)
      {
        Log.WriteException("AudioMonitor", ex);
      }
    }
    /// <summary>
    /// If the device can't be read, the failure is logged and no event fires.
    /// </summary>
    public void OnDeviceAdded(string deviceId)
    {

      try
      {
        MMDevice dev = deviceEnum.GetDevice(deviceId);
        FireEvent(deviceId, AudioDeviceEvent.Event_DeviceAdded, DataFlow.All, Role.Communications, DeviceState.Active, dev.DeviceFriendlyName);
      }
      catch (Exception ex)
      {
        Log.WriteException("AudioMonitor", ex);
      }
    }
    /// <summary>
    /// The device is looked up only for its name; if that fails, no removal event is raised.
    /// </summary>
    public void OnDeviceRemoved(string deviceId)
    {
      try
      {
        MMDevice dev = deviceEnum.GetDevice(deviceId);
        FireEvent(deviceId, AudioDeviceEvent.Event_DeviceRemoved, DataFlow.All, Role.Communications, DeviceState.NotPresent, dev.DeviceFriendlyName);
        Console.WriteLine(
                    String.Format("OnDevice Removed : {0} ",
                    deviceId));
      }
      catch (Exception ex)
      {
        Console.WriteLine("Error is: " + ex.Message);

      }

    }
    /// <summary>
    /// Sent as Event_StateChanged with state Active, so it reaches OnAudioDeviceStateChanged
    /// handlers and marks the device Active in DeviceList. A null ID fires nothing.
    /// </summary>
    public void OnDefaultDeviceChanged(DataFlow flow, Role role,
            string deviceId)
    {

      try
      {
        if (deviceId != null)
        {
          Console.WriteLine("Device ID is not Null!!!");
          MMDevice dev = deviceEnum.GetDevice(deviceId);
          FireEvent(deviceId, AudioDeviceEvent.Event_StateChanged,
                               flow, role, DeviceState.Active, dev.DeviceFriendlyName);
        }
        else
        {
          Console.WriteLine("Device ID is Null!!!");
        }
      }
      catch (Exception e)
      {
        Console.WriteLine("Exception arrised: " + e.Message);
      }
      Console.WriteLine(
                String.Format("OnDefaultDeviceChanged: {0} - Flow: {1} Role: {2}",
                deviceId, flow.ToString(), role.ToString()));
    }

    /// <summary>
    /// Property changes raise no event.
    /// </summary>
    public void OnPropertyValueChanged(string deviceId, PropertyKey key)
    {
    }
  }
}
