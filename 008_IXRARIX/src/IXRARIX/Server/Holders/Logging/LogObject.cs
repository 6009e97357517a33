namespace IXRARIX.Server.Holders.Logging
{
    /// <summary>
    /// Объект логирования
    /// </summary>
    internal class LogObject
    {
        /// <summary>
        /// Имя объекта логирования
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Id объекта логирования
        /// </summary>
        public string Identifier { get; }

        /// <summary>
        /// Информация о поиске
        /// </summary>
        public string SearchInfo { get; set; }

        /// <summary>
        /// Null arguments become empty strings. For example, name "Act", identifier 5 and no search
        /// info give ToString "Act (5) ".
        /// </summary>
        public LogObject(object name, object identifier, string searchInfo = null)
        {
            Name = name?.ToString() ?? string.Empty;
            Identifier = identifier?.ToString() ?? string.Empty;
            SearchInfo = searchInfo ?? string.Empty;
        }

        public override string ToString()
        {
            return $"{Name} ({Identifier}) {SearchInfo}";
        }
    }
}
