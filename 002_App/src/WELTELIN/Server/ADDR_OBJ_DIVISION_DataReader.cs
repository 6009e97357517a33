using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each ITEMS row of the division file as three fields, read by ordinal 0 to 2 through GetValue.
    /// </summary>
    public class ADDR_OBJ_DIVISION_DataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "ITEMS";

        //Количество полей для построкового отображения
        const int FieldCount = 3;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ADDR_OBJ_DIVISION_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {
            switch (i)
            {
                //ID
                case 0:
                    return long.Parse(CurrentElement.Attribute("ID").Value);
                //PARENTID
                case 1:
                    return long.Parse(CurrentElement.Attribute("PARENTID").Value);
                //CHILDID
                case 2:
                    return long.Parse(CurrentElement.Attribute("CHILDID").Value);
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
