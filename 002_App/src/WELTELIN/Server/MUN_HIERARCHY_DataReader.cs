/*
 * Reads each hierarchy row of an XML source as nine columns taken from attributes of the base
 * class's CurrentElement. The constructor gives XmlDataReader the row tag and column count, and
 * GetValue converts one attribute per index. It returns required int IDs, an optional parent ID as
 * a boxed int or null, text as is, three optional dates and a flag that defaults to false.
 * Malformed numbers, dates or flags throw from GetValue, since nothing here catches parse errors.
 */
using System;
using System.Xml;


namespace WELTELIN.Server
{
    public class MUN_HIERARCHY_DataReader : XmlDataReader
    {
        const string XmlTagRow = "ITEMS";

        /// <summary>
        /// Must match the cases 0 to 8 handled by GetValue.
        /// </summary>
        const int FieldCount = 9;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public MUN_HIERARCHY_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {

            switch (i) {
               //ID
                case 0:
                    // ID and OBJECTID are read without a null check; if Attribute returns null,
                    // the .Value access throws.
                    return int.Parse(CurrentElement.Attribute("ID").Value);
               //OBJECTID
                case 1:
                    return int.Parse(CurrentElement.Attribute("OBJECTID").Value);
               //PARENTOBJID
                case 2:
                    // PARENTOBJID="15" gives boxed 15; when the attribute is absent the column is
                    // null, which is how a row without a parent comes out.
                    var parentObjId = CurrentElement.Attribute("PARENTOBJID")?.Value;
                    if (parentObjId != null)
                        return int.Parse(parentObjId);
                    return null;
               //OKTMO
                case 3:
                    // OKTMO stays a string, so leading zeros in the code are kept.
                    return CurrentElement.Attribute("OKTMO")?.Value;
               //UPDATEDATE
                case 4:
                    var updateDate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    // DateTime.Parse follows the current culture; absence yields null.
                    if (updateDate != null)
                        return DateTime.Parse(updateDate);
                    return null;
               //STARTDATE
                case 5:
                    var startDate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startDate != null)
                        return DateTime.Parse(startDate);
                    return null;
               //ENDDATE
                case 6:
                    var endDate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (endDate != null)
                        return DateTime.Parse(endDate);
                    return null;
               //ISACTIVE
                case 7:
                    var isActive = CurrentElement.Attribute("ISACTIVE")?.Value;
                    if (isActive != null)
                    {
                        // Exact, case-sensitive matches; anything else goes to bool.Parse, which
                        // accepts "True" but throws FormatException on "yes".
                        if (isActive == "1" || isActive == "true")
                            return true;

                        if (isActive == "0" || isActive == "false")
                            return false;

                        return bool.Parse(isActive);
                    }
                    // A missing flag reads as false.
                    return false;
                //PATH
                case 8:
                    // PATH is returned as raw text, with no splitting or checking here.
                    return CurrentElement.Attribute("PATH")?.Value;
                default:
                    // Indexes outside 0 to 8 throw NotImplementedException.
                    throw new System.NotImplementedException();

            }
            
        }
    }
}
