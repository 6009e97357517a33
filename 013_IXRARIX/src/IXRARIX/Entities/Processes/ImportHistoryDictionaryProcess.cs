using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// The load of a dictionary whose rows keep a history (NSI_UPDATE.PathToHash): the same import, whose handler
    /// also records the rows added, changed and deleted.
    /// </summary>
    public static class ImportHistoryDictionaryProcess
    {
        public const string Name = "ImportHistoryDictionaryProcess";

        public static Process Create(PROCESS_IMPORT_OBJECT pio)
        {
            return new Process(Name, pio);
        }
    }
}
