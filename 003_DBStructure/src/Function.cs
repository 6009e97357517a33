/*
 * Stores a database function as its name plus its full source text, serialised as a Function
 * element with the text in a CDATA child. Parsing reads that text back from the first child node,
 * and equality needs both name and text to match.
 */
using System.Xml;

namespace DBStructure
{
    public class Function : DBObject
    {
	    public string Text;

	    public const string TagatText = "Text";
	    public const string TagFunction = "Function";

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="funcNode">XML описание функции</param>
        /// <returns>Новый DBFunction</returns>
        public static new Function CreateFromXmlNode(XmlNode funcNode)
        {
            if (funcNode != null && funcNode.Name == TagFunction)
            {
                Function result = new Function();
                result.Name = GetNodeAttributeValue(funcNode, NameStr);
                // The element must have at least one child, and that first child's InnerText is
                // taken as the whole function body.
                result.Text = funcNode.ChildNodes[0].InnerText;

                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TagFunction;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagFunction);
            AppendXmlAttribute(result, NameStr, Name);
            AppendCDATANode(result, TagatText, Text);
            
            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            Function typedObj = (Function)obj;
            return Name == typedObj.Name && Text == typedObj.Text;
        }

        #endregion
    }
}
