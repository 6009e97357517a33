using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace IXRARIX.Entities
{
    public partial class SingleResult
    {
        /// <summary>
        /// The payload's bytes: the bytes themselves, the file a name or path points at (FileName, FileWithPath),
        /// or text in the exchange files' code page (Windows-1251); null when there is no payload.
        /// </summary>
        public byte[] FileContent
        {
            get
            {
                switch (File)
                {
                    case byte[] bytes:
                        return bytes;
                    case string text when Type == SRType.FileName || Type == SRType.FileWithPath:
                        return System.IO.File.ReadAllBytes(text);
                    case string text:
                        return IesConst.Encoding.Windows1251.GetBytes(text);
                    default:
                        return null;
                }
            }
            set { File = value; }
        }

        /// <summary>
        /// Writes the payload's bytes to the stream; false when there was nothing to write.
        /// </summary>
        public async Task<bool> CopyContentAsync(Stream stream, CancellationToken cancellationToken)
        {
            byte[] content = FileContent;
            if (content == null || content.Length == 0)
                return false;
            await stream.WriteAsync(content, 0, content.Length, cancellationToken);
            return true;
        }
    }
}
