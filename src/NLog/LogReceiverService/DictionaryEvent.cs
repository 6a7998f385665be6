/*
 * Writes a non-generic dictionary as an event with the id "dictionary". WriteTo passes each entry
 * to JsonUtil.WriteString on the given XmlWriter as a key and value pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace NLog.LogReceiverService
{
    internal class DictionaryEvent : JsonEvent
    {
        private IDictionary dictionary;
        internal DictionaryEvent(IDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        internal override string EventId
        {
            get
            {
                return "dictionary";
            }
        }

        internal override void WriteTo(XmlWriter xml)
        {
            // A null dictionary writes nothing.
            if (dictionary != null)
            {
                // The enumerator is driven by hand so the finally block disposes it, if it is
                // IDisposable, even when a cast or write throws.
                IDictionaryEnumerator enumerator = dictionary.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
                        string key = (string)(entry.Key);
                        // Keys and non-null values must be strings, or the casts throw
                        // InvalidCastException; a null value is written as an empty string.
                        string value = (entry.Value == null ? string.Empty : (string)(entry.Value));
                        JsonUtil.WriteString(xml, key, value);
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }
    }
}
