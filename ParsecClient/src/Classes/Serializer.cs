using System.IO;
using System.Xml.Serialization;

namespace ParsecClient.Classes
{
    /// <summary>
    /// Turns settings and archive objects into XML text and back.
    /// </summary>
    public static class Serializer
    {
        public static string Serialize<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Text that cannot be read throws, unless ignoreErrors is set, which gives default(T)
        /// instead.
        /// </summary>
        public static T Deserialize<T>(string xml, bool ignoreErrors)
        {
            try
            {
                using (var reader = new StringReader(xml))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch
            {
                if (!ignoreErrors)
                {
                    throw;
                }
                return default(T);
            }
        }
    }
}
