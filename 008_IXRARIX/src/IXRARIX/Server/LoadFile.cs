/*
 * Holds a name, two FileInfo references and an exception text, with no behaviour of its own.
 */
using System.IO;

namespace IXRARIX.Server
{
    public sealed class LoadFile
    {
        public string Name { get; set; }
        public FileInfo SignedFileInfo { get; set; }
        public FileInfo FileMainInfo { get; set; }
        public string Exception { get; set; }
    }
}
