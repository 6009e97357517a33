/*
 * Returns a fixed list that pairs each process name with the table it is linked to, by overriding
 * the provider's list method.
 */
using System.Collections.Generic;

namespace Billing.Exports
{
  internal class ProcessCatalog : Hl7ProcessProvider
  {
    public override System.Collections.Generic.List<HistTableProperties> GetProcessList()
    {
      // A new list is built on each call; one process can appear with several tables, and one
      // table with several processes.
      return new System.Collections.Generic.List<HistTableProperties>()
      {
        new HistTableProperties("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
        new HistTableProperties("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),
        new HistTableProperties("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),
        new HistTableProperties("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),
        new HistTableProperties("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),
        new HistTableProperties("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP"),
      };
    }
  }
}
