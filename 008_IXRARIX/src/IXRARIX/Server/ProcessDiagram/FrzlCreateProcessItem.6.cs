/*
 * Process-diagram step that casts the process object to PROCESS_OBJECT_SCHET, runs a
 * CreateFrzlMessage Process for it through Task.ExecuteTask, then logs the XmlActual form of
 * FrzlCreate's result and reports success.
 */
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    public class FrzlCreateProcessItem : ProcessItem
    {
        protected override bool DoProcess(ProcessInfo info, RaldaVia.Entities.CaseModel.PROCESS_OBJECT po)
        {
            var process_object = po as IXRARIX.Entities.PROCESS_OBJECT_SCHET;
            Task.ExecuteTask(new Process("CreateFrzlMessage", process_object));
            //Отправка в Мессидж Фрзл
            ReportLogEntry(IXRARIX.Expressions.XmlFunctionLibrary.XmlActual(IXRARIX.Expressions.FrzlModuleFunctions.FrzlCreate(process_object)));
            return true;
        }
    }
}
