/*
 * Builds the dictionary menu and handles dictionary processes on the client. InitializeModule runs
 * once per application, guarded by a static flag. It reads the IsDictionaryEdit and ShowPrimaryKey
 * features and builds the menu tree from the DICTIONARY_TYPE and DICTIONARY_LIST records, adding
 * only the lists the current user has a role for. GetProcessKeys declares which process names and
 * entities are secured: one COMMAND_OPEN_FORM key per listed dictionary, plus a fixed set. Prepare
 * handles those processes on the client. It chooses a form for the record being opened, adds
 * lookup filters for some schemas, proposes codes for new experts and MOs, exports F004, opens
 * history and applies mass edits. DefineCommands adds or removes context-menu entries that start
 * these processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;

using IXRARIX;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Client;
using RaldaVia.SDProcessing;
using GEst.UI;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using Path = GEst.Expression.Path;

namespace IXRARIX.Client
{
    internal partial class DictionariesClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// Static, so it is shared by every instance of the module. It is set only as the last step
        /// of InitializeModule. If CreateDictionaryTree throws, the flag stays false and a later
        /// call may try again. Once it is set, a second initialization on any instance throws.
        /// </summary>
        static bool isLoaded;
        /// <summary>
        /// True when the features table has an IsDictionaryEdit key. Prepare's generic-form branch
        /// reads it: without it, and without a loaded administration module, generic dictionary
        /// forms open read-only.
        /// </summary>
        bool isEditing;
        /// <summary>
        /// True when the features table has a ShowPrimaryKey key. It is passed only to the generic
        /// AutoDataForm that Prepare builds for dictionaries that have no form of their own.
        /// </summary>
        bool showPrimaryKey;

        /// <summary>
        /// Reports whether some instance has already finished InitializeModule. Because the flag is
        /// static, the answer does not depend on which instance is asked.
        /// </summary>
        static public bool IsLoaded { get { return isLoaded; } }
        /// <summary>
        /// Runs the one-time setup: it checks the static guard, reads the two feature flags, and
        /// builds the dictionary menu under the "Справочники" command node. The flags are read
        /// before the tree is built, and the guard is set only after the tree is built without
        /// error.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            // A second load is refused with an exception, not ignored, so two menu trees cannot be
            // built from the same module.
            if (isLoaded)
                throw new Exception("Повторная загрузка модуля справочников.");
            // The indexer returns the command node with this caption. Every dictionary folder and
            // list link created below hangs under this node.
            RaldaVia.Commands.Commands menu = commands["Справочники"];
            // A Hashtable indexer returns null for a missing key, so only the key's presence
            // matters here. A key stored with a null value also counts as absent.
            isEditing = features["IsDictionaryEdit"] != null;
            showPrimaryKey = features["ShowPrimaryKey"] != null;
            // This queries the dictionary types and lists and adds the menu commands. If it
            // throws, isLoaded stays false.
            CreateDictionaryTree(menu);
            isLoaded = true;
        }

        /// <summary>
        /// Returns the base module's keys, then one COMMAND_OPEN_FORM key for each row of
        /// DICTIONARY_LIST, then the fixed keys listed below. The list is returned without removing
        /// duplicates, so an entity that appears both in DICTIONARY_LIST and in the fixed list is
        /// added twice.
        /// </summary>
        public override System.Collections.Generic.List<ProcessKey> GetProcessKeys()
        {
            System.Collections.Generic.List<ProcessKey> securedProcesses = base.GetProcessKeys();
            // This adds the dictionary keys in "<schema>.<entity>" form, built from the database,
            // before the fixed keys are appended.
            CreateDictionaryProcessKeys(securedProcesses);
            // Each fixed key pairs the process name handled in Prepare with an entity name in the
            // same dotted form that Prepare compares against BaseObject.DataName.
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.VISIT_STANDARTS"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_DEPARTMENT"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_DEPARTMENT_ADDRESS"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_ADDRESS"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_ADDRESS_LICENSE_WORK"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.F014_DENY_LEXEM"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.F014_DENY_REASON"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.F014_DENY_TYPE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.V018_VMP_TYPE_PREV"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.V019_VMP_METHOD_PREV"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.Q022_FLK_MPR_TYPE_MD"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.Q023_MEK_MPR_TYPE_MD"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SANK_TYPES"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DICTIONARY_BASE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_LICENSE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_MEDICAL_TYPE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_TYPE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_DATE_TYPE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_SERVICE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_GROUPING"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_MKB"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_NOMENCLATURE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_PRICE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_LICENSE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_TARIFF_TYPE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_CAPITA_TARIFF"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.BUILD_FILE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_KATEGORY"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_SPECIALITY"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_INCLUDE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_EXCLUDE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_DIPLOM"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_REQUISITE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_CERTIFICATE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_UCH_ST"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_PREPARE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_LICENSE_USL_OK"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_LICENSE_PROFILE"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FIRST_NAME"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.LAST_NAME"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PATRONYMIC"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.STOP_LIST_ERROR"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REP_LIST_ERROR"));
            securedProcesses.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.WEEKEND_DICTIONARY"));
            // These keys cover the process branches in Prepare that are not tied to one entity.
            // They have a null second part. ViewHistory and MassEdit below are tied to
            // IES.DICTIONARY_BASE, the only entity for which DefineCommands offers those two
            // commands.
            securedProcesses.Add(new ProcessKey("NewExpert", null));
            securedProcesses.Add(new ProcessKey("UnloadF004", null));
            securedProcesses.Add(new ProcessKey("ViewHistory", "IES.DICTIONARY_BASE"));
            securedProcesses.Add(new ProcessKey("MassEdit", "IES.DICTIONARY_BASE"));
            securedProcesses.Add(new ProcessKey("NewF003Mo", null));
            
            return securedProcesses;
        }

        /// <summary>
        /// Dispatches on the process name. Each handled branch does its work in the client UI and
        /// sets SendOnServer to false before it breaks. The default case changes nothing. New work
        /// is started by adding child processes to the incoming process, such as COMMAND_OPEN_FORM
        /// with a form or a new record.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    // The "as" cast gives null when the parameter is absent or is not a string.
                    // Every later comparison with context therefore treats a missing context like
                    // an unmatched one.
                    string context = process.GetParameter("Context") as String;
                    // A direct cast, so a process object that is not a BaseObject throws here
                    // before any form is chosen.
                    BaseObject cur = (BaseObject)process.Object;
                    GEst.UI.Common.IForm result = null;
                    // The outer switch matches only IES.PLAN_DICTIONARY. Every other DataName
                    // drops into the nested switch inside its default branch.
                    switch (cur.DataName)
                    {
                        case "IES.PLAN_DICTIONARY":
                            result = new PlanDictionaryForm(); break;
                        default:
                            switch (cur.DataName)
                            {
                                case "IES.ADDRESS":
                                    result = new AddressForm(); break;
                                case "IES.STREET":
                                    result = new StreetForm(); break;
                                case "IES.CITY":
                                    result = new CityForm(); break;
                                case "IES.RAJON":
                                    result = new RajonForm(); break;
                                case "IES.REGION":
                                    result = new RegionForm(); break;
                                case "IES.COUNTRY":
                                    result = new CountryForm(); break;
                                case "IES.DISTRICT":
                                    result = new DistrictForm(); break;
                                case "IES.POLITICAL_DISTRICT":
                                    result = new PoliticalDistrictForm(); break;
                                // A build-file record gets a form only when the context is exactly
                                // "BF". In any other context, result stays null and the check
                                // after the switch adds no open-form process.
                                case BUILD_FILE._Entity:
                                    if (context != null && context == "BF")
                                        result = new BuildFileForm();
                                    break;
                                case "IES.F004_EXPERT":
                                    result = new F004ExpertForm(); break;
                                case "IES.EXPERT_SPECIALITY":
                                    result = new ExpertSpecialityForm(); break;
                                case F001_TFOMS._Entity:
                                    result = new F001TfomsForm(); break;
                                case F002_SMO._Entity:
                                    result = new F002SmoForm(); break;
                                case F003_MO._Entity:
                                    result = new F003MoForm(); break;
                                case "IES.MES":
                                    result = new MesForm(); break;
                                case "IES.MKB":
                                    result = new MKBForm(); break;
                                case "IES.T002_DOCTOR":
                                    result = new T002DoctorForm(); break;
                                case "IES.T001_SERVICES":
                                    result = new T001ServicesForm(); break;
                                case "IES.MO_CAPITA_TARIFF":
                                    result = new MoCapitaTariffForm(); break;
                                case "IES.MO_SERVICE":
                                    result = new MoServiceForm(); break;
                                // Only a new record has its LexemType preset; an existing record
                                // keeps its stored value. For example, a new record opened with
                                // context "CalcSum" gets LexemType 1, and with any other or no
                                // context it gets 0. The form is created in both cases.
                                case "IES.F014_DENY_LEXEM":
                                    if (cur.IsNew)
                                    {
                                        F014_DENY_LEXEM tmpDl = (F014_DENY_LEXEM)cur;
                                        tmpDl.LexemType.Value = context == "CalcSum" ? 1 : 0;
                                    }
                                    result = new F014DenyLexemForm(); break;
                                case "IES.F014_DENY_REASON":
                                    result = new F014DenyReasonForm(); break;
                                case "IES.F014_DENY_TYPE":
                                    result = new F014DenyTypeForm(); break;
                                case "IES.EXPERT_KATEGORY":
                                    result = new ExpertKategoryForm(); break;
                                case "IES.EXPERT_INCLUDE":
                                    result = new ExpertIncludeForm(); break;
                                case "IES.EXPERT_EXCLUDE":
                                    result = new ExpertExcludeForm(); break;
                                case "IES.EXPERT_DIPLOM":
                                    result = new ExpertDiplomForm(); break;
                                case "IES.EXPERT_REQUISITE":
                                    result = new ExpertRequisiteForm(); break;
                                case "IES.EXPERT_CERTIFICATE":
                                    result = new ExpertCertificateForm(); break;
                                case "IES.EXPERT_UCH_ST":
                                    result = new ExpertUchStForm(); break;
                                case "IES.EXPERT_PREPARE":
                                    result = new ExpertPrepareForm(); break;
                                case "IES.WEEKEND_DICTIONARY":
                                    result = new AutoDataForm(); break;
                                case SMO_ERRORS._Entity:
                                    result = new SmoDefectForm(); break;
                                case "IES.MO_ADDRESS":
                                    result = new MoAddressForm(); break;
                                case "IES.MO_LICENSE":
                                    result = new MoLicenseForm(); break;
                                // The same entity opens with one of two forms. The context
                                // "MOCard" picks MoDepartmentWithoutLicensesForm, and anything
                                // else, including null, picks MoDepartmentForm.
                                case "IES.MO_DEPARTMENT":
                                    if (context != null && context == "MOCard")
                                        result = new MoDepartmentWithoutLicensesForm();
                                    else
                                        result = new MoDepartmentForm();
                                    break;
                                case "IES.V019_VMP_METHOD":
                                    result = new V019VmpMethodForm();
                                    break;
                                // Any DataName not listed above gets the generic AutoDataForm.
                                // Data is assigned here, before the schema-specific setup that
                                // follows calls InitControls on this form.
                                default:
                                    result = new AutoDataForm() { ShowPrimaryKey = showPrimaryKey };
                                    result.Data = cur;
                                    // Editing stays allowed if either the administration module is
                                    // loaded or the IsDictionaryEdit feature was present. Only
                                    // when both are missing is ForceReadOnly set.
                                    if (!AdministrationClientModule.IsLoaded() && !isEditing)
                                        ((AutoDataForm)result).ForceReadOnly = true;
                                    // Each schema case below follows one pattern. It calls
                                    // InitControls with the record's Apartment, looks up controls
                                    // by attribute name, and sets a HiddenFilter on those that
                                    // exist. A missing control is skipped. A control that exists
                                    // but is not a DbcLinkBox2 makes the cast throw.
                                    AutoDataForm adf;
                                    switch (cur.Description.SchemaName)
	                                {
	                                    case "NSI_MO":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // For SUBLEVEL_A, the hidden filter is TYPE_OBJ =
                                            // "SUBLEVEL_A", using the attribute's own name as the
                                            // TYPE_OBJ value. Most single-criterion filters below
                                            // follow this pattern.
                                            Control mo_sublevelControl = adf.GetControlByAttrName("SUBLEVEL_A");
                                            if (mo_sublevelControl != null)
                                            {
                                                ((DbcLinkBox2)mo_sublevelControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("SUBLEVEL_A"));
                                            }
                                            break;
                                        case "NSI_SERVICE":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // The service schema has two link boxes, each filtered
                                            // on TYPE_OBJ equal to its own attribute name: ED_IZM
                                            // here and GR_PLAN next.
                                            Control service_units_dictionaryControl = adf.GetControlByAttrName("ED_IZM");
                                            if (service_units_dictionaryControl != null)
                                            {
                                                ((DbcLinkBox2)service_units_dictionaryControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("ED_IZM"));
                                            }
                                            Control service_planning_groupControl = adf.GetControlByAttrName("GR_PLAN");
                                            if (service_planning_groupControl != null)
                                            {
                                                ((DbcLinkBox2)service_planning_groupControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("GR_PLAN"));
                                            }
                                            break;
                                        case "NSI_TARIF":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // The tariff schema filters three link boxes: VID_MP,
                                            // USL_OK and VOZR. Each matches TYPE_OBJ against its
                                            // own attribute name, and each is applied only if its
                                            // control is found.
                                            Control tarif_typeControl = adf.GetControlByAttrName("VID_MP");
                                            if (tarif_typeControl != null)
                                            {
                                                ((DbcLinkBox2)tarif_typeControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("VID_MP"));
                                            }
                                            Control tarif_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (tarif_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)tarif_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            Control tarif_ageControl = adf.GetControlByAttrName("VOZR");
                                            if (tarif_ageControl != null)
                                            {
                                                ((DbcLinkBox2)tarif_ageControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("VOZR"));
                                            }
                                            break;
                                        case "NSI_PROFIL":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // The next four schemas each filter only the USL_OK
                                            // link, with the same TYPE_OBJ = "USL_OK" criterion.
                                            Control profile_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (profile_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)profile_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            break;
                                        case "NSI_ICOEF":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            Control icoef_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (icoef_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)icoef_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            break;
                                        case "NSI_RSLT":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            Control result_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (result_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)result_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            break;
                                        case "NSI_ISHOD":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            Control ishod_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (ishod_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)ishod_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            break;
                                        case "NSI_PVP":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // Here the path has two steps, REGION then REGION, so
                                            // the criterion compares an attribute reached through
                                            // the linked record's REGION with the constant string,
                                            // not TYPE_OBJ.
                                            Control region_pvpControl = adf.GetControlByAttrName("SMOCOD");
                                            if (region_pvpControl != null)
                                            {
                                                ((DbcLinkBox2)region_pvpControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("REGION"), new StepString("REGION")), new ConstOperand("46000000"));
                                            }
                                            break;
                                        case "NSI_DVS":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // This uses the same two-step REGION criterion as the
                                            // NSI_PVP case, applied to this schema's SMOCOD link.
                                            Control region_dvsControl = adf.GetControlByAttrName("SMOCOD");
                                            if (region_dvsControl != null)
                                            {
                                                ((DbcLinkBox2)region_dvsControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("REGION"), new StepString("REGION")), new ConstOperand("46000000"));
                                            }
                                            break;
                                        case "NSI_DVN":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // The SEX link is filtered on TYPE_OBJ = "SEX", like
                                            // the other single-attribute filters.
                                            Control lgot_sex_Control = adf.GetControlByAttrName("SEX");
                                            if (lgot_sex_Control != null)
                                            {
                                                ((DbcLinkBox2)lgot_sex_Control).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("SEX"));
                                            }
                                            break;
                                        case "NSI_PROV":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // Two links are filtered here: VID_PROV and USL_OK,
                                            // each on TYPE_OBJ equal to its attribute name.
                                            Control prov_typeControl = adf.GetControlByAttrName("VID_PROV");
                                            if (prov_typeControl != null)
                                            {
                                                ((DbcLinkBox2)prov_typeControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("VID_PROV"));
                                            }
                                            Control prov_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (prov_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)prov_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            break;
                                        case "NSI_OTD":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // Two links are filtered here: USL_OK and TYPE_OTD.
                                            // TYPE_OTD matches TYPE_OBJ against its own name, like
                                            // the others.
                                            Control otd_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (otd_ucovControl != null)
                                            {
                                                ((DbcLinkBox2)otd_ucovControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK"));
                                            }
                                            Control otd_kslpControl = adf.GetControlByAttrName("TYPE_OTD");
                                            if (otd_kslpControl != null)
                                            {
                                                ((DbcLinkBox2)otd_kslpControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("TYPE_OTD"));
                                            }
                                            break;
                                        case "NSI_GDG":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            Control gdg_sexControl = adf.GetControlByAttrName("SEX");
                                            if (gdg_sexControl != null)
                                            {
                                                ((DbcLinkBox2)gdg_sexControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("SEX"));
                                            }
                                            // USL_OK gets a nested filter. log1 holds the TYPE_OBJ
                                            // criterion and, as a member, log2. log2 is built with
                                            // ConditionType.Or over CODE_OBJ "01", "02", "04" and
                                            // "05". A record with code "03", for example, matches
                                            // no member of that Or group. log1 uses the Criteria
                                            // default combination.
                                            Control gdg_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (gdg_ucovControl != null)
                                            {
                                                DbcLinkBox2 tmp = (DbcLinkBox2)gdg_ucovControl;
                                                Criteria log1 = new Criteria();
                                                log1.Add(new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK")));
                                                Criteria log2 = new Criteria(ConditionType.Or);
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("01")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("02")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("04")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("05")));
                                                log1.Add(log2);
                                                tmp.HiddenFilter = log1;
                                            }
                                            break;
                                        case "NSI_ODG":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // TYPE_EXC gets the plain TYPE_OBJ filter, and USL_OK
                                            // below gets the same nested four-code filter as in
                                            // the NSI_GDG case.
                                            Control odg_excControl = adf.GetControlByAttrName("TYPE_EXC");
                                            if (odg_excControl != null)
                                            {
                                                ((DbcLinkBox2)odg_excControl).HiddenFilter =
                                                    new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("TYPE_EXC"));
                                            }
                                            Control odg_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (odg_ucovControl != null)
                                            {
                                                DbcLinkBox2 tmp = (DbcLinkBox2)odg_ucovControl;
                                                Criteria log1 = new Criteria();
                                                log1.Add(new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK")));
                                                Criteria log2 = new Criteria(ConditionType.Or);
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("01")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("02")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("04")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("05")));
                                                log1.Add(log2);
                                                tmp.HiddenFilter = log1;
                                            }
                                            break;
                                        case "NSI_KDG":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // This is the same nested USL_OK filter as in the
                                            // NSI_GDG case: TYPE_OBJ = "USL_OK" with an Or group
                                            // of the codes 01, 02, 04 and 05.
                                            Control kdg_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (kdg_ucovControl != null)
                                            {
                                                DbcLinkBox2 tmp = (DbcLinkBox2)kdg_ucovControl;
                                                Criteria log1 = new Criteria();
                                                log1.Add(new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK")));
                                                Criteria log2 = new Criteria(ConditionType.Or);
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("01")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("02")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("04")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("05")));
                                                log1.Add(log2);
                                                tmp.HiddenFilter = log1;
                                            }
                                            break;
                                        case "NSI_KSG":
                                            adf = (AutoDataForm)result;
                                            adf.InitControls(cur.Apartment);
                                            // Again the nested USL_OK filter with the four
                                            // CODE_OBJ values. The four copies are separate
                                            // objects, so changing one does not affect the others.
                                            Control ksg_ucovControl = adf.GetControlByAttrName("USL_OK");
                                            if (ksg_ucovControl != null)
                                            {
                                                DbcLinkBox2 tmp = (DbcLinkBox2)ksg_ucovControl;
                                                Criteria log1 = new Criteria();
                                                log1.Add(new Criterion(new Path(new StepString("TYPE_OBJ")), new ConstOperand("USL_OK")));
                                                Criteria log2 = new Criteria(ConditionType.Or);
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("01")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("02")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("04")));
                                                log2.Add(new Criterion(new Path(new StepString("CODE_OBJ")), new ConstOperand("05")));
                                                log1.Add(log2);
                                                tmp.HiddenFilter = log1;
                                            }
                                            break;
                                        // Other schemas get the generic form with no extra link
                                        // filters, and InitControls is not called here for them.
                                        default:
                                            break;
	                                }
                                    break;
                            }
                            break;
                    }
                    // Of all the cases, only the build-file case without the "BF" context leaves
                    // result null. Every other path creates a form.
                    if (result != null)
                    {
                        // The record is assigned again for every chosen form. Forms created by the
                        // specific cases are bound here, and the generic form receives the same
                        // object it already holds.
                        result.Data = cur;
                        // The form is sent as the object of a child COMMAND_OPEN_FORM process. The
                        // open-form work is handed to that child, not done in this branch.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", result));
                    }
                    process.SendOnServer = false;
                    break;
                case "NewExpert":
                    // This looks up one existing expert to propose the next code. Top = 1 limits
                    // the result to at most one row, ordered by N_EXPERT.
                    Query flt1 = new Query("IES.F004_EXPERT");
                    flt1.Condition = new Criterion(F004_EXPERT.siaN_EXPERT, new ConstOperand(null), true);
                    flt1.AddLexemToOrderBy(F004_EXPERT.siaN_EXPERT, true);
                    flt1.Top = 1;
                    QueryResult experts = flt1.Run();
                    CustomNumberForm newExpertNum;
                    // With no expert rows, the parameterless dialog opens without a proposed
                    // number.
                    if (experts.Count > 0)
                    {
                        F004_EXPERT experts0 = (F004_EXPERT)experts[0];
                        // The query returns at most one row, ordered by N_EXPERT, and that row's
                        // code is taken as the base for the proposal. Example: "0001234" gives
                        // 1235, shown as "0001235". The value "9999999" wraps the proposal to
                        // "0000000" rather than producing an eighth digit. A code that is not all
                        // digits makes int.Parse throw here, before the dialog opens.
                        int code = experts0.N_EXPERT.Value != "9999999" ? int.Parse(experts0.N_EXPERT.Value) + 1 : 0;
                        newExpertNum = new CustomNumberForm(code.ToString("D7"), "Введите уникальный номер добавляемого эксперта", "Код нового эксперта");
                    }
                    else
                        newExpertNum = new CustomNumberForm();
                    // Only OK creates a record. On cancel, no child process is added, but
                    // SendOnServer is still cleared below.
                    if (newExpertNum.ShowDialog() == DialogResult.OK)
                    {
                        // The entered number becomes the code of the new expert, a new record handed
                        // to COMMAND_OPEN_FORM on the next pass.
                        F004_EXPERT result1 = (F004_EXPERT)BaseObject.GetInstance("IES.F004_EXPERT", true);
                        result1.N_EXPERT.Value = newExpertNum.Number;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", result1));
                    }
                    process.SendOnServer = false;
                    break;

                case "NewF003Mo":
                    // This uses the same lookup as NewExpert, on F003_MO and its MCOD attribute,
                    // to propose the next six-digit code.
                    Query flt2 = new Query("IES.F003_MO");
                    flt2.Condition = new Criterion(F003_MO.siaMCOD, new ConstOperand(null), true);
                    flt2.AddLexemToOrderBy(F003_MO.siaMCOD, true);
                    flt2.Top = 1;
                    QueryResult fl = flt2.Run();
                    CustomNumberForm newMoNum;
                    if (fl.Count > 0)
                    {
                        F003_MO mo = (F003_MO)fl[0];
                        // This follows the same rule as the expert code, but with six digits (MCOD).
                        // Example: "000417" gives 418, shown as "000418", and "999999" wraps to
                        // "000000". A non-numeric MCOD makes int.Parse throw.
                        int code = mo.MCOD.Value != "999999" ? int.Parse(mo.MCOD.Value) + 1: 0;
                        newMoNum = new CustomNumberForm(code.ToString("D6"), "Введите уникальный код МО", "Код новой МО");
                    }
                    else
                    {
                        // Without any MO row, this two-argument dialog keeps the prompt and title
                        // but has no proposed code.
                        newMoNum = new CustomNumberForm("Введите уникальный код МО", "Код новой МО"); 
                    }
                    if (newMoNum.ShowDialog() == DialogResult.OK)
                    {
                        // The entered code is written to MCOD of a new MO record, which is then
                        // opened through a child COMMAND_OPEN_FORM process, as for experts.
                        F003_MO result2 = (F003_MO)BaseObject.GetInstance("IES.F003_MO", true);
                        result2.MCOD.Value = newMoNum.Number;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", result2));
                    }
                    process.SendOnServer = false;
                    break;
				
                case "UnloadF004":
                    // The export runs only after the user picks a file. Cancelling the save dialog
                    // skips the server call entirely.
                    SaveFileDialog xmlSaveFileDialog = new SaveFileDialog();
                    xmlSaveFileDialog.DefaultExt = ".XML";
                    xmlSaveFileDialog.Filter = "XML файл (*.XML)|*.XML";
                    if (xmlSaveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // GetF004XML is run as a separate process. Its output is looked up by that
                        // process object and cast to string, so a non-string output throws before
                        // anything is written.
                        RaldaVia.Common.Process p = new RaldaVia.Common.Process("GetF004XML");
                        RaldaVia.Common.ProcessOutput outt = p.Run();
                        // File.WriteAllText replaces any existing file at the chosen path. The
                        // text is encoded with code page 1251, not the default UTF-8.
                        File.WriteAllText(xmlSaveFileDialog.FileName, (String)outt[p], Encoding.GetEncoding(1251));
                    }
                    process.SendOnServer = false;
                    break;
                case "ViewHistory":
                    BaseObject curClass = (BaseObject)process.Object;
                    // The list command targets the change-log entity IES.DICTIONARY_BASE_CHANGE,
                    // titled with its caption.
                    OpenListCommand historyLink = new OpenListCommand("Изменения, связанные с записью", "IES.DICTIONARY_BASE_CHANGE");
                    // History shows changes whose DictionaryBase refers to the current record. The
                    // hidden link is opened directly, not shown in the menu.
                    historyLink.Filter = new Criterion(DICTIONARY_BASE_CHANGE.sipDictionaryBase, new ConstOperand(curClass));

                    // Execute opens the filtered list directly, without adding a child process as
                    // the other branches do.
                    historyLink.Execute();

                    process.SendOnServer = false;
                    break;
                case "MassEdit":
                    // Mass edit has two modes, chosen by how many child processes the head process
                    // has. A head with no children is a single invocation: the user picks a filter
                    // and the server changes every matching record. Otherwise each selected record
                    // runs this branch once, and the edit is applied when the last one arrives.
                    BaseObject currObject = (BaseObject)process.Object;
                    RaldaVia.Common.Process head = process.GetHeadProcess();
                    if (head.Count == 0)
                    {
                        // SelectForm is built for the current record's entity and run with
                        // ForceModal set. SelectedLexem is read right after Run returns.
                        SelectForm sForm = new SelectForm(currObject.DataName);
                        RaldaVia.Common.Process currProcess = GEst.Processes.UI.OpenFormProcess.Create(sForm, true);
                        currProcess.SetParameterValue("ForceModal", true);
                        currProcess.Run();
                        Lexem lg = sForm.SelectedLexem;
                        // Short-circuit: when a filter was chosen, no warning is shown. When it is
                        // null, the warning says every element of the list will be changed, and
                        // only OK continues.
                        if (lg != null || MessageBox.Show("ФИЛЬТР НЕ УКАЗАН!\n\rИЗМЕНЕНИЮ ПОДВЕРГНУТСЯ все ЭЛЕМЕНТЫ СПИСКА!\n\rОТМЕНИТЬ ЭТО ДЕЙСТВИЕ БУДЕТ СЛОЖНО И очень ДОЛГО!\n\rВы уверены что хотите продолжить?",
                            "ВНИМАНИЕ! ATTENTION! ACHTUNG!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            // A fresh instance of the same entity acts as a template. The user
                            // fills in only the fields to set, and the template's modified state
                            // decides whether anything is sent.
                            BaseObject dictCurrentObject = BaseObject.GetInstance(currObject.DataName, false);
                            IESAutoDataForm form = new IESAutoDataForm("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
                            form.Data = dictCurrentObject;
                            currProcess = GEst.Processes.UI.OpenFormProcess.Create(form, true);
                            currProcess.SetParameterValue("ForceModal", true);
                            currProcess.Run();
                            // If the user changed nothing, or closed the form without edits, no
                            // server process runs.
                            if (dictCurrentObject.IsModified())
                            {
                                RaldaVia.Common.Process MassDictionaryBaseEdit = new RaldaVia.Common.Process("MassDictionaryBaseEdit", dictCurrentObject);
                                // The lexem may be null here if the user confirmed the warning,
                                // and it is passed on as is.
                                MassDictionaryBaseEdit.SetParameterValue("Lexem", lg); 
                                MassDictionaryBaseEdit.Run();
                            }
                        }
                    }
                    else
                    {
                        // IDList accumulates the selected records on the shared head process
                        // across the sibling MassEdit runs. The "as" cast yields null on the first
                        // run, when nothing is stored yet.
                        System.Collections.Generic.List<BaseObject> idList = head.GetParameterValue("IDList") as System.Collections.Generic.List<BaseObject>;
                        if (idList == null)
                        {
                            idList = new System.Collections.Generic.List<BaseObject>();
                        }
                        idList.Add(currObject);

                        // The edit form opens only when every sibling has added its record. For
                        // example, with three selected records, head.Count is 3. The first two
                        // runs store lists of 1 and 2 records, and the third reaches 3 and opens
                        // the form.
                        if (idList.Count == head.Count)
                        {
                            BaseObject dictCurrentObjectMass = BaseObject.GetInstance(currObject.DataName, false);
                            IESAutoDataForm formMass = new IESAutoDataForm("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
                            formMass.Data = dictCurrentObjectMass;
                            RaldaVia.Common.Process currProcessMass = GEst.Processes.UI.OpenFormProcess.Create(formMass, true);
                            currProcessMass.SetParameterValue("ForceModal", true);
                            currProcessMass.Run();
                            if (dictCurrentObjectMass.IsModified())
                            {
                                // Only fields the user assigned on the template are copied, by
                                // name, onto every collected record. Unassigned fields keep each
                                // record's own values.
                                foreach (ObjectField nameField in dictCurrentObjectMass.Fields)
                                {
                                    if (nameField.IsAssigned)
                                    {
                                        foreach (BaseObject dict in idList)
                                        {
                                            dict.SetAttribute(nameField.Name, nameField.Value);
                                        }
                                    }
                                }
                                // One SaveProcess per record is placed under a BLANK_PROCESS
                                // container, so all saves run from a single Run call.
                                RaldaVia.Common.Process process2 = new RaldaVia.Common.Process("BLANK_PROCESS");
                                foreach (BaseObject dict in idList)
                                {
                                    process2.Add(GEst.Processes.SaveProcess.Create(dict));
                                }
                                process2.Run();
                            }
                        }
                        else
                        {
                            // The list is written back so the next sibling run continues it. On
                            // the first run, this stores the newly created list.
                            head.SetParameterValue("IDList", idList);
                        }
                    }
                    process.SendOnServer = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adjusts the context commands for the selected object, checking the cases in order. An
        /// F004 expert gets the export command only. A DICTIONARY_BASE record outside "Selection"
        /// gets history and mass edit. In "Selection" context, other objects lose the open, new,
        /// delete and history commands. selectedObject must not be null, since the second test
        /// reads its DataName.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject selectedObject, string context, GEst.CommandsRequestType requestType)
        {
            if (selectedObject is F004_EXPERT)
            {
                collection.Add(new ProcessCommand("Выгрузить справочник F004", "UnloadF004"));
            }
            else
                if (selectedObject.DataName == "IES.DICTIONARY_BASE" && context != "Selection")
                {
                    // These command names match the ViewHistory and MassEdit branches in Prepare
                    // and the ProcessKeys declared for IES.DICTIONARY_BASE.
                    collection.Add(new ProcessCommand("История изменений", "ViewHistory"));
                    collection.Add(new ProcessCommand("Редактировать", "MassEdit"));
                }
                else
                    if (context == "Selection")
                    {
                        // In "Selection" context, records can only be picked. The commands are
                        // removed by name, and RemoveByName is given the caption used when history
                        // was added.
                        collection.RemoveByName(BaseObject.OpenFormCommandName);
                        collection.RemoveByName(BaseObject.NewObjectCommandName);
                        collection.RemoveByName(BaseObject.DeleteObjectCommandName);
                        collection.RemoveByName("История изменений");
                    }
        }

        /// <summary>
        /// Appends one COMMAND_OPEN_FORM key per dictionary list row. item[1] is the schema name
        /// and item[0] is the entity name, in the order of the LexemList. For example, schema "IES"
        /// and entity "MES" give the key "IES.MES". Rows with fewer than two values are skipped.
        /// </summary>
        private void CreateDictionaryProcessKeys(System.Collections.Generic.List<ProcessKey> list)
        {
            // This reads the schema and entity name of every listed dictionary.
            QueryValue flt2 = new QueryValue { EntityName = "IES.DICTIONARY_LIST" };
            flt2.Value = new LexemList(new ILexem[] { new Path(DICTIONARY_LIST.sipEntities, ENTITIES.siaEntName), new Path(DICTIONARY_LIST.sipEntities, ENTITIES.sipSchema, SCHEMAS.siaName) });
            // Each result row is an object array with one value per lexem in the order given
            // above. string.Format writes a null value as an empty string.
            System.Collections.Generic.List<object[]> collection = flt2.Run();
            foreach (object[] item in collection)
                if (item.Length > 1)
                    list.Add(new ProcessKey("COMMAND_OPEN_FORM", string.Format("{0}.{1}", item[1], item[0])));
        }

        /// <summary>
        /// Builds the menu folders from DICTIONARY_TYPE rows, sorted by Code. Dotted codes form a
        /// hierarchy: foldersDictionary maps each code to a path of descriptions joined by "/". For
        /// example, "1" with "A" maps to "A", and "1.2" with "B" maps to "A/B". A parent code must
        /// come before its children in the sorted rows, or the parent lookup throws.
        /// </summary>
        private void CreateDictionaryTree(RaldaVia.Commands.Commands cc)
        {
            Dictionary<string, string> foldersDictionary = new Dictionary<string, string>();
            Query flt1 = new Query("IES.DICTIONARY_TYPE");
            flt1.AddLexemToOrderBy(DICTIONARY_TYPE.siaCode, false);
            foreach (DICTIONARY_TYPE item in flt1.Run())
            {
                // For a repeated code, only the first row registers a path, but every row, repeats
                // included, still adds its nodes below.
                if (!foldersDictionary.ContainsKey(item.Code.Value))
                {
                    if (item.Code.Value.Contains("."))
                    {
                        // LastIndexOf takes the nearest parent. For example, "1.2.3" has the
                        // parent key "1.2", whose path must already be stored.
                        string parentKey = item.Code.Value.Substring(0, item.Code.Value.LastIndexOf("."));
                        foldersDictionary.Add(item.Code.Value, foldersDictionary[parentKey] + "/" + item.Description.Value);
                    }
                    else
                        foldersDictionary.Add(item.Code.Value, item.Description.Value);
                }
                // Top-level codes hang directly under the root command. Dotted codes are placed
                // under the node found by indexing the root with the parent's stored path string.
                if (item.Code.Value.Contains("."))
                {
                    var parentKey = item.Code.Value.Substring(0, item.Code.Value.LastIndexOf("."));
                    if (foldersDictionary.ContainsKey(parentKey))
                    {
                        RaldaVia.Commands.Commands foldersLink = cc[foldersDictionary[parentKey]];
                        AddNodesByDictionaryType(item, foldersLink);
                    }
                }
                else
                {
                    AddNodesByDictionaryType(item, cc);
                }
            }
        }

        /// <summary>
        /// Gets or creates the node for this type's description under the given parent, then adds
        /// an OpenListCommand for each of the type's lists that the current user may see. The node
        /// is looked up even if no list qualifies.
        /// </summary>
        private void AddNodesByDictionaryType(DICTIONARY_TYPE dictType, RaldaVia.Commands.Commands foldersLink)
        {
            RaldaVia.Commands.Commands lk = foldersLink[dictType.Description.Value];
            foreach (BaseObject tt in dictType.DictionaryLists)
            {
                DICTIONARY_LIST type = (DICTIONARY_LIST)tt;
                // The current user is read from the local configuration on each iteration. Role
                // checks depend on the user at the moment the menu is built.
                var user = LocalConfiguration.CurrentUser;
                // A list appears in the menu only if the current user holds at least one of its
                // roles.
                if (type.DictionaryListRoless.FirstOrDefault(x => user.IsInRole(((DICTIONARY_LIST_ROLES)x).Roles.RoleName.Value)) != null)
                {
                    OpenListCommand link = new OpenListCommand(type.Name.Value,
                    // The link has the form "<schema>.<entity>". It is the same
                    // two-part dotted form that CreateDictionaryProcessKeys registers as
                    // COMMAND_OPEN_FORM keys.
                        type.Entities.FullName);
                    lk.Add(link);
                }
            }
        }
    }
}
