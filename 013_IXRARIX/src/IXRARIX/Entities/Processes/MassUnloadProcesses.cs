namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Массовая выгрузка печатных форм счетов, реестры которых закрыты за период (параметры DateBegin, DateEnd).
    /// </summary>
    public static class MassReport
    {
        public const string Name = nameof(MassReport);
    }

    /// <summary>
    /// Массовая выгрузка актов по счетам, реестры которых закрыты за период (параметры DateBegin, DateEnd).
    /// </summary>
    public static class MassSchetActUnload
    {
        public const string Name = nameof(MassSchetActUnload);
    }
}
