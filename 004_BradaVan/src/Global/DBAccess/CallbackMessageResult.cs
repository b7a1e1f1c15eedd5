/*
 * Serializable data contract for one message: its text, a display color held as a string, a key,
 * the time of the message and an integer progress value. Every member is marked IsRequired, so
 * deserialization fails when one is absent.
 */
using System;
using System.Runtime.Serialization;

namespace BradaVan.Global.DBAccess
{
    [DataContract]
    public class CallbackMessageResult
    {
        [DataMember(IsRequired = true)]
        public string Message { get; set; }

        /// <summary>
        /// What message color should be displayed
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Color { get; set; }

        [DataMember(IsRequired = true)]
        public string Key { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime MessageTime { get; set; }

        [DataMember(IsRequired = true)]
        public int Progress { get; set; }
    }
}
