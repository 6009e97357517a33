namespace IXRARIX.Server
{
    /// <summary>
    /// Схема загрузки файла входящей в пакет для загрузки
    /// </summary>
    public abstract class FileLoadScheme
    {
        /// <summary>
        /// Шаблон файла, по которому определяется необходимость использования данной схемы загрузки
        /// а также имя файла для загрузки в БД
        /// </summary>
        public string RegexPattern { get; protected set; }

        /// <summary>
        /// Является ли данный файл основным
        /// </summary>
        public bool IsMain { get; protected set; }

        /// <summary>
        /// Версия загружаемого файла
        /// </summary>
        public string Version { get; protected set; }

        /// <summary>
        /// Возможно несколько файлов одновременно
        /// </summary>
        public bool MultiFile { get; protected set; }
    }
}
