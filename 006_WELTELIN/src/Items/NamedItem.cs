namespace Items
{
    /// <summary>
    /// represents an entity constants.
    /// </summary>
    public class NamedItem
    {
        #region Private Fields

        /// <summary>
        /// represents the SQL split character.
        /// </summary>
        private string splitCharacter = ",";

        #endregion
    }
}
