namespace IXRARIX.Server
{
    /// <summary>
    /// Виды выгрузок, которые сообщение передаёт в поле Result (по имени).
    /// </summary>
    internal enum IsmUploadTypesEnum
    {
        SMOUnload
    }
}
