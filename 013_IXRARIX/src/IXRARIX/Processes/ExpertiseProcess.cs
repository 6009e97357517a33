namespace IXRARIX.Processes
{
    /// <summary>
    /// Workflow identifiers for invoice, invoice group and case review; the strings are matched
    /// exactly, and renaming a constant leaves its value unchanged.
    /// </summary>
    public static class ExpertiseProcess
    {
        /// <summary>
        /// Идентификатор техологии ЭМП для экспертизы объекта учета "Счет"
        /// </summary>
        public const string expertiseSchet = "ExpertiseSchet";

        /// <summary>
        /// Идентификатор техологии ЭМП для экспертизы объекта учета "Группы счетов"
        /// </summary>
        public const string expertiseByGroup = "ExpertiseSchetByGroup";

        /// <summary>
        /// Идентификатор техологии ЭМП для экспертизы объекта учета "Случай"
        /// </summary>
        public const string expertiseSluch = "ExpertiseSluch";
    }
}
