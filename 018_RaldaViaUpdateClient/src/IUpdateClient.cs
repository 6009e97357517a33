namespace RaldaVia.Update.Client
{
    /// <summary>
    /// Represents the classes that performs the Update.
    /// </summary>
    interface IUpdateClient
    {
        /// <summary>
        /// Loads the Manifest from the filesystem.
        /// </summary>
        bool LoadManifest();
        /// <summary>
        /// Applies the specified update part.
        /// </summary>
        /// <param name="partName">Name of the update part.</param>
        void ApplyUpdatePart(string partName);
        /// <summary>
        /// Verify if a update part is present in the manifest.
        /// </summary>
        /// <param name="partName">Name of the update part</param>
        bool IsUpdatePartPresent(string partName);
        /// <summary>
        /// Removes downloaded update.
        /// </summary>
        void RemoveUpdate();
    }
}
