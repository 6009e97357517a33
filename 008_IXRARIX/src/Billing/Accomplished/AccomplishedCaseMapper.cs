/*
 * Overrides the base handler's list of connected processes with a fixed set of six pairs, each
 * pairing a process name with the entity name it is attached to.
 */
using System.Collections.Generic;

namespace Billing.Accomplished
{
    /// <summary>
    /// Набор процессов и связанных с ними сущностей
    /// </summary>
    internal class AccomplishedCaseMapper : ProcessCore.ProcessHandlerBase
    {
		
	    /// <summary>
		/// Список подключенных процессов
		/// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
		{
			// A new list is built on each call, so a caller that changes it does not affect later
			// calls. Names may repeat across pairs: CreateMtrSchetOutProcess is attached to two
			// entities, and IES.MTR_SCHET_OUT has three processes.
			return new List<ProcessModel.ProcessDescriptor>()
            {
                new ProcessModel.ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
                new ProcessModel.ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),
                new ProcessModel.ProcessDescriptor("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),
                new ProcessModel.ProcessDescriptor("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),
                new ProcessModel.ProcessDescriptor("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),
                new ProcessModel.ProcessDescriptor("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP"),
            };
		}
        
    }
}
