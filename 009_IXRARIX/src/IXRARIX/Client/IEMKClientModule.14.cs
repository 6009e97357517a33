/*
 * Adds a client-side command to invoice case records that lists the patient's documents from the
 * IEMK server. DefineCommands offers the command on SCHET_SLUCH objects, and GetProcessKeys ties
 * its process name to that entity type. When that process runs, Prepare fetches the case's SNILS
 * and MO code and runs an ITI-9 process with them. It reads the Error and Result elements from the
 * XML reply and opens a documents form with the result. Without both values it shows an error box
 * instead, and in both outcomes it keeps the process off the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    class IEMKClientModule : ClientModuleBase, IContextCommandProvider
    {
        const string localeProcessName = "OpenFormITI-9";
        const string text_caption = "Просмотр документов из ЕИМК";

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processes = base.GetProcessKeys();

            // Pairs this module's process name with the SCHET_SLUCH entity type, so that process
            // raised on those records is routed to Prepare here.
            processes.Add(new ProcessKey(localeProcessName, "IES.SCHET_SLUCH"));

            return processes;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            object context = process.GetParameter("Context");

            GEst.Common.BaseObject bo = null;
            // If the process object is not a BaseObject, bo stays null, the cast below yields
            // null, and the case falls through to the error message.
            if (process.Object is GEst.Common.BaseObject)
            {
                bo = (GEst.Common.BaseObject)process.Object;
            }

            if (process.Name == localeProcessName)
            {
                string lpuCode = null;
                string snils = null;

                SCHET_SLUCH sCHET_SLUCH = bo as SCHET_SLUCH;
                if (sCHET_SLUCH != null)
                {
                    // The invoice record with its SNILS, its policy's insured person and the invoice's
                    // MO are loaded here (the paths its copy IEMKClientModule.10 reads), before the
                    // SNILS and MO code reads below.
                    sCHET_SLUCH.FetchAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaSNILS));
                    sCHET_SLUCH.FetchAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipPolicy, INSURED_POLICY.sipInsured, INSURED.siaSNILS));
                    sCHET_SLUCH.FetchAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                    sCHET_SLUCH.Fetch(true);

                    if (sCHET_SLUCH.SchetZap != null)
                    {
                        // The record's own SNILS takes precedence, and the insured person's SNILS
                        // from the policy is only the fallback.
                        if (!sCHET_SLUCH.SchetZap.SNILS.IsNull)
                        {
                            snils = sCHET_SLUCH.SchetZap.SNILS.Value;
                        }
                        else if (sCHET_SLUCH.SchetZap.Policy != null && sCHET_SLUCH.SchetZap.Policy.Insured != null && !sCHET_SLUCH.SchetZap.Policy.Insured.SNILS.IsNull)
                        {
                            snils = sCHET_SLUCH.SchetZap.Policy.Insured.SNILS.Value;
                        }
                        // An all-zero SNILS placeholder is treated like a missing one, so such
                        // patients get the error box rather than a lookup.
                        if ((String.IsNullOrEmpty(snils) || snils == "000-000-000 00"))
                        {
                            snils = null;
                        }

                        // The MO code is taken from the OMS invoice of the case's record.
                        OMS_SCHET LPU = sCHET_SLUCH.SchetZap.Schet as OMS_SCHET;
                        if (LPU != null && LPU.CODE_MO != null && !LPU.CODE_MO.MCOD.IsNull) { lpuCode = LPU.CODE_MO.MCOD.Value; }
                    }
                }

                if (!String.IsNullOrEmpty(snils) && !String.IsNullOrEmpty(lpuCode))
                {
                    // Strips separators, so for example "123-456-789 01" becomes "12345678901"
                    // before it is passed to ITI-9.
                    snils = snils.Trim().Replace("-", String.Empty).Replace(" ", String.Empty);
                    string result = "";
                    string error = "";

                    Process iti9_run = new Process("ITI-9");
                    iti9_run.SetParameterValue("lpuCode", lpuCode);
                    iti9_run.SetParameterValue("snils", snils);
                    iti9_run.SetParameterValue("error", "");
                    ProcessOutput po = iti9_run.Run();
                    object o = po[iti9_run];
                    // A fault reported by ITI-9 is rethrown as is, which aborts Prepare before any
                    // form is added or SendOnServer is set.
                    Exception xx = (Exception)po["Fault"];
                    if (xx != null)
                    {
                        throw xx;
                    }
                    else
                    {
                        if (o is String)
                        {
                            XmlDocument xd = new XmlDocument();
                            // With no resolver, external DTDs and entities referenced by the reply
                            // are not fetched while it is parsed.
                            xd.XmlResolver = null;
                            xd.LoadXml(o as String);
                            // Matching on local-name() finds the element whatever namespace prefix
                            // the reply uses, and SelectSingleNode takes the first match in
                            // document order.
                            XmlNode xa = xd.SelectSingleNode("//*[local-name()='Error']");
                            if (xa != null) { error = xa.InnerText; }
                            XmlNode xr = xd.SelectSingleNode("//*[local-name()='Result']");
                            if (xr != null) { result = xr.InnerText; }
                        }
                    }
                    // A non-empty Error element wins over any Result. An empty Result, including
                    // output that was not a string, is reported as the user not being found.
                    if (!String.IsNullOrEmpty(error))
                    {
                        throw new Exception(error);
                    }
                    else if (String.IsNullOrEmpty(result))
                    {
                        throw new Exception("Не удалось найти пользователя на сервере ИЭМК");
                    }

                    // The fixed suffix is appended to the returned identifier before it is handed
                    // to the form.
                    result = result + "^^^&2.16.840.1.113883.12.203.80.84&ISO";

                    // запуск формы с информацией о документах
                    process.Add(new Process("COMMAND_OPEN_FORM", new DataForms.IEMK.IEMKGetDocumentsForm(result)));
                }
                else
                {
                    MessageBox.Show("Только для пациентов со СНИЛСом!", text_caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Set on both the success and the no-SNILS branches, so this process is handled
                // only on the client.
                process.SendOnServer = false;
            }
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Whatever the request type, the same command is added for SCHET_SLUCH records. It
            // runs this module's process under the caption text and uses the IES.Client icon
            // resource.
            if (bo is SCHET_SLUCH)
            {
                SCHET_SLUCH sCHET_SLUCH = bo as SCHET_SLUCH;
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
                }
                else
                {
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
                }
            }
        }
    }
}
