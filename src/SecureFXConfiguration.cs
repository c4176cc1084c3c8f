/*
 * Holds the per-session settings and converts them to and from XML with one lazily created
 * `XmlSerializer`. Blank or null XML yields a configuration with the constructor defaults.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RemoteDesktopManager.AddOn.SecureFXAddOn
{
    public class SecureFXConfiguration
    {
        private static XmlSerializer serializer;

        /// <summary>
        /// These values match the `DefaultValue` attributes. `XmlSerializer` omits properties equal
        /// to their default, and an omitted element leaves the constructor value in place when read
        /// back.
        /// </summary>
        public SecureFXConfiguration()
        {
            this.OtherParameters = string.Empty;
            this.SessionName = String.Empty;
            this.SharedSessionsDirectory = string.Empty;
            this.NewTab = true;
        }

        [DefaultValue(true)]
        public bool NewTab
        {
            get;
            set;
        }

        [DefaultValue("")]
        public string OtherParameters
        {
            get;
            set;
        }

        [DefaultValue("")]
        public string SessionName
        {
            get;
            set;
        }

        [DefaultValue("")]
        public string SharedSessionsDirectory
        {
            get;
            set;
        }

        /// <summary>
        /// Created once on first use and then reused by `FromXml` and `ToXml`.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(SecureFXConfiguration));
                }
                return serializer;
            }
        }

        /// <summary>
        /// A blank string returns defaults instead of failing. The XML is read from its UTF-8
        /// bytes.
        /// </summary>
        public static SecureFXConfiguration FromXml(string parameters)
        {
            if (String.IsNullOrEmpty(parameters))
            {
                return new SecureFXConfiguration();
            }

            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(parameters))) 
            {
                return (SecureFXConfiguration)Serializer.Deserialize(memoryStream);
            }
        }
        /// <summary>
        /// Serializes into memory and decodes the bytes as UTF-8.
        /// </summary>
        public string ToXml()
        {
            using (MemoryStream memoryStream = new MemoryStream()) 
            {
                Serializer.Serialize(memoryStream, this);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }
    }
}
