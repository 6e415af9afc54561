using System.Web.Hosting;
using System.Xml;

namespace FT
{
    public class MsgManager
    {
        //Messages and culture specific names of the site, in App_Data/Messages.xml
        public static XmlDocument LoadMessages()
        {
            XmlDocument objMessages = new XmlDocument();
            objMessages.Load(HostingEnvironment.MapPath("~/App_Data/Messages.xml"));
            return objMessages;
        }

        public static string GetMsgCodeValue(string strMsgCode)
        {
            XmlNode objNode = LoadMessages().SelectSingleNode("/Messages/Msg[@Code='" + strMsgCode + "']");
            return objNode == null ? string.Empty : objNode.InnerText;
        }
    }
}
