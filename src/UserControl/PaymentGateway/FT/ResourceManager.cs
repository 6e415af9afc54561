/*
 * Returns the attribute named after the current UI culture, such as en-US, from the Name element
 * whose Key matches; the key itself comes back when the element or that attribute is missing.
 */
using System.Globalization;
using System.Xml;

namespace FT
{
    public class ResourceManager
    {
        public static string GetCultureSpecificNames(string strName)
        {
            XmlElement objNode = (XmlElement)MsgManager.LoadMessages().SelectSingleNode("/Messages/Name[@Key='" + strName + "']");
            string strCulture = CultureInfo.CurrentUICulture.Name;
            return objNode != null && objNode.HasAttribute(strCulture) ? objNode.GetAttribute(strCulture) : strName;
        }
    }
}
