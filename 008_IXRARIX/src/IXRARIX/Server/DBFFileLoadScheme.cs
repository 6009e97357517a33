using System;
using System.Xml.Linq;

namespace IXRARIX.Server
{
    /// <summary>
    /// Схема загрузки dbf-файла в БД
    /// </summary>
    internal class DBFFileLoadScheme : FileLoadScheme
    {
        /// <summary>
        /// Имя таблицы в БД для загрузки
        /// </summary>
        public string TableName { get; }

        /// <summary>
        /// Кодировка
        /// </summary>
        public string Encoding { get; }

        /// <summary>
        /// Фабричный метод создает схему dbf-файла в БД
        /// </summary>
        /// <param name="fileLoadSchemeXml">Узел с информацией о загружаемом файле</param>
        public DBFFileLoadScheme(XElement fileLoadSchemeXml)
        {
            // Both the pattern and the table name are required. A missing attribute becomes null
            // and fails the check below.
            RegexPattern = fileLoadSchemeXml.Attribute("pattern")?.Value.Trim();
            TableName = fileLoadSchemeXml.Attribute("TableName")?.Value.ToUpper().Trim();
            // The encoding defaults to "866" only when the attribute is absent. A present but
            // blank attribute gives "".
            Encoding = fileLoadSchemeXml.Attribute("Encoding")?.Value == null ? "866" : fileLoadSchemeXml.Attribute("Encoding").Value.ToLower().Trim();

            if (string.IsNullOrEmpty(RegexPattern) || string.IsNullOrEmpty(TableName))
                throw new Exception("Для DBF-схемы загрузки файла не указан шаблон или имя-таблицы");
        }
    }
}
