using System;
using System.IO;
using System.Xml.Serialization;

namespace DorreTor.eDocLib
{
    public static class eDocUtil
    {
        private static readonly XmlSerializer m_TemplateSerializer = new XmlSerializer(typeof(EdocTemplate));

        /// <summary>
        /// Reads an .edot template; throws on anything else.
        /// </summary>
        public static EdocTemplate LoadTemplate(Stream stream)
        {
            EdocTemplate template = (EdocTemplate)m_TemplateSerializer.Deserialize(stream);
            if (string.IsNullOrEmpty(template.id) || template.info == null)
                throw new EDocException(EDocMessages.EMU_Template_Bad, template.id);
            if (template.properties == null)
                template.properties = new TemplateProperty[0];
            return template;
        }

        internal static byte[] SaveTemplate(EdocTemplate template)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                m_TemplateSerializer.Serialize(ms, template);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the error text to a report file in the temporary folder and returns the
        /// report's ID, which names the file.
        /// </summary>
        public static string ReportException(string text)
        {
            string id = DateTime.UtcNow.ToString("yyyyMMdd-HHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string dir = Path.Combine(Path.GetTempPath(), "eDocReports");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, id + ".txt"), text);
            return id;
        }
    }
}
