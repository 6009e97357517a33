// Stand-in for the framework's handler of the client's window commands (GEst.UI.UserInterface.
// ClientCommandUIHandler): COMMAND_OPEN_FORM shows the form it carries (modal when it or the process that
// added it asks; for an object no module kept on the client, a generated form; for an entity, its list),
// COMMAND_OPEN_LIST shows the list its parameters name in the process's Context, and a
// history record's commands show its changes or open the form of the object it records, CollectExportParamsProcess
// asks an export's parameters and runs it, ExtraUIReportOpenProcess shows the report files a server process
// produced, each in a report window; a program may install its own handler in CommandUIHandler.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.UI;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Client.Reports;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Processes;

namespace GEst.UI.UserInterface
{
    public partial class ClientCommandUIHandler
    {
        /// <summary>List window types by list name, used instead of the standard list.</summary>
        public static Hashtable TreeListControls = new Hashtable();

        /// <summary>The handler the client's processes go through.</summary>
        public static ClientCommandUIHandler CommandUIHandler = new ClientCommandUIHandler();

        public virtual void HandleProcess(Process process, ProcessOutput o)
        {
            if (process.Name == "COMMAND_OPEN_FORM" && process.Object is IForm)
            {
                process.SendOnServer = false;
                // a data form takes the context the object's form was asked for in (a list's), when its module gave it none
                if (process.Object is RaldaViaDataForm && ((RaldaViaDataForm)process.Object).Context == null)
                    ((RaldaViaDataForm)process.Object).Context = (process.ParentProcess ?? process).GetParameterValue("Context") as string;
                o.SendOutput(process, Utility.ShowForm(MainForm.Form, (IForm)process.Object, process.Context["Owner"] as IForm, IsModal(process) || (process.ParentProcess != null && IsModal(process.ParentProcess))));
            }
            else if (process.Name == "COMMAND_OPEN_FORM" && process.Object is DatabaseObjectInfo && process.SendOnServer && !process.Processes.Any(p => p.Object is IForm))
            {
                process.SendOnServer = false;
                string entity = ((DatabaseObjectInfo)process.Object).method().ToString();
                var list = new StandardListForm { Parameters = new GEst.Common.UI.StandardListFormParameters { Entity = entity, Title = BaseObject.GetObjectDescription(entity)?.Caption } };
                o.SendOutput(process, Utility.ShowForm(MainForm.Form, list, process.Context["Owner"] as IForm, IsModal(process)));
            }
            else if (process.Name == "COMMAND_OPEN_FORM" && process.Object is BaseObject && process.SendOnServer && !process.Processes.Any(p => p.Object is IForm))
            {
                process.SendOnServer = false;
                process.Add(OpenFormProcess.Create(new AutoDataForm { Data = process.Object }));
            }
            else if (process.Name == "ShowChangesetDetails" && process.Object is BaseObject)
            {
                process.SendOnServer = false;
                process.Add(OpenFormProcess.Create(new AutoDataForm { ForceReadOnly = true, Data = process.Object }));
            }
            else if (process.Name == "ShowHistoryForm" && process.Object is BaseObject)
            {
                // the record keeps the recorded object's type (EntityType) and its key under the key's name
                process.SendOnServer = false;
                var record = (BaseObject)process.Object;
                string entity = (string)((BaseObject)record.GetAttribute("EntityType")).GetAttribute("EntName");
                object key = record.GetAttribute(BaseObject.GetObjectDescription(entity).PrimaryKey.Name);
                process.Add(new Process("COMMAND_OPEN_FORM", BaseObject.GetInstance(entity, key)));
            }
            else if (process.Name == ExtraUIReportOpenProcess.Name && process.Object is ReportResults)
            {
                process.SendOnServer = false;
                foreach (ReportResult result in (ReportResults)process.Object)
                    VCReport.ShowReportInWindow(result.FileName, result.Content, null, false, false, null);
            }
            else if (process.Name == "CollectExportParamsProcess" && process.Object is Process)
            {
                // the export runs again with the answers to its user queries (RequiredParams) in UQO_PARAM; the dialog
                // is not rebuilt: a query takes the value of the export's parameter of its name
                process.SendOnServer = false;
                var export = (Process)process.Object;
                var queries = new List<UserQueryOperand>();
                UserQueryOperand.CollectUserQueryOperands(process.Inputs["RequiredParams"] as ILexem, queries);
                foreach (var query in queries)
                    if (query.Value == null && export.GetParameterValue(query.Name) != null)
                        query.Value = new ConstOperand(export.GetParameterValue(query.Name));
                export.SetParameterValue("UQO_PARAM", UserQueryOperand.ResolveUserQueryOperands(queries));
                process.Add(export);
            }
            else if (process.Name == "COMMAND_OPEN_LIST" && process.Inputs["ListParams"] is FormDescriptor)
            {
                process.SendOnServer = false;
                var param = (FormDescriptor)process.Inputs["ListParams"];
                var list = new StandardListForm { ListParams = param };
                list.Parameters.Context = process.GetParameterValue("Context") as string;
                o.SendOutput(process, Utility.ShowForm(MainForm.Form, list, process.Context["Owner"] as IForm, param.OpenInModalMode));
            }
        }

        static bool IsModal(Process process)
        {
            return process.Context["ForceModal"] is bool && (bool)process.Context["ForceModal"];
        }
    }
}
