namespace IXRARIX.Entities
{
    /// <summary>
    /// Источник загрузки: значения LOAD_HISTORY._LoadSource и PROCESS_IMPORT_OBJECT._LoadFrom (ImportDataProcess.LoadFrom).
    /// </summary>
    public static class LoadSource
    {
        public const int Email = (int)IXRARIX.Processes.ImportDataProcess.LoadFrom.MailBox;
    }

    /// <summary>
    /// Тип загрузки: значения SCHET_LOAD_HISTORY._LoadType; загрузка счетов идёт в формате СМО, как у остальных загрузок 008.
    /// </summary>
    public static class LoadType
    {
        public const int Schet = SCHET_LOAD_HISTORY._LoadType._0;
    }
}
