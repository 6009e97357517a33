using System;
using System.Reflection;

namespace RaldaVia.Update{
	/// <summary>
    /// Provides methods to retrieve the latest version available on the update server
    /// and to retrieve update blocks.
	/// </summary>
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public interface IServer{
        /// <summary>
        /// Check to see if there are any updates available for this app, if there are, update the updateSize and updateId
        /// variables with apropriate values.
        /// </summary>
        /// <param name="appName">The name of the app.</param>
        /// <param name="appVersion">The working version of the app on device.</param>
        /// <param name="updateSize">The size of the updates available for download (this is the uncompressed size).</param>
        /// <param name="updateId">The ID of the updates available.</param>
        void BeginUpdate(string appName, Version  appVersion, out int updateSize, out string updateId);

		/// <summary>
		/// Returns an update block of the specified size at the specified offset.
		/// </summary>
        /// <param name='updateId'>The id of the updates to be included in the patch to be downloaded.</param>
		/// <param name="blockOffset">The offset from which to start to copy.</param>
		/// <param name="blockSize">The size of the block to return.</param>
		/// <returns>The requested update block.</returns>
		byte[]  GetUpdateBlock(string updateId, int blockOffset, int blockSize);

        /// <summary>
        /// Returns true if the update is present on the Update Server.
        /// </summary>
        /// <param name="updateId">The id of the updates that was used while calling BeginUpdate on the update server.</param>
        /// <returns>True if the update is present on the update server, false otherwise.</returns>
        bool IsUpdatePresent(string updateId);
	}
}
