/*
 * Loads App_Data/Messages.xml on first use into a static XmlDocument that later calls share, and
 * returns message texts by their Code attribute. ResourceManager reads culture-specific names from
 * the same document.
 */
using System.Web.Hosting;
using System.Xml;

namespace FT
{
    public class MsgManager
    {
        private static XmlDocument objMessages;

        //Messages and culture specific names of the site, in App_Data/Messages.xml, read once
        public static XmlDocument LoadMessages()
        {
            if (objMessages == null)
            {
                XmlDocument objDocument = new XmlDocument();
                objDocument.Load(HostingEnvironment.MapPath("~/App_Data/Messages.xml"));
                objMessages = objDocument;
            }
            return objMessages;
        }

        public static string GetMsgCodeValue(string strMsgCode)
        {
            XmlNode objNode = LoadMessages().SelectSingleNode("/Messages/Msg[@Code='" + strMsgCode + "']");
            // An unknown code gives an empty string, never null.
            return objNode == null ? string.Empty : objNode.InnerText;
        }
    }
}
