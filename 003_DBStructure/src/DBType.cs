/*
 * Holds a user-defined type as a name, a base type and an integer AllowNulls flag.
 * CreateFromXmlNode fills these from the attributes of an element named by TypeStr, GetXmlNode
 * writes the same three attributes back, and IsObjectEquals compares all three.
 */
using System.Xml;

namespace DBStructure
{
    /// <summary>
    /// Тип
    /// </summary>
    public class DBType : DBObject
    {
	    // Типы полей
	    public int AllowNulls = 0;
	    public string BaseType;
    	
	    // Тэги
	    public const string TagatAllowNulls = "AllowNulls";
	    public const string TagatBaseType = "BaseType";

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="typeNode">XML описание типа</param>
        /// <returns>Новый DBType</returns>
        public static new DBType CreateFromXmlNode(XmlNode typeNode)
        {
            // Null or any other element name gives null rather than an exception, so callers can
            // pass arbitrary child nodes and skip the nulls.
            if (typeNode != null && typeNode.Name == TypeStr)
            {
                DBType result = new DBType();
                result.Name = GetNodeAttributeValue(typeNode, NameStr);
                result.BaseType = GetNodeAttributeValue(typeNode, TagatBaseType);
                string allowNulls = GetNodeAttributeValue(typeNode, TagatAllowNulls);
                // AllowNulls is optional: a null or empty value keeps the default 0, while
                // non-numeric text makes int.Parse throw.
                if (allowNulls != null && allowNulls.Length > 0)
                    result.AllowNulls = int.Parse(allowNulls);

                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TypeStr;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TypeStr);
            AppendXmlAttribute(result, NameStr, Name);
            AppendXmlAttribute(result, TagatBaseType, BaseType);
            AppendXmlAttribute(result, TagatAllowNulls, AllowNulls);

            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            // The cast assumes obj is a DBType; any other DBObject subtype throws
            // InvalidCastException.
            DBType type = (DBType) obj;
            return Name == type.Name && BaseType == type.BaseType && AllowNulls == type.AllowNulls;
        }

        #endregion
    }
}
