/*
 * Wraps one object for XML serialization with an XmlSerializer built once per closed generic type
 * from T. Serialize writes the held object to a string, optionally rewrapping it in a data
 * element. Deserialize reads a T back from XML text without touching the held object.
 */
using System.Xml.Serialization;
using System.IO;

namespace Org.Utils
{
    interface IXmlData
    {
        string Serialize();
    }

    public  class XmlData<T> : IXmlData
    {
        /// <summary>
        /// Built for typeof(T), so DataObject must hold a T for serialization to succeed.
        /// </summary>
        static XmlSerializer serializer = new XmlSerializer(typeof(T));

        internal object dataobject;

        public XmlData() { }

        public XmlData(T obj)
        {
            dataobject = obj;
        }

        public object DataObject
        {
            get { return dataobject; }
            set { dataobject = value; }
        }

        public string Serialize()
        {
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, dataobject);
                return writer.ToString();
            }
        }

        public string Serialize(bool todata)
        {
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, dataobject);
                string xml = writer.ToString();
                // Cuts away the XML declaration after its closing ?>, so <?xml ...?><Item/>
                // becomes <data><Item/></data>; text after the declaration is kept as is.
                return todata ? "<data>" + xml.Substring(xml.IndexOf("?>") + 2) + "</data>" : xml;
            }
        }

        public T Deserialize(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                // XML whose root element does not match T makes this call throw.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
