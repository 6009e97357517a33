namespace Records
{
    /// <summary>
    /// represents operation result - recent job details and relevant file path.
    /// </summary>
    public class ItemRecord
    {
        #region Private Fields

        /// <summary>
        /// represents the server file path.
        /// </summary>
        private string filePath;

        /// <summary>
        /// represents the dto value.
        /// </summary>
        private object dto;

        #endregion
    }
}
