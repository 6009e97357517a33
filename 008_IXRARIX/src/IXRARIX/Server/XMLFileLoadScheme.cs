using System;
using System.Xml.Linq;

namespace IXRARIX.Server
{
    /// <summary>
    /// Схема загрузки xml-файла в БД (построчная загрузка или BULK-загрузка)
    /// </summary>
    internal class XMLFileLoadScheme : FileLoadScheme
    {
        /// <summary>
        /// XSD-схема согласно которой должен быть сформирован прогружаемый файл
        /// </summary>
        public string XsdSchemeName { get; }

        /// <summary>
        /// XML-схема загрузки xml-файла в БД в виде строки, при условии если не используется XmlToDBSchemePath
        /// </summary>
        public string XmlToDBSchemeName { get; }

        /// <summary>
        /// XML-схема загрузки xml-файла в БД в виде полного пути файла схемы, при условии если не используется XmlToDBScheme
        /// </summary>
        public string XmlToDBSchemePath { get; }

        /// <summary>
        /// Имя хранимой процедуры для загрузки файла
        /// </summary>
        public string StoredProcedure { get; }

        /// <summary>
        /// Путь к XSD-схеме согласно которой должен быть сформирован прогружаемый файл
        /// </summary>
        public string XsdSchemePath { get; }

        /// <summary>
        /// Является ли данный файл обязательным
        /// </summary>
        public bool IsRequired { get; }

        /// <summary>
        /// Фабричный метод создает схему xml-файла в БД
        /// </summary>
        /// <param name="fileLoadSchemeXml">Узел с информацией о загружаемом файле</param>
        /// <param name="loadScheme">Ссылка на схему загрузки</param>
        public XMLFileLoadScheme(XElement fileLoadSchemeXml, LoadScheme loadScheme)
        {
            // Version stays null when absent. LoadScheme then treats the file as unversioned, and
            // a version must be set on the package scheme.
            RegexPattern = fileLoadSchemeXml.Attribute("pattern")?.Value.Trim();
            Version = fileLoadSchemeXml.Attribute("version")?.Value.ToLower().Trim();
            XsdSchemeName = fileLoadSchemeXml.Attribute("schema")?.Value.ToLower().Trim();

            XmlToDBSchemeName = fileLoadSchemeXml.Attribute("loadschema")?.Value.ToLower().Trim();

            if (string.IsNullOrEmpty(RegexPattern) || string.IsNullOrEmpty(XsdSchemeName))
                throw new Exception("Для XML-схемы загрузки файла не указан шаблон или xsd-схема");

            // Bulk loading reads its mapping from a loadschema file, so that attribute is required
            // then.
            if (loadScheme.IsBulk && string.IsNullOrEmpty(XmlToDBSchemeName))
                throw new Exception("Для Bulk XML-схемы загрузки не указан файл конфигурации bulk-загрузки");

            string isMain = fileLoadSchemeXml.Attribute("IsMain")?.Value.ToLower();
            // Only "true", in any case, sets the flag. A missing attribute or any other value
            // gives false.
            IsMain = isMain != null && isMain == "true";

            StoredProcedure = fileLoadSchemeXml.Attribute("procedure")?.Value.ToLower();

            // Row-by-row loading runs a procedure for each file. Bulk loading uses the scheme's
            // procedure instead.
            if (string.IsNullOrEmpty(StoredProcedure) && !loadScheme.IsBulk)
                throw new Exception("Для простой XML-схемы загрузки не указана хранимая процедура");

            XsdSchemePath = DataLoadUtils.GetXmlFileNameWithPath(XsdSchemeName);

            string isRequired = fileLoadSchemeXml.Attribute("IsRequired")?.Value.ToLower();
            IsRequired = isRequired != null && isRequired == "true";

            string multiFile = fileLoadSchemeXml.Attribute("MultiFile")?.Value.ToLower();
            MultiFile = multiFile != null && multiFile == "true";

            // The path is resolved only for bulk schemes, so XmlToDBSchemePath stays null
            // otherwise.
            if (loadScheme.IsBulk)
                XmlToDBSchemePath = DataLoadUtils.GetXmlFileNameWithPath(XmlToDBSchemeName);
        }
    }
}
