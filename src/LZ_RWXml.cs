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

            string errMsg = "";
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load("System.xml");
                XmlNode xNode = xmldoc.GetElementsByTagName("Version").Item(0);
                errMsg = xNode["Select"].InnerText;

            }
            catch
            {
                // ignored  
            }
            return errMsg;

        }
        /// <summary>
        /// 写入
        /// </summary>
        public bool WriteXML(string temp)
        {
            bool errMsg = false;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load("System.xml");
            XmlNode xNode = xmldoc.GetElementsByTagName("Version").Item(0);
            try
            {
                xNode["Select"].InnerText = temp;
                xmldoc.Save("System.xml");
                errMsg = true;
            }
            catch
            {
                //ignored
            }

            return errMsg;
        }
        /// <summary>
        /// 读取网站版本
        /// </summary>
        /// <returns>返回网站版本号</returns>
        public string wUpdate(int temp)
        {

            string errMsg = "";
            string http = "http://upgrade.example/app/sys/";
            string TempS="";
            switch(temp)
            {
                case 1:
                    TempS="Select";
                    break;
                case 2:
                    TempS="fileList";
                    break;

            }
            try
            {

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(http+"Server.xml");
                XmlNode xNode = xmldoc.GetElementsByTagName("Version").Item(0);
                errMsg = xNode[TempS].InnerText;
                
                     
            }
            catch
            {
                //ignored
            }

            return errMsg;

        }
    }
}
