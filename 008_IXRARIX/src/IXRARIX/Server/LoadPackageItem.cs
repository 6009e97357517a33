using System.Xml;

namespace IXRARIX.Server
{
    /// <summary>
    /// Элемент пакета для загрузки
    /// </summary>
    public class LoadPackageItem
    {
        public LoadPackageItem(string name, string path)
        {
            Name = name;
            Path = path;
            // Upper-cased so the ".XML" check and the regex patterns see one case. Yields "" when
            // the name has no extension.
            Extension = System.IO.Path.GetExtension(Name).ToUpper();
            // Runs last because it reads Extension, Name and Path, which must be assigned first.
            Version = GetVersionFromFile();
        }

        /// <summary>
        /// Имя файла в загрузочном пакете
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Расширение файла в загрузочном пакете, если нет расширения - "пустая строка
        /// </summary>
        public string Extension { get; }

        /// <summary>
        /// Путь файла в загрузочном пакете, если нет пути - "пустая строка"
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Версия (представление файла в загрузочном пакете: только для XML-файлов, если не указана версия - "1.0"
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Основной файл
        /// </summary>
        public bool IsMain { get; set; }

        /// <summary>
        /// Получить версию файла в загрузочном пакете
        /// </summary>
        /// <returns></returns>
        private string GetVersionFromFile()
        {
            var version = "";
            // Only XML files carry a version. Every other type gets the default.
            if (!string.IsNullOrEmpty(Extension) && string.Equals(Extension, ".XML", System.StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // A null resolver stops the loader from fetching external entities or DTDs
                    // named in an uploaded file.
                    doc.XmlResolver = null;

                    doc.Load(Path);

                    // Takes the first VERSION element at any depth and ignores any others.
                    var node = doc.SelectSingleNode("//VERSION");

                    if (node != null)
                    {
                        // Lower-cased and trimmed so it compares equal with scheme versions, which
                        // are normalised the same way.
                        version = node.InnerText.ToLower().Trim();
                    }
                }
                catch (XmlException ex)
                {
                    throw new System.Exception("Некорректная структура файла " + Name + "!", innerException: ex);
                }
                catch (System.Exception)
                {
                    // Any other failure, such as a missing path, is reported as a bad file
                    // structure, and the original exception is dropped.
                    throw new System.Exception("Некорректная структура файла " + Name + "!");
                }
            }

            if (!string.IsNullOrEmpty(version))
            {
                return version;
            }

            // No VERSION element, or an empty one, defaults to "1.0".
            return "1.0";
        }
    }
}
