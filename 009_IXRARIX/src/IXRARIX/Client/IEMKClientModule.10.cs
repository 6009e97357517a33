/*
 * Adds a "view documents" action for SCHET_SLUCH entities. It registers a locale process bound to
 * that entity type and offers it as a command on those entities. When the process runs, it loads
 * the patient's SNILS and the medical organization code for the case. It then runs a separate
 * "ITI-9" process with them and reads the Error and Result elements from its XML reply. On success
 * it opens IEMKGetDocumentsForm with the result. The static process name and caption are shared by
 * the registration, the command and the process check, so all three always agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using GEst.Expression;

using IXRARIX.Entities;

using IXRARIX.Client.DataForms.IEMK;

using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms;
using RaldaVia.WinForms.Core;
using IXRARIX.Client.DataForms;
using RaldaVia.Reporting;

namespace IXRARIX.Client
{
    class IEMKClientModule : ClientModuleBase, IEntityCommandSource
    {
        /// <summary>
        /// Sets the shared static name and caption before any member runs, so GetLocaleProcesses,
        /// FillEntityCommands and OnProcessExecuting all see the same process name.
        /// </summary>
        static IEMKClientModule()
        {
            localeProcessName = "OpenFormITI-9";

            text_caption = "Просмотр документов из ЕИМК";
        }

        /// <summary>
        /// Registers no global commands; users reach the process only through FillEntityCommands.
        /// </summary>
        public override void RegisterCommands(CommandCollection commands, Hashtable features)
        { }

        public override List<LocaleProcess> GetLocaleProcesses()
        {
            List<LocaleProcess> localeProcesses = base.GetLocaleProcesses();

            // Appends the process to the base list, binding it to entity type "IES.SCHET_SLUCH".
            localeProcesses.Add(new LocaleProcess(localeProcessName, "IES.SCHET_SLUCH"));

            return localeProcesses;
        }

        public override void OnProcessExecuting(Process process, ProcessOutput processOutput)
        {
            object context = process.GetParameter("Context");

            EntityObject po = null;

            if (process.Object is EntityObject)
            {
                po = (EntityObject)process.Object;
            }

            // Only this module's process is handled; any other process name passes through
            // untouched.
            if (process.Name == "OpenFormITI-9")
            {
                String LPU = null;
                String snils = null;
                SCHET_SLUCH sluch = po as SCHET_SLUCH;
                if (sluch != null)
                {
                    // The three load-plan paths let one Load(false) call fetch the record's SNILS,
                    // the insured person's SNILS via the policy, and MCOD via the account cast to
                    // OMS_SCHET.
                    sluch.SetContext(new ClientLoadContext());
                    sluch.GetLoadPlan().AddPath(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaSNILS));
                    sluch.GetLoadPlan().AddPath(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipInsuredPolicy, INSURED_POLICY.sipInsured, INSURED.siaSNILS));
                    sluch.GetLoadPlan().AddPath(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new TypeCast("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                    sluch.Load(false);

                    if (sluch.SchetZap != null)
                    {
                        // The record's own SNILS wins; the insured person's SNILS is used only
                        // when the record's is null.
                        if (!((INullableValue)sluch.SchetZap.SNILS).IsNull())
                        {
                            snils = sluch.SchetZap.SNILS.AsString();
                        }
                        else if (sluch.SchetZap.Policy != null && sluch.SchetZap.Policy.Insured != null && !((INullableValue)sluch.SchetZap.Policy.Insured.SNILS).IsNull())
                        {
                            snils = sluch.SchetZap.Policy.Insured.SNILS.AsString();
                        }
                        // An empty value or the all-zero placeholder counts as no SNILS, which
                        // leads to the error message below.
                        if (String.IsNullOrEmpty(snils) || snils == "000-000-000 00")
                            snils = null;

                        OMS_SCHET schet = sluch.SchetZap.Schet as OMS_SCHET;
                        if (schet != null && schet.CODE_MO != null && !((INullableValue)schet.CODE_MO.MCOD).IsNull())
                            LPU = schet.CODE_MO.MCOD.AsString();
                    }
                }
                // Both SNILS and LPU code are required; if either is missing, no request is made.
                if (!String.IsNullOrEmpty(snils) && !String.IsNullOrEmpty(LPU))
                {
                    // Keeps digits only, for example "123-456-789 01" becomes "12345678901".
                    snils = snils.Trim().Replace("-", string.Empty).Replace(" ", string.Empty);

                    string xmlResult = "";
                    string errorText = "";

                    Process lProcess = new Process("ITI-9");
                    lProcess.SetParameterValue("lpuCode", LPU);
                    lProcess.SetParameterValue("snils", snils);
                    lProcess.SetParameterValue("error", "");
                    ProcessOutput lProcessOut1 = lProcess.Run();

                    // The output indexed by the process object holds the reply, and the "Fault"
                    // entry holds any exception, which is rethrown as is.
                    object lProcessOutput = lProcessOut1[lProcess];
                    Exception ex = (Exception)lProcessOut1["Fault"];

                    if (ex != null)
                    {
                        throw ex;
                    }
                    else if (lProcessOutput is string)
                    {
                        var xmlDoc = new XmlDocument();
                        // With no resolver, parsing the reply cannot fetch external resources; the
                        // XPath lookups match by local name, so namespace prefixes do not matter.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(lProcessOutput as string);
                        XmlNode nodeError = xmlDoc.SelectSingleNode("//*[local-name()='Error']");
                        if (nodeError != null)
                            errorText = nodeError.InnerText;

                        XmlNode nodeResult = xmlDoc.SelectSingleNode("//*[local-name()='Result']");
                        if (nodeResult != null)
                            xmlResult = nodeResult.InnerText;
                    }
                    // Error text is checked before Result; a non-string reply leaves both empty
                    // and ends in the not-found exception.
                    if (!String.IsNullOrEmpty(errorText))
                        throw new Exception(errorText);

                    if (string.IsNullOrEmpty(xmlResult))
                        throw new Exception("Не удалось найти пользователя на сервере ИЭМК");
                    // A fixed suffix is appended to the result before it is passed to the form.
                    xmlResult += "^^^&2.16.840.1.113883.12.203.80.84&ISO";

                    FormTask.Create(new IEMKGetDocumentsForm(xmlResult), true).Run();
                }
                else
                {
                    MessageBox.Show("Только для пациентов со СНИЛСом!", text_caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Reached after either the form or the message box, so the process stays
                // client-side; an exception thrown above skips it.
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Only SCHET_SLUCH gets a command, and both request types add the identical one.
        /// </summary>
        public void FillEntityCommands(CommandCollection collection, EntityObject bo, String context, CommandRequestType requestType)
        {
            if (bo is SCHET_SLUCH)
            {
                SCHET_SLUCH sluch = (SCHET_SLUCH)bo;

                if (requestType == CommandRequestType.List)
                {
                    collection.Add(UIHelper.CreateProcessCommand(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
                }
                else
                {
                    collection.Add(UIHelper.CreateProcessCommand(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
                }
            }
        }
    }
}
