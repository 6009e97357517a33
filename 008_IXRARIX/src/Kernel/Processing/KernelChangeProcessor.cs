/*
 * Guards three change commands: for KERNEL_INSERT, KERNEL_UPDATE or KERNEL_DELETE, the request
 * stops unless the process yields a BASE_OBJECT_PROCESSOR value of the expected type. Other
 * commands, and those that pass, go to one shared handler.
 */
using RaldaVia.Common;

namespace Kernel.Processing
{
  internal class KernelChangeProcessor : e2786000f17445208ab1f38e27f7ab88.__nae1b7c4822a8eab20c423e56
  {
    public override void ProcessRequest(
      Process process,
      ProcessOutput output)
    {
      // Fetched once so the three comparisons below use the same value.
      string command = c28eb3db36ca497296a28c446ae8373a.akh.iwq(process);
      if (c28eb3db36ca497296a28c446ae8373a.rj.evr(command, "KERNEL_INSERT") || c28eb3db36ca497296a28c446ae8373a.rj.evr(command, "KERNEL_UPDATE") || c28eb3db36ca497296a28c446ae8373a.rj.evr(command, "KERNEL_DELETE"))
      {
        if (!(c28eb3db36ca497296a28c446ae8373a.akg.iwn(process, "BASE_OBJECT_PROCESSOR") is __nf6b299f689148f533ec8b5ec.fa8dcbad781d4d11899df968f92cb03b))
          return;
      }
      c28eb3db36ca497296a28c446ae8373a.ab1d3a8bbb9b400fb0a9a9754fc1eccf.b98a8e3e00754b639aa0cc5a68e6b728(this, process, output);
    }
  }
}
