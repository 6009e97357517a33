/*
 * Decides which packages a load scheme accepts and how their files are described for loading into
 * the database. ZipLoadScheme reads one XML element: its attributes give version, name pattern and
 * bulk settings, and each child element becomes an XML or DBF file scheme. CanLoad then matches a
 * ZipLoadPackage either file by file on per-file versions, or as a whole through the main file and
 * the scheme version. Construction throws on an inconsistent configuration instead of producing a
 * partial scheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GEst.Common;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server
{
    /// <summary>
    /// Схема загрузки пакета
    /// </summary>
    public abstract class LoadScheme
    {
        /// <summary>
        /// Версия загружаемого пакета
        /// </summary>
        protected string _version;
        /// <summary>
        /// This and the other read-only properties expose the protected fields that the subclass
        /// constructor sets.
        /// </summary>
        public string Version => _version;

        /// <summary>
        /// Шаблон для определения возможности загрузки пакета данной схемой
        /// Если не определепн - шаблон определяется по файлу, помеченному IsMain-схемы
        /// </summary>
        protected string _regexPattern;
        public string RegexPattern => _regexPattern;

        /// <summary>
        /// Дополнительная схема загрузки, файл не отображается в списке доступных для загрузки схем
        /// </summary>
        protected bool _isAdditional;
        public bool IsAdditional => _isAdditional;

        /// <summary>
        /// Игнорировать количество файлов в пакете
        /// </summary>
        protected bool _ignoreFileCount;
        public bool IgnoreFileCount => _ignoreFileCount;

        /// <summary>
        /// Стоит ли признак того, что все файлы в схеме присутствует версия
        /// </summary>
        protected bool _allItemsHasVersion;
        public bool AllItemsVersion => _allItemsHasVersion;

        /// <summary>
        /// Признак Bulk-загрузки или построчной обработки файлов загрузки
        /// </summary>
        protected bool _isBulk;
        public bool IsBulk => _isBulk;

        /// <summary>
        /// Хранимая процедура для запуска BULK-загрузки
        /// </summary>
        protected string _storedProcedure;
        public string StoredProcedure => _storedProcedure;

        /// <summary>
        /// Основной файл загрузки
        /// </summary>
        protected FileLoadScheme _fileLoadSchemeMain;
        public FileLoadScheme FileLoadSchemeMain => _fileLoadSchemeMain;

        /// <summary>
        /// Файлы схемы загрузки
        /// </summary>
        public List<FileLoadScheme> FileLoadSchemes { get; protected set; }

        /// <summary>
        /// Does no parsing; the subclass constructor reads every setting from the element.
        /// </summary>
        public LoadScheme(XElement xml)
        {
        }

        /// <summary>
        /// Реализация схемы загрузки, может ли данная схема обработать загрузку пакета
        /// </summary>
        /// <param name="loadPackage"></param>
        /// <returns></returns>
        public abstract bool CanLoad(LoadPackage loadPackage);
    }

    /// <summary>
    /// Схема загрузки файла в ZIP-пакете
    /// </summary>
    internal class ZipLoadScheme : LoadScheme
    {
        /// <summary>
        /// Фабричный метод для создания схемы загрузки ZIP-пакетов
        /// </summary>
        /// <param name="xml"></param>
        public ZipLoadScheme(XElement xml) : base(xml)
        {
            // The base constructor does nothing with the element, so this is the first place it is
            // touched.
            if (xml == null)
                throw new Exception("Для создания схемы загрузки передан пустой verificationPattern");

            // Lower-cased because LoadPackageItem lower-cases item versions too and CanLoad
            // compares them exactly; a missing attribute leaves null.
            _version = xml.Attribute("version")?.Value.ToLower().Trim();
            _regexPattern = xml.Attribute("pattern")?.Value.Trim();

            if (string.IsNullOrEmpty(_regexPattern))
                throw new Exception("Для схемы загрузки не указан pattern");

            string isAdditional = xml.Attribute("IsAdditional")?.Value.ToLower();
            // Only the text "true" in any letter case turns the flag on; a missing attribute or
            // any other value leaves it false, and IgnoreFileCount and bulk below follow the same
            // rule.
            _isAdditional = isAdditional != null && isAdditional == "true";

            string ignoreFileCount = xml.Attribute("IgnoreFileCount")?.Value.ToLower();
            _ignoreFileCount = ignoreFileCount != null && ignoreFileCount == "true";

            string isBulk = xml.Attribute("bulk")?.Value.ToLower();
            _isBulk = isBulk != null && isBulk == "true";

            _storedProcedure = xml.Attribute("procedure")?.Value.ToLower();

            // A bulk scheme needs its own procedure; without bulk it may be empty, because each
            // XML file scheme must then name one itself.
            if (_isBulk && string.IsNullOrEmpty(_storedProcedure))
                throw new Exception("Для bulk-загрузки не указана хранимая процедура");

            if (string.IsNullOrEmpty(_version) && IgnoreFileCount)
                throw new Exception("Версия не может быть пустой при IgnoreFileCount=true");

            var fileLoadSchemesXmlCollection = xml.Elements();

            if (fileLoadSchemesXmlCollection == null || fileLoadSchemesXmlCollection.Count() == 0)
                throw new Exception("Для схемы загрузки не указаны загружаемые файлы");

            FileLoadSchemes = new List<FileLoadScheme>();
            // Starts true and drops to false once any file scheme lacks a version.
            _allItemsHasVersion = true;

            foreach (var fileLoadSchemeXml in fileLoadSchemesXmlCollection)
            {
                FileLoadScheme fileLoadScheme;

                // A missing PackageType, "XML" or any unknown value falls to the XML file scheme;
                // only "ZIP" builds a DBF file scheme.
                string packetType = fileLoadSchemeXml.Attribute("PackageType")?.Value.ToUpper().Trim();

                switch (packetType)
                {
                    default:
                    case "XML":
                        // The XML file scheme reads IsBulk from this object, so the bulk flag has
                        // to be parsed before this loop.
                        fileLoadScheme = new XMLFileLoadScheme(fileLoadSchemeXml, this);
                        break;
                    case "ZIP":
                        fileLoadScheme = new DBFFileLoadScheme(fileLoadSchemeXml);
                        break;
                }

                // The DBF file scheme never sets Version, so one ZIP-type child clears this flag,
                // and the scheme then needs its own version attribute.
                if (string.IsNullOrEmpty(fileLoadScheme.Version))
                {
                    _allItemsHasVersion = false;
                }

                FileLoadSchemes.Add(fileLoadScheme);

                // Only the first child flagged IsMain becomes the main file; DBF file schemes
                // never set IsMain.
                if (_fileLoadSchemeMain == null && fileLoadScheme.IsMain)
                {
                    _fileLoadSchemeMain = fileLoadScheme;
                }
            }

            // One source of version is required, the scheme's own or one on every file, since
            // CanLoad compares either the scheme version or each file version.
            if (string.IsNullOrEmpty(_version) && !_allItemsHasVersion)
            {
                TraceWrapper.WriteLine($"verificationPattern содержит ошибку. Для схемы загрузки не указана версия и версия не указана для каждого файла.\r\n{xml}", nameof(ZipLoadScheme), LogLevel.Debug);
                throw new Exception("verificationPattern содержит ошибку. Для схемы загрузки не указана версия и версия не указана для каждого файла.");
            }
        }

        /// <summary>
        /// Реализовать проверку - может ли данная схема загрузить пакет
        /// </summary>
        /// <param name="loadPackage">Пакет для загрузки</param>
        /// <returns></returns>
        public override bool CanLoad(LoadPackage loadPackage)
        {
            // Any package that is not a ZipLoadPackage is rejected by the final return.
            if (loadPackage is ZipLoadPackage zipLoadPackage)
            {
                #region Определение возможности данной схемой загрузить ZIP-пакет

                // Without a scheme version each file scheme needs at least one package item with
                // the same version and a name its pattern finds; one unmatched file scheme rejects
                // the package, while extra items are allowed.
                if (string.IsNullOrEmpty(Version))
                {
                    foreach (var fileLoadScheme in FileLoadSchemes)
                    {
                        bool found = false;

                        foreach (var loadPackageItem in loadPackage.LoadPackageItems)
                        {
                            // Item names are upper-cased by ZipLoadPackage, and Regex.IsMatch
                            // finds the pattern anywhere in the name unless it is anchored.
                            // Example: pattern "^A.*\.XML$" with version "1.0" matches item
                            // "ABC.XML" whose file has no VERSION node, because such an item
                            // defaults to "1.0".
                            if (fileLoadScheme.Version == loadPackageItem.Version &&
                                Regex.IsMatch(loadPackageItem.Name, fileLoadScheme.RegexPattern))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            return false;
                        }
                    }

                    return true;
                }
                else
                {
                    if (FileLoadSchemeMain != null)
                    {
                        // This sets the package's main item, which changes what
                        // loadPackage.Version returns, so it has to run before the version
                        // comparison below; a main item still null means rejection.
                        loadPackage.CalcLoadPackageItemMain(FileLoadSchemeMain.RegexPattern);

                        if (loadPackage.LoadPackageItemMain == null)
                        {
                            return false;
                        }
                    }

                    // The package version is the main item's version when one was chosen,
                    // otherwise the highest item version; the package name is the upper-cased zip
                    // name.
                    if (Version == loadPackage.Version && Regex.IsMatch(loadPackage.Name, RegexPattern))
                    {
                        return true;
                    }
                }

                return false;

                #endregion Определение возможности данной схемой загрузить ZIP-пакет
            }

            return false;
        }
    }
}
