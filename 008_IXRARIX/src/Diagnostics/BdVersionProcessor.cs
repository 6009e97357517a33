/*
 * Adds a "GetBDVersion" entry to the definitions gathered for this processor. When the check on
 * the process's value against that name passes, a System.Version value is converted and passed,
 * with the process and output, to one call; any other request goes to a separate handler.
 */
using System.Collections.Generic;
using RaldaVia.Common;

namespace Diagnostics
{
  public class BdVersionProcessor : __nac48cc021fb0a62d0b9e63df.__nd2e8522c47219d53559d49ef
  {
    public override List<__na28111a40f7f5b6363b86a16.__n7c6302c41dcb78ecf9f0fbc9> GetDefinitions()
    {
      List<__na28111a40f7f5b6363b86a16.__n7c6302c41dcb78ecf9f0fbc9> definitions = c28eb3db36ca497296a28c446ae8373a.cke.psp(this);
      // The cast to string on null picks the constructor overload that takes a string, so this
      // definition carries no second value.
      definitions.Add(new __na28111a40f7f5b6363b86a16.__n7c6302c41dcb78ecf9f0fbc9("GetBDVersion", (string)null));
      return definitions;
    }

    public override void ProcessRequest(
      Process process,
      ProcessOutput output)
    {
      // Uses the same literal as the definition added in GetDefinitions, so a rename must change
      // both places.
      if (c28eb3db36ca497296a28c446ae8373a.rj.evr(c28eb3db36ca497296a28c446ae8373a.akh.iwq(process), "GetBDVersion"))
      {
        System.Version version = c28eb3db36ca497296a28c446ae8373a.ckf.psr();
        c28eb3db36ca497296a28c446ae8373a.ecd15ab23c304c2292353707cb25f7f3.jgu(output, process, c28eb3db36ca497296a28c446ae8373a.re.euk(version));
      }
      else
        c28eb3db36ca497296a28c446ae8373a.ckg.pst(this, process, output);
    }
  }
}
