/*
 * Represents a database schema identified only by its name, stored as the Name attribute of a
 * Schema element. CreateFromXmlNode and GetXmlNode round-trip that one attribute, and
 * IsObjectEquals compares names.
 */
using System.Xml;

namespace DBStructure
{
    /// <summary>
    /// Схема
    /// </summary>
    public class Schema : DBObject
    {
        public Schema(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="schemaNode">XML описание схемы</param>
        /// <returns>Новая Schema</returns>
        public static new Schema CreateFromXmlNode(XmlNode schemaNode)
        {
            // The element name is a literal here, in GetTypeName and in GetXmlNode, so all three
            // must change together.
            if (schemaNode != null && schemaNode.Name == "Schema")
            {
                Schema schema = new Schema(GetNodeAttributeValue(schemaNode, NameStr));
                return schema;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return "Schema";
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement("Schema");
            AppendXmlAttribute(result, NameStr, Name);

            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            Schema schema = (Schema) obj;
            if (Name == schema.Name)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
