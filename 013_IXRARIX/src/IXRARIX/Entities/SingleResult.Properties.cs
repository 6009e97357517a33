namespace IXRARIX.Entities
{
    public partial class SingleResult
    {
        /// <summary>
        /// Kind of a result's payload; written by name (see Serialize), so members are never renamed.
        /// </summary>
        public enum SRType
        {
            File, FileByte, FileName, FileWithPath, FromMemory, Content, Binary, Archive, Zip,
            XML, OmsSchetXML, Xls, Report, AktHtml, AktXml, Flk, FLK, Signature, Alert
        }

        /// <summary>
        /// Payload: file contents, a name or a path, as Type says.
        /// </summary>
        public object File { get; set; }

        public SRType Type { get; set; }
    }
}
