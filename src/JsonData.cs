/*
 * Wraps one object for JSON serialization through a single JavaScriptSerializer, shared by every
 * wrapper of each closed generic type, with raised length and nesting limits. The object comes
 * from the constructor or DataObject. Serialize can nest the output under a data key, while
 * Deserialize uses the same serializer and ignores the held object.
 */
using System.Text;
using System.Web.Script.Serialization;

namespace Org.Utils
{
    interface IJsonData
    {
        string Serialize();
    }

    public class JsonData<T> : IJsonData
    {
        /// <summary>
        /// Static, so these settings hold for all wrappers of one T; nesting deeper than 100 levels
        /// makes serialization throw.
        /// </summary>
        static JavaScriptSerializer serializer = new JavaScriptSerializer()
        {
            MaxJsonLength = int.MaxValue,
            RecursionLimit = 100
        };

        internal object dataobject;

        public JsonData() { }

        public JsonData(T obj)
        {
            dataobject = obj;
        }

        /// <summary>
        /// The property is typed object, so it accepts values that are not a T.
        /// </summary>
        public object DataObject
        {
            get { return dataobject; }
            set { dataobject = value; }
        }

        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            serializer.Serialize(dataobject, sb);
            return sb.ToString();
        }

        public string Serialize(bool todata)
        {
            StringBuilder sb = new StringBuilder();
            serializer.Serialize(dataobject, sb);

            // With todata set, an array [1,2] becomes { "data":[1,2] }.
            return todata ? ("{ \"data\":" + sb.ToString() + " }") : sb.ToString();
        }

        public T Deserialize(string json)
        {
            return (T)serializer.Deserialize(json, typeof(T));
        }
    }
}
