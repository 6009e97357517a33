/*
 * Gathers a stream into a byte array by looping over 4096-byte chunks, writing each chunk's
 * returned count of bytes to a memory stream, until that count is zero or less.
 */
using System.IO;
using ProcessHandlers;

namespace Streams
{
    class StreamHelper : ProcessHandlerBase
    {
        public static byte[] ReadAllBytes(Stream a)
        {
            byte[] buf = new byte[4096];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = bx.amg.c31d866dc5f04e6ea9b2154f885eef5e(a, buf, 0, buf.Length)) > 0)
                    bx.rz.eze(ms, buf, 0, read);

                return bx.sh.c193356d268b4ec59abc35df47c82fc9(ms);
            }
        }
    }
}
