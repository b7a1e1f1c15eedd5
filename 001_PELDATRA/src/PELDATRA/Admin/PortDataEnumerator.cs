/*
 * Turns one port right into a row of per-port flags for editing. The constructor stores the chosen
 * PortRightBits value, takes a display label for it, and reads that right from each
 * PortPermissions entry, in list order, into IsAllowed. SetPermissionOnPort goes the other way: it
 * copies an edited flag back into the matching property of a PortPermissions object, choosing the
 * slot by that object's PortIndex. GetPermissionForPort, SetPermissionOnPort and GetPermissionName
 * all switch on the same RightBit, so each right maps to one property and one label in three
 * places, and a new right has to be added to all three. PortDataEnumerator has no members.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PELDATRA.Admin
{
    public class PortRightsData
    {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. The null check skips the call when nothing
        /// is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(
            string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        // Port Rights Fields
        public ObservableCollection<bool> IsAllowed { get; set; }

        /// <summary>
        /// Label for RightBit, set once in the constructor. Assigning RightBit later does not
        /// refresh it.
        /// </summary>
        public string AuthName { get; set; }
        /// <summary>
        /// The single right this row describes. It chooses the branch in every switch below.
        /// </summary>
        public bradavan.rios.udb.PortRightBits RightBit;

        /// <summary>
        /// Builds the row in PPList order, so entry i of IsAllowed holds this right for PPList[i].
        /// An empty PPList gives an empty IsAllowed.
        /// </summary>
        public PortRightsData(bradavan.rios.udb.PortRightBits pab, List<bradavan.rios.udb.PortPermissions> PPList)
        {
            this.RightBit = pab;
            // Must exist before the loop below adds to it.
            IsAllowed = new ObservableCollection<bool>();
            // RightBit is already set at this point, because the label is chosen from it.
            AuthName = GetPermissionName();
            foreach (var pp in PPList)
            {
                IsAllowed.Add(GetPermissionForPort(pp));
            }
        }

        /// <summary>
        /// Reads the property of pp that matches RightBit. A RightBit value not listed here returns
        /// false, so an unknown right shows as not allowed.
        /// </summary>
        public bool GetPermissionForPort(bradavan.rios.udb.PortPermissions pp)
        {
            switch (RightBit)
            {
                case bradavan.rios.udb.PortRightBits.ChangeUCHChannel:
                    return pp.CanChangeUCHChannel;
                case bradavan.rios.udb.PortRightBits.ConfigurePort:
                    return pp.CanConfigurePort;
                case bradavan.rios.udb.PortRightBits.ControlPort:
                    return pp.CanControlPort;
                case bradavan.rios.udb.PortRightBits.GetGPS:
                    return pp.CanViewGPSFromPort;
                case bradavan.rios.udb.PortRightBits.MonitorAudio:
                    return pp.CanMonitorAudioOnPort;
                case bradavan.rios.udb.PortRightBits.ViewVideo:
                    return pp.CanViewVideoFromPort;
                case bradavan.rios.udb.PortRightBits.Alert:
                    return pp.CanSendAlertSignals;
                case bradavan.rios.udb.PortRightBits.CanTransmit:
                    return pp.CanTransmistOnPort;
                case bradavan.rios.udb.PortRightBits.Record:
                    return pp.CanRecordThisPort;
                case bradavan.rios.udb.PortRightBits.Chat:
                    return pp.CanChatWithThisPort;
                case bradavan.rios.udb.PortRightBits.LinkGroups:
                    return pp.CanMakeAndBreakGroups;
                case bradavan.rios.udb.PortRightBits.UseVoicePrompts:
                    return pp.CanUseVoicePrompts;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the edited flag back into pp. The slot is PortIndex minus one, so ports count
        /// from 1: PortIndex 3 reads IsAllowed[2], the third entry the constructor added. The value
        /// lands on the right port only if the constructor's list was ordered by PortIndex starting
        /// at 1. A PortIndex of 0, or one above IsAllowed.Count, throws
        /// ArgumentOutOfRangeException. An unlisted RightBit changes nothing.
        /// </summary>
        public void SetPermissionOnPort(bradavan.rios.udb.PortPermissions pp)
        {
            switch (RightBit)
            {
                case bradavan.rios.udb.PortRightBits.ChangeUCHChannel:
                    pp.CanChangeUCHChannel = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.ConfigurePort:
                    pp.CanConfigurePort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.ControlPort:
                    pp.CanControlPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.GetGPS:
                    pp.CanViewGPSFromPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.MonitorAudio:
                    pp.CanMonitorAudioOnPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.ViewVideo:
                    pp.CanViewVideoFromPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.Alert:
                    pp.CanSendAlertSignals = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.CanTransmit:
                    pp.CanTransmistOnPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.Record:
                    pp.CanRecordThisPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.Chat:
                    pp.CanChatWithThisPort = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.LinkGroups:
                    pp.CanMakeAndBreakGroups = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                case bradavan.rios.udb.PortRightBits.UseVoicePrompts:
                    pp.CanUseVoicePrompts = IsAllowed[(int)pp.PortIndex - 1];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns a fixed label for each known right. Any other value falls back to the enum
        /// member's own name through ToString, so every right still gets some label.
        /// </summary>
        public string GetPermissionName()
        {
            switch (RightBit)
            {
                case bradavan.rios.udb.PortRightBits.ChangeUCHChannel:
                    return "Can Change UCH Channel";
                case bradavan.rios.udb.PortRightBits.ConfigurePort:
                    return "Can Configure Port";
                case bradavan.rios.udb.PortRightBits.ControlPort:
                    return "Can Control Port";
                case bradavan.rios.udb.PortRightBits.GetGPS:
                    return "Can View GPS From Port";
                case bradavan.rios.udb.PortRightBits.MonitorAudio:
                    return "Can Monitor Audio On Port";
                case bradavan.rios.udb.PortRightBits.ViewVideo:
                    return "Can View Video From Port";
                case bradavan.rios.udb.PortRightBits.Alert:
                    return "Can Send Alert Signals";
                case bradavan.rios.udb.PortRightBits.CanTransmit:
                    return "Can Transmit On Port";
                case bradavan.rios.udb.PortRightBits.Record:
                    return "Can Record This Port";
                case bradavan.rios.udb.PortRightBits.Chat:
                    return "Can Chat With This Port";
                case bradavan.rios.udb.PortRightBits.LinkGroups:
                    return "Can Make And Break Groups";
                case bradavan.rios.udb.PortRightBits.UseVoicePrompts:
                    return "Can Use Voice Prompts";
                default:
                    return RightBit.ToString();
            }
        }
    }



    public class PortDataEnumerator
    {
    }
}
