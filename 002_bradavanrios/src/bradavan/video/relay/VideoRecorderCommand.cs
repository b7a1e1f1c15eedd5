using ProtoBuf;
using System.Collections.Generic;

namespace bradavan.video.relay
{
    /// <summary>
    /// A request to, or a result from, the video recording database relay.
    /// </summary>
    [ProtoContract]
    public class VideoRecorderCommand
    {
        [ProtoMember(1)] public VideoRecorderCommandCodes Command { get; set; }
        [ProtoMember(2)] public string Recording_Id { get; set; }
        [ProtoMember(3)] public List<VideoRecordingEntry> Recording_Entry { get; } = new List<VideoRecordingEntry>();
        [ProtoMember(4)] public VideoRecordingFilter Query_Filter { get; set; }
        [ProtoMember(5)] public List<string> camera_names { get; } = new List<string>();
    }

    /// <summary>
    /// One recording; the dates are FILETIME ticks, UTC.
    /// </summary>
    [ProtoContract]
    public class VideoRecordingEntry
    {
        [ProtoMember(1)] public string id { get; set; }
        [ProtoMember(2)] public string camera_name { get; set; }
        [ProtoMember(3)] public string filename { get; set; }
        [ProtoMember(4)] public ulong start_date { get; set; }
        [ProtoMember(5)] public ulong end_date { get; set; }
        [ProtoMember(6)] public string comments { get; set; }
    }

    /// <summary>
    /// The search terms of a recording query; unset dates do not restrict it.
    /// </summary>
    [ProtoContract]
    public class VideoRecordingFilter
    {
        [ProtoMember(1)] public string camera_name { get; set; }
        [ProtoMember(2)] public ulong start_date { get; set; }
        [ProtoMember(3)] public ulong end_date { get; set; }
        [ProtoMember(4)] public string comments { get; set; }
    }
}
