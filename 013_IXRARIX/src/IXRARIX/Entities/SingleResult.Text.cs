using System.Text;

namespace IXRARIX.Entities
{
    public partial class SingleResult
    {
        /// <summary>A text file, kept as its bytes in the given code page.</summary>
        public SingleResult(string text, Encoding encoding)
            : this(encoding.GetBytes(text), SRType.FileByte)
        {
        }
    }
}
