using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each Steads row as 22 fields. GUIDs are parsed, while dates and codes stay as raw
    /// strings.
    /// </summary>
    public class SteadDataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "Steads";

        //Количество полей для построкового отображения
        const int FieldCount = 22;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public SteadDataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {

            switch (i)
            {
                //Уникальный глобальный идентификатор участка
                case 0:
                    // STEADGUID is the only required field. If it is missing this throws
                    // NullReferenceException, and a malformed value throws FormatException.
                    return Guid.Parse(CurrentElement.Attribute("STEADGUID").Value);
                //Номер участка
                case 1:
                    return CurrentElement.Attribute("NUMBER")?.Value;

                //Код региона
                case 2:
                    // Codes stay strings, so leading zeros in region, postal and tax office codes
                    // are kept.
                    return CurrentElement.Attribute("REGIONCODE")?.Value;

                //Почтовый индекс
                case 3:
                    return CurrentElement.Attribute("POSTALCODE")?.Value;

                //Код ИФНС ФЛ
                case 4:
                    return CurrentElement.Attribute("IFNSFL")?.Value;

                //Код территориального участка ИФНС ФЛ
                case 5:
                    return CurrentElement.Attribute("TERRIFNSFL")?.Value;

                //Код территориального участка ИФНС ЮЛ
                case 6:
                    return CurrentElement.Attribute("TERRIFNSUL")?.Value;

                //Код ОКАТО
                case 7:
                    return CurrentElement.Attribute("OKATO")?.Value;

                //Дата обновления
                case 8:
                    // Unlike the other readers, UPDATEDATE, STARTDATE and ENDDATE are returned as
                    // text, not DateTime.
                    return CurrentElement.Attribute("UPDATEDATE")?.Value;

                //Уникальный глобальный идентификатор родительского элемента
                case 9:
                    // Optional GUIDs yield null when absent and a boxed Guid otherwise. An empty
                    // or malformed value still throws FormatException.
                    var parentguid = CurrentElement.Attribute("PARENTGUID")?.Value;
                    return parentguid == null ? null : Guid.Parse(parentguid);

                //Глобальный уникальный идентификатор записи(ключ)
                case 10:
                    var steadId = CurrentElement.Attribute("STEADID")?.Value;
                    return steadId == null ? null : Guid.Parse(steadId);

                //Идентификатор записи связывания с предыдущей исторической записью
                case 11:
                    var prevId = CurrentElement.Attribute("PREVID")?.Value;
                    return prevId == null ? null : Guid.Parse(prevId);

                //Статус действия
                case 12:
                    return CurrentElement.Attribute("OPERSTATUS")?.Value;

                //Начало действия записи
                case 13:
                    return CurrentElement.Attribute("STARTDATE")?.Value;

                //Окончание действия записи
                case 14:
                    return CurrentElement.Attribute("ENDDATE")?.Value;

                //Идентификатор записи связывания с последующей исторической записью
                case 15:
                    var nextId = CurrentElement.Attribute("NEXTID")?.Value;
                    return nextId == null ? null : Guid.Parse(nextId);

                //OKTMO
                case 16:
                    return CurrentElement.Attribute("OKTMO")?.Value;

                //LIVESTATUS
                case 17:
                    return CurrentElement.Attribute("LIVESTATUS")?.Value;

                //Кадастровый номер
                case 18:
                    return CurrentElement.Attribute("CADNUM")?.Value;

                //Тип деления
                case 19:
                    return CurrentElement.Attribute("DIVTYPE")?.Value;

                //ID норматива
                case 20:
                    var normdoc = CurrentElement.Attribute("NORMDOC")?.Value;
                    return normdoc == null ? null : Guid.Parse(normdoc);

                //Код ИФНС ЮЛ
                case 21:
                    // IFNSUL sits at the end, at index 21, not beside IFNSFL at 4. Ordinal
                    // mappings must follow the case numbers.
                    return CurrentElement.Attribute("IFNSUL")?.Value;

                // Any ordinal outside 0 to 21 throws here.
                default:
                    throw new System.NotImplementedException();

            }

        }
    }
}
