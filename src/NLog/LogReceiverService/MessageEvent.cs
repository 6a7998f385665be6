/*
 * Stores an element name and its content as an event with the id "message". WriteTo passes both
 * unchanged to JsonUtil.WriteString, without null checks.
 */
using System.Xml;

namespace NLog.LogReceiverService
{
    internal class MessageEvent : JsonEvent
    {
        private string key;
        private string value;

        internal MessageEvent(string elementName, string content)
        {
            this.key = elementName;
            this.value = content;
        }

        internal override string EventId
        {
            get
            {
                return "message";
            }
        }

        internal override void WriteTo(XmlWriter writer)
        {
            JsonUtil.WriteString(writer, key, value);
        }
    }
}
