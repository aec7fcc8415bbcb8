/*
 * A Dictionary that can also be written to and read back from XML through IXmlSerializable. Each
 * entry becomes an item element holding the key element and then the value element. ReadXml and
 * WriteXml each build one XmlSerializer for TKey and one for TValue.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Data
{
    [Serializable]
	public class XDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		public XDictionary() {
		}

		public System.Xml.Schema.XmlSchema GetSchema() {
			return null;
		}

		/// <summary>
		/// A missing key is first added with default(TValue), so a lookup of an absent key grows
		/// the dictionary; for an int value it returns 0 and Count rises by one.
		/// </summary>
		public TValue GetSafe(TKey key) {
			if (!this.ContainsKey(key))
                this.Add(key, default(TValue));

			return this[key];
		}

		public void ReadXml(System.Xml.XmlReader reader) {
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			// A self-closing element has no content and no end tag, so nothing may be read after
			// the single Read.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();

			if (wasEmpty)
				return;

			while (reader.NodeType != System.Xml.XmlNodeType.EndElement) {
				reader.ReadStartElement("item");
				
				TKey key = ReadElement<TKey>(reader, keySerializer);
				TValue value = ReadElement<TValue>(reader, valueSerializer);
				
				// Add throws on a repeated key, so duplicate items in the XML make the read fail.
				this.Add(key, value);
				
				reader.ReadEndElement();
				// MoveToContent skips whitespace between items, so the loop test sees either the
				// next item or the closing element.
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}

		public void WriteXml(System.Xml.XmlWriter writer) {
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			// Only the items are written; the enclosing element belongs to the caller, while
			// ReadXml consumes its own start and end tags.
			foreach (TKey key in this.Keys) {
				writer.WriteStartElement("item");
				
				WriteElement<TKey>(key, writer, keySerializer);
				WriteElement<TValue>(this[key], writer, valueSerializer);
				
				writer.WriteEndElement();
			}
		}

		private static T ReadElement<T>(System.Xml.XmlReader reader, System.Xml.Serialization.XmlSerializer serializer) {
			
			return (T)serializer.Deserialize(reader);
		}
		
		private static void WriteElement<T>(T value, System.Xml.XmlWriter writer, System.Xml.Serialization.XmlSerializer serializer) {
			serializer.Serialize(writer, value);
		}
	}
}
