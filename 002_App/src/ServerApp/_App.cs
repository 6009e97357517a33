namespace ServerApp
{
    /// <summary>
    /// Holds constants that apply to the whole server.
    /// </summary>
    public static class _App
    {
        /// <summary>
        /// Наименование сервера
        /// </summary>
        public const string Name = "WELTELIN Server";
    }
}
