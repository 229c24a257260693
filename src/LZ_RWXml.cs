/*
 * Reads and writes version data kept in XML. The local version is the Select child of the first
 * Version element in System.xml, which is loaded from the working directory. The server's version
 * and file list sit in the same element of Server.xml under a fixed server address. ReadVer and
 * wUpdate swallow every error and return an empty string, so callers treat "" as a failed read.
 * WriteXML overwrites the local Select value and saves the file.
 */
using System;
using System.Xml;
using System.Windows.Forms;
namespace Update
{
    public class LZ_RWXml
    {
       
        /// <summary>
        /// 读取本地版本
        /// </summary>
        /// <returns>返回本地版本号</returns>
        public string ReadVer()
        {

            string ver = "";
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load("System.xml");
                XmlNode xNode = xmldoc.GetElementsByTagName("Version").Item(0);
                // If Version or Select is missing, the lookup yields null and the resulting
                // exception is caught, so the method returns "".
                ver = xNode["Select"].InnerText;

            }
            catch
            {
                // ignored  
            }
            return ver;

        }
        /// <summary>
        /// 写入
        /// </summary>
        public bool WriteXML(string ver)
        {
            bool IsSaved = false;
            XmlDocument xmldoc = new XmlDocument();
            // Loading and the element lookup sit outside the try, so a missing or malformed
            // System.xml throws to the caller instead of returning false.
            xmldoc.Load("System.xml");
            XmlNode xNode = xmldoc.GetElementsByTagName("Version").Item(0);
            try
            {
                xNode["Select"].InnerText = ver;
                xmldoc.Save("System.xml");
                IsSaved = true;
            }
            catch
            {
                //ignored
            }

            return IsSaved;
        }
        /// <summary>
        /// 读取网站版本
        /// </summary>
        /// <returns>返回网站版本号</returns>
        public string wUpdate(int node)
        {

            string value = "";
            string http = "http://upgrade.example/app/sys/";
            string nodeName="";
            // Node 1 selects the version text and node 2 the file list. Any other value leaves
            // nodeName empty, so no child matches and the method returns "".
            switch(node)
            {
                case 1:
                    nodeName="Select";
                    break;
                case 2:
                    nodeName="fileList";
                    break;

            }
            try
            {

                XmlDocument xmldoc = new XmlDocument();
                // A null resolver stops the document from fetching external resources, such as a
                // DTD it references.
                xmldoc.XmlResolver = null;
                xmldoc.Load(http+"Server.xml");
                XmlNode xNode = xmldoc.GetElementsByTagName("Version").Item(0);
                value = xNode[nodeName].InnerText;
                
                     
            }
            catch
            {
                //ignored
            }

            return value;

        }
    }
}
