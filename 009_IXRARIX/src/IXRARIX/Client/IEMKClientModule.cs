/*
 * Adds a client-side process for SCHET_SLUCH objects, a menu command that starts it, and the code
 * that runs it. When run, it reads the record's SNILS, falling back to the insured person's SNILS
 * through the policy, and the medical organisation code from the parent OMS_SCHET. It passes both
 * to a separate "ITI-9" process and searches the XML it returns for Error and Result elements. A
 * found result becomes a URL that opens an IEMKGetDocumentsForm. The registration, the menu
 * command and the RunProcess branch are tied together only by the same process name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using IXRARIX.Client.DataForms.IEMK;
using IXRARIX.Entities;
using GEst.Processes.Commands;
using GEst.Processes.UI;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.UI;
using RaldaVia.Expressions;
using GEst.Expression;
using RaldaVia.SDProcessing.Common;
using System.Xml;

namespace IXRARIX.Client
{
    class IEMKClientModule : ClientModuleBase, IBusinessObjectCommandProvider
    {

        /// <summary>
        /// Used by GetBODefinedProcesses and DefineCommands, but RunProcess compares against its
        /// own copy of the literal, so both must change together.
        /// </summary>
        static string localeProcessName = "OpenFormITI-9";
        public override void InvokeCommand(BaseCommandCollection commands, Hashtable features)
        {
        }

        public override List<BusinessObjectProcess> GetBODefinedProcesses()
        {
            // Keeps the processes the base registers and adds this one, bound to the
            // "IES.SCHET_SLUCH" type.
            var list = base.GetBODefinedProcesses();
            list.Add(new BusinessObjectProcess(localeProcessName, "IES.SCHET_SLUCH"));
            return list;
        }

        public override void RunProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");


            // A process with any other name passes through with no action.
            if (process.Name == "OpenFormITI-9")
            {
                string SNILS = null;
                string LPU = null;
                var bo = process.Object as SCHET_SLUCH;
                if (bo != null)
                {
                    // The loads below fetch the three paths read later: the record's own SNILS,
                    // the insured person's SNILS via the policy, and MCOD through a cast of the
                    // parent account to OMS_SCHET.
                    bo.LoadProperty(new GEst.Processes.DataBinding.LoadPropertyOptions());
                    bo.Load(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaSNILS));

                    bo.Load(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipInsuredPolicy, INSURED_POLICY.sipInsured, INSURED.siaSNILS));

                    bo.Load(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new IXRARIX.Expressions.As("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.siaMCOD));

                    bo.Validate(false); 

                    if (bo.SchetZap != null)
                    {
                        // The SNILS on the record takes precedence. The insured person's SNILS is
                        // read only when the record's has no value.
                        if (bo.SchetZap.SNILS.HasValue())
                        {
                            SNILS = bo.SchetZap.SNILS.GetValue();
                        }
                        else
                        {
                            if (bo.SchetZap.Policy != null && bo.SchetZap.Policy.Insured != null && bo.SchetZap.Policy.Insured.SNILS.HasValue())
                            {
                                SNILS = bo.SchetZap.Policy.Insured.SNILS.GetValue();
                            }
                        }

                        // An empty value or the all-zero pattern counts as no SNILS and leads to
                        // the message box branch.
                        if (String.IsNullOrEmpty(SNILS) ||SNILS == "000-000-000 00")
                        {
                            SNILS = null; 
                        }

                        // For any account type other than OMS_SCHET, the `as` cast gives null and
                        // LPU stays null.
                        var schet = bo.SchetZap.Schet as OMS_SCHET;

                        if (schet != null)
                        {
                            if (schet.CODE_MO != null && schet.CODE_MO.MCOD.HasValue())
                            {
                                LPU = schet.CODE_MO.MCOD.GetValue();
                            }
                        }
                    }
                }


                // Both values are needed. If either is missing, only a message box is shown.
                if (!String.IsNullOrEmpty(SNILS) && !String.IsNullOrEmpty(LPU))
                {
                    // Removes dashes and spaces, so "123-456-789 01" becomes "12345678901".
                    SNILS=SNILS.Trim().Replace("-", String.Empty).Replace(" ", String.Empty);
                    string URLViewMedicalDocuments = "";
                    string Error = "";
                    var proc = new RaldaVia.Common.Process("ITI-9");
                    proc.SetParameterValue("lpuCode", LPU);
                    proc.SetParameterValue("snils", SNILS);
                    proc.SetParameterValue("error", "");


                    // The output is indexed by the process itself for the result and by "Fault"
                    // for an exception. Any exception is rethrown unchanged.
                    ProcessOutput output = proc.Run();
                    object result = output[proc];
                    var fault = (Exception)output["Fault"];
                    if (fault != null)
                    {
                        throw fault;
                    }
                    else
                    {
                        // A result that is not a string skips parsing and leaves both strings
                        // empty, which ends in the user-not-found exception.
                        if (result is String)
                        {
                            XmlDocument xdoc = new XmlDocument();
                            xdoc.XmlResolver = null;
                            xdoc.LoadXml(result as string);
                            // local-name() matches the element whatever its namespace. The first
                            // match anywhere in the document is used.
                            var errNode = xdoc.SelectSingleNode("//*[local-name()='Error']");
                            if (errNode != null)
                            {
                                Error = errNode.InnerText;
                            }

                            var urlnOde = xdoc.SelectSingleNode("//*[local-name()='Result']");
                            if (urlnOde != null)
                            {
                                URLViewMedicalDocuments = urlnOde.InnerText;
                            }

                        }
                    }
                    // A non-empty Error is thrown even if a Result was also found.
                    if (!String.IsNullOrEmpty(Error))
                    {
                        throw new Exception(Error);
                    }
                    if (String.IsNullOrEmpty(URLViewMedicalDocuments))
                    {
                        throw new Exception("Не удалось найти пользователя на сервере ИЭМК");
                    }
                    else
                    {
                        // A fixed suffix is appended before the URL is passed to the form.
                        URLViewMedicalDocuments += "^^^&2.16.840.1.113883.12.203.80.84&ISO";
                        OpenFormProcess.Create(new IEMKGetDocumentsForm(URLViewMedicalDocuments), true).Run();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Только для пациентов со СНИЛСом!", text_caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                // Set only when the branch returns normally. Any thrown exception skips this line.
                process.SendOnServer = false;
            }


        }

        /// <summary>
        /// Serves as both the message box caption and the menu command text.
        /// </summary>
        static string text_caption = "Просмотр документов из ЕИМК";

        /// <summary>
        /// Only SCHET_SLUCH objects get the command. It carries localeProcessName, so choosing it
        /// starts the process handled in RunProcess.
        /// </summary>
        public void DefineCommands(BaseCommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            if (bo is SCHET_SLUCH)
            {
                var zSl = (SCHET_SLUCH)bo;
                if (requestType == RequestType.Query)
                {
                    collection.Insert(new MenuCommand(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
                }
                else
                {
                    collection.Insert(new MenuCommand(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
                }

            }
        }
    }
}
