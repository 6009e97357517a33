namespace IXRARIX.Entities
{
    public partial class SingleResult
    {
        /// <summary>A file as its bytes.</summary>
        public SingleResult(byte[] content)
            : this(content, SRType.FileByte)
        {
        }
    }
}
