/*
 * Client module that adds a document-viewing action for AccessRights objects and, when run, looks
 * up the patient through a subprocess before opening data for them. GetRequiredItems registers the
 * action under ActionName, OnDocumentAction gives its menu item a title and icon, and ExecProcess
 * handles a process whose type matches that name. ExecProcess preloads related data for the
 * context object and derives a SNILS and an LPU OID. It passes both to an "ITI-9" subprocess and
 * reads an Error or Result element from its XML reply. A non-empty Result, with a fixed suffix
 * removed, names the data-set process that is then run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;

namespace IesDocumentViewer
{
    class ViewerModule : ClientModuleBase, IClientModule2
    {
        public override void InitializeModule(MenuNode menu, Hashtable parameters)
        {
        }

        /// <summary>
        /// Starts from the reports the registry returns for this module and adds one binding that
        /// ties ActionName to "IES.SCHET_SLUCH".
        /// </summary>
        public override List<OperationModels.CommandBinding> GetRequiredItems()
        {
            List<OperationModels.CommandBinding> list = AppServices.OperationRegistry.GetReports(this);

            list.Add(new OperationModels.CommandBinding(ActionName, "IES.SCHET_SLUCH"));
            return list;
        }

        /// <summary>
        /// Sets the readonly action name and title once, before any instance method reads them.
        /// </summary>
        static ViewerModule()
        {
            ActionName = "OpenFormITI-9";
            ActionTitle = "Просмотр документов из ЕИМК";
        }

        static readonly string ActionName;

        static readonly string ActionTitle;

        public override void ExecProcess(RaldaVia.Common.Process process, ProcessOutput output)
        {
            // CheckParameter runs first; the cast below is done only when the parameter is a
            // BusinessObject, so any other value leaves context null.
            CheckParameter(process, "Context");
            BusinessObject context = null;
            if (GetParameter(process, "Context") is BusinessObject)
            {
                context = (BusinessObject)GetParameter(process, "Context");
            };

            // The literal matches the value the static constructor gives ActionName, so only this
            // module's action is handled.
            if (process.Type == "OpenFormITI-9")
            {
                string lpuCode = null;
                string snils = null;
                if (context is AccessRights)
                {
                    AccessRights case1 = (AccessRights)context;
                    EntityHelper.LoadNamedRole(case1, new ActAttributeRule());
                    // These three loads fetch the role chains read below (SMO, the insured
                    // contact's document, and the registry LPU's OID) before ObjectLoader.Load, so
                    // the field accessors find data already present.
                    AppServices.DataValueService.EnsureLoaded(ObjectScope.Of(case1), new ParameterFactory.AccessList(new AccessRightItem[] { AccessRights.OMS_Number_Role, OMS_Number.SMO_Role }));
                    AppServices.DataValueService.EnsureLoaded(ObjectScope.Of(case1), new ParameterFactory.AccessList(new AccessRightItem[] { AccessRights.OMS_Number_Role, OMS_Number.OMS_Blank_Role, OMS_Blank.InsuredContact_Role, InsuredContact.Document_Role }));
                    AppServices.DataValueService.EnsureLoaded(ObjectScope.Of(case1), new ParameterFactory.AccessList(new AccessRightItem[] { AccessRights.OMS_Number_Role, OMS_Number.Registry_Role, new ConstantValue("IES.OMS_SCHET"), SelectionEvent.LPU_Role, LPU.OID_Role }));

                    ObjectLoader.Load(case1, false);
                    if (CaseFields.OMS_Number(case1) != null)
                    {
                        // SNILS from the OMS number wins; the insured contact's document number is
                        // used only when that is empty and every link in the chain is non-null.
                        if (!string.IsNullOrEmpty(InsuredFields.SNILS(CaseFields.OMS_Number(case1))))
                            snils = Strings.Normalize(InsuredFields.SNILS(CaseFields.OMS_Number(case1)));
                        else if (OmsNumberFields.OMS_Blank(CaseFields.OMS_Number(case1)) != null && OmsBlankFields.InsuredContact(OmsNumberFields.OMS_Blank(CaseFields.OMS_Number(case1))) != null && !string.IsNullOrEmpty(InsuredContactFields.DocumentNumber(OmsBlankFields.InsuredContact(OmsNumberFields.OMS_Blank(CaseFields.OMS_Number(case1))))))
                            snils = Strings.Normalize(InsuredContactFields.DocumentNumber(OmsBlankFields.InsuredContact(OmsNumberFields.OMS_Blank(CaseFields.OMS_Number(case1)))));
                        // An all-zero SNILS counts as missing, so such a patient gets the message
                        // box instead of a lookup.
                        if (Strings.IsEmpty(snils) || snils == "000-000-000 00")
                            snils = null;

                        SelectionEvent reg = RegistryFields.Registry_LLO(CaseFields.OMS_Number(case1)) as SelectionEvent;
                        if (reg != null && LloRegistryFields.LPU(reg) != null && !string.IsNullOrEmpty(LpuFields.OID(LloRegistryFields.LPU(reg))))
                            lpuCode = Strings.Normalize(LpuFields.OID(LloRegistryFields.LPU(reg)));
                    }
                };

                // Both values are required; if either is empty, the message box is shown instead
                // of the lookup.
                if (!Strings.IsEmpty(snils) && !Strings.IsEmpty(lpuCode))
                {
                    // Trims and drops dashes and spaces, so "123-456-789 01" becomes
                    // "12345678901".
                    snils = Strings.Replace(Strings.Replace(Strings.Trim(snils), "-", string.Empty), " ", string.Empty);
                    string eserId = "", error = "";
                    RaldaVia.Common.Process subprocess = new RaldaVia.Common.Process("ITI-9");

                    SetArgument(subprocess, "lpuCode", lpuCode);
                    SetArgument(subprocess, "snils", snils);
                    SetArgument(subprocess, "error", "");

                    ProcessOutput subResult = ServiceManager.LocalProcessManager.ExecuteProcess(subprocess);
                    // The subprocess's reply is read back and expected to be an XML string; any
                    // other type leaves eserId empty and leads to the not-found exception.
                    object data = ProcessHelper.GetArgument(subResult, subprocess);
                    Exception subEx = (Exception)ProcessHelper.GetArgument(subResult, "Fault");
                    // A fault raised inside the subprocess is rethrown here, so no XML is parsed
                    // and the object view at the end is not shown.
                    if (subEx != null) { throw subEx; }
                    if (data is string)
                    {
                        System.Xml.XmlDocument document = new XmlDocument();
                        // With no resolver set, the parser does not fetch external resources named
                        // in the reply.
                        document.XmlResolver = null;
                        XmlHelper.LoadXml(document, data as string);
                        // local-name() matches Error and Result elements whatever namespace prefix
                        // the reply uses.
                        XmlNode errorNode = XmlHelper.SelectSingleNode(document, "//*[local-name()='Error']");
                        if (errorNode != null) { error = errorNode.InnerText; }
                        XmlNode resultNode = XmlHelper.SelectSingleNode(document, "//*[local-name()='Result']");
                        if (resultNode != null) { eserId = resultNode.InnerText; }
                    }
                    // A reported error wins over any Result value.
                    if (!Strings.IsEmpty(error))
                    {
                        throw new Exception(error);
                    }
                    else if (Strings.IsEmpty(eserId))
                    {
                        throw new Exception("Не удалось найти пользователя на сервере ИЭМК");
                    }
                    else
                    {
                        // Removes a fixed suffix from the returned identifier, and the rest is
                        // used as the metadata name for the data-set process.
                        eserId = RaldaVia.Common.Strings.Replace(eserId, "^^^&2.16.840.1.113883.12.203.80.84&ISO", "");
                        RaldaVia.Common.Process dsProcess = BASE.GetDsGetDataProcess(new MetaDataNameParameter(eserId), true);
                        ServiceManager.LocalProcessManager.ExecuteProcess(dsProcess);
                    }
                }
                else
                    MessageBox.Show("Только для пациентов со СНИЛСом!", ActionTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Runs after the message box or a successful lookup, but not after any exception
                // above.
                ClientManagerHelper.ShowObjectInfo(process, false);
            };
        }

        public void OnDocumentAction(MenuNode menu, BusinessObject obj, string groupType, ActionContext context)
        {
            // Only AccessRights objects get the action; for them both branches set the same title,
            // name and icon.
            if (obj is AccessRights)
            {
                if (context == ActionContext.Default)
                {
                    MenuIconHelper.SetIconData(menu, ClientMenuItemStyleDescriptor.Create(ActionTitle, ActionName), "IES.Client", "IES.Client.Resources.text_act.ico");
                    return;
                }
                MenuIconHelper.SetIconData(menu, ClientMenuItemStyleDescriptor.Create(ActionTitle, ActionName), "IES.Client", "IES.Client.Resources.text_act.ico");
            }
        }
    }
}
