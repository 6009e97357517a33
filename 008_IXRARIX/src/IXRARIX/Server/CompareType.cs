namespace IXRARIX.Server
{
    /// <summary>
    /// The order of the files FilesComparer sorts (FOLDER_QUEUE.OrderingType, 0 to 5).
    /// </summary>
    public enum CompareType
    {
        LastWriteAsc = 0,
        LastWriteDesc = 1,
        CreationDateAsc = 2,
        CreationDateDesc = 3,
        NameAsc = 4,
        NameDesc = 5
    }
}
