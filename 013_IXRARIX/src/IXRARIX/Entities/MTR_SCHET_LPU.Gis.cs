namespace IXRARIX.Entities
{
    public partial class MTR_SCHET_LPU
    {
        /// <summary>
        /// The name of the XML file inside a GIS unload archive: the archive is named after its XML file
        /// (UnloadSchetToGISProcessHandler), so "X.zip" holds "X.XML".
        /// </summary>
        public static string FormatMtrOtMoGISFilenameToXmlFilename(string gisFileName)
        {
            return System.IO.Path.ChangeExtension(gisFileName, ".XML");
        }
    }
}
