/*
 * Prepares report-unload creation on the client before anything is sent to the server. For a
 * REPORT_UNLOAD it loads the needed attributes. For the generic variant it also lines up its items
 * with the generator's nested reports and settles which templates to use. It then gathers user
 * query operands, resolves them into client parameters, and stores the templates and parameters on
 * the process. Any cancel or empty choice sets SendOnServer to false and returns at once, so the
 * server step is skipped.
 */
using GEst.Common.Collections;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    public class ReportMenuClientModule : RaldaVia.Client.ReportMenuClientModule
    {
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "MENU_REPORT_CREATE":
                    if (process.Object is REPORT_UNLOAD report)
                    {
                        // The attribute list is assigned first so that the Fetch call below uses
                        // it.
                        report.FetchAttributes = report.GetRequiredAttributes(new ReportUnloadRequiredAttributes());
                        report.Fetch();
                        if (report is REPORT_UNLOAD_GENERIC repGen)
                        {
                            // Only the counts are compared, so two lists of the same length but
                            // with different items pass this check.
                            if (repGen.ReportUnloadItems.Count != repGen.GenericReportMain.GenericReportMainItems.Count)
                            {
                                DialogResult dr = MessageBox.Show("Не все вложенные отчеты генератора будут обработаны выгрузкой. Подключить недостающие автоматически?", "Формирование выгрузки", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                // Yes runs MakeSameReportItemsByMainProcess on the generic report.
                                // No goes on with the counts still unequal. Cancel stops without a
                                // server call.
                                if (dr == DialogResult.Yes)
                                {
                                    MakeSameReportItemsByMainProcess.Run(repGen, true);
                                }
                                else if (dr == DialogResult.Cancel)
                                {
                                    process.SendOnServer = false;
                                    return;
                                }
                            }
                            var grt = repGen.GenericReportMain.GenericReportTemplates;
                            // The array is sized to the template count. With one template, slot 0
                            // is filled directly; with several, the array is replaced by the
                            // form's selection.
                            GENERIC_REPORT_TEMPLATE[] grta = new GENERIC_REPORT_TEMPLATE[grt.Count];
                            // For example, three templates open the choice form, one is used as
                            // is, and zero gives a warning and stops.
                            if (grt.Count > 1)
                            {
                                GenericReportTemplateChooseForm grtcf = new GenericReportTemplateChooseForm(grt);
                                if (grtcf.ShowDialog() == DialogResult.OK)
                                {
                                    grta = (GENERIC_REPORT_TEMPLATE[])grtcf.GetSelectedObjects;
                                    if (grta.Length == 0)
                                    {
                                        MessageBox.Show("Не выбран ни один из предложенных шаблонов", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        process.SendOnServer = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    process.SendOnServer = false;
                                    return;
                                }
                            }
                            else
                            {
                                if (grt.Count == 1)
                                    grta.SetValue(grt[0], 0);
                                else
                                {
                                    MessageBox.Show("Отчет не имеет шаблона!", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    process.SendOnServer = false;
                                    return;
                                }
                            }
                            // Stored as a list, and only for generic reports; other unloads never
                            // set this parameter.
                            process.SetParameterValue("ChosenTemplates", grta.ToList());
                        }
                        List<UserQueryOperand> userOperands;
                        REPORT_UNLOAD.CollectUserQueryOperands(process, out userOperands, false, report);
                        Dictionary<string, ILexem> clientParameters2 = UserQueryOperand.ResolveUserQueryOperands(userOperands);
                        // A null result while operands exist stops the process. With no operands,
                        // the result is stored whatever it is.
                        if ((clientParameters2 == null) && (userOperands.Count > 0))
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        process.SetParameterValue("ClientParameters", clientParameters2);
                    }
                    else
                        base.Prepare(process, processOutput);
                    break;
                // Other process names go to the base module's preparation unchanged.
                default:
                    base.Prepare(process, processOutput);
                    break;
            }
        }
    }
}
