/*
 * Keeps a stored procedure as a name and its full source text. It is written as a StoredProcedure
 * element with the text in a CDATA child and read back from the element's first child. Two
 * procedures are equal only when name and text match exactly.
 */
using System.Xml;

namespace DBStructure
{
    public class StoredProcedure : DBObject
    {
	    public string Text;

	    public const string TagatText = "Text";
	    public const string TagStoredProcedure = "StoredProcedure";

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="spNode">XML описание хранимой процедуры</param>
        /// <returns>Новый DBStoredProcedure</returns>
        public static new StoredProcedure CreateFromXmlNode(XmlNode spNode)
        {
            if (spNode != null && spNode.Name == TagStoredProcedure)
            {
                StoredProcedure result = new StoredProcedure();
                result.Name = GetNodeAttributeValue(spNode, NameStr);
                // At least one child node must exist; its InnerText becomes Text, matching the
                // CDATA node GetXmlNode appends.
                result.Text = spNode.ChildNodes[0].InnerText;
                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TagStoredProcedure;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagStoredProcedure);
            AppendXmlAttribute(result, NameStr, Name);
            AppendCDATANode(result, TagatText, Text);
            
            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            StoredProcedure typedObj = (StoredProcedure)obj;
            return Name == typedObj.Name && Text == typedObj.Text;
        }

        #endregion
    }
}
