using System.Collections.Generic;

namespace Billing
{
    /// <summary>
    /// Maps each process step name to the record type it is offered on; one step may be listed for
    /// several record types, and one record type may offer several steps.
    /// </summary>
    internal class ProcessRegistry : ProcessProviderBase
    {
        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            return new List<ProcessDescriptor>
            {
                //Создать выходной реестр СЧЕТ
                new ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),

                new ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),

                //Создать выходной файл счета
                new ProcessDescriptor("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),

                //Создать на основе реестра выходных корректировочный реестр
                new ProcessDescriptor("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),

                //Создать аннулирующий реестр
                new ProcessDescriptor("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),

                //Проставляет OKATO
                new ProcessDescriptor("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP"),
            };
        }
    }
}
