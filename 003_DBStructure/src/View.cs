/*
 * Keeps a view definition as a name and its source text, written as a View element with the text
 * in a CDATA child and parsed back from the first child node. Equality requires identical name and
 * text.
 */
using System.Xml;

namespace DBStructure
{
    public class View : DBObject
    {
	    public string Text;

	    public const string TagatText = "Text";
	    public const string TagView = "View";

        public static new View CreateFromXmlNode(XmlNode viewNode)
        {
            if (viewNode != null && viewNode.Name == TagView)
            {
                View result = new View();
                result.Name = GetNodeAttributeValue(viewNode, NameStr);
                // The element needs at least one child node, and its InnerText becomes Text.
                result.Text = viewNode.ChildNodes[0].InnerText;
                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TagView;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagView);
            AppendXmlAttribute(result, NameStr, Name);
            AppendCDATANode(result, TagatText, Text);
            
            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            View typedObj = (View)obj;
            return Name == typedObj.Name && Text == typedObj.Text;
        }
        #endregion
    }
}
