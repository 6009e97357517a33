/*
 * Builds and serves the dictionaries section of the client. LoadModule turns IES.DICTIONARY_TYPE
 * and IES.DICTIONARY_LIST rows into a folder tree of view commands filtered by role, and
 * CreateProcessesKeys registers the process names and entities the module answers. ExecuteProcess
 * handles those processes on the client: it picks an edit form for a dictionary object, suggests
 * keys for new F004 expert and F003 records, exports F004 as XML, shows change history and applies
 * bulk edits. AddMenuMembers offers context-menu commands whose process names lead back into
 * ExecuteProcess. The isEditing and showPrimaryKey settings are read by the form-opening code, so
 * LoadModule must run before forms open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GEst.Expression;
using GEst.UI;
using GEst.UI.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.Services;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using Path = GEst.Expression.Path;
using AutoDataForm = RaldaVia.Client.AutoDataForm;

namespace IXRARIX.Client
{
    internal partial class DictionariesClientModule : RaldaVia.Client.ClientModuleBase, IObjectMenuProvider
    {
        #region ClientModuleBase Implementation

        /// <summary>
        /// Reports whether LoadModule has finished. A static property can only read a static field,
        /// so isLoaded is shared by every instance of the module in the running application rather
        /// than kept per instance.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return isLoaded;
            }
        }

        /// <summary>
        /// Loads the module exactly once per application: a second call throws, even from another
        /// instance. The feature flags are read by presence only. Any non-null value under the key
        /// turns a flag on, so a stored boxed false still enables it, and only a missing key or a
        /// null value leaves it off.
        /// </summary>
        public override void LoadModule(SDModuleContentCollection commands, Hashtable features)
        {
            // This guard works only because isLoaded is set at the very end. If the tree building
            // below throws, the flag stays false and a later attempt to load is not rejected.
            if (isLoaded)
                throw new Exception("Повторная загрузка модуля справочников.");
            
            // Every dictionary folder and command created by CreateDictionaryTree goes under this
            // single commands folder, which GetCommandsFolder returns for the given name.
            SDModuleContentCollection cmds = commands.GetCommandsFolder("Справочники");

            // isEditing feeds the read-only rule in the default branch of COMMAND_OPEN_FORM.
            // There, together with the state of the administration module, it decides whether a
            // generic dictionary form may be edited.
            isEditing = features["IsDictionaryEdit"] != null;
            // showPrimaryKey is copied into every generic AutoDataForm opened by the default
            // branch of COMMAND_OPEN_FORM. Forms created by dedicated cases do not receive it.
            showPrimaryKey = features["ShowPrimaryKey"] != null;

            CreateDictionaryTree(cmds);
            // The flag is set only after the tree is complete, which is what lets a failed load be
            // retried.
            isLoaded = true;
        }

        /// <summary>
        /// Returns every process key the module handles, in four groups: the base keys, one
        /// COMMAND_OPEN_FORM key per entity referenced from IES.DICTIONARY_LIST, a fixed set of
        /// COMMAND_OPEN_FORM keys for named entities, and keys for the custom commands handled in
        /// ExecuteProcess.
        /// </summary>
        public override List<ProcessKey> CreateProcessesKeys()
        {
            // The list from the base class is extended in place and returned, so the keys it
            // already holds are kept and come first.
            List<ProcessKey> list = base.CreateProcessesKeys();
            // The keys built from the dictionary list are added before the fixed ones. If an
            // entity appears both there and below, the list holds two equal keys, because nothing
            // here removes duplicates.
            CreateDictionaryProcessKeys(list);

            // Each key pairs a process name with a full entity name in schema.entity form. This is
            // the same shape that CreateDictionaryProcessKeys builds from the dictionary list
            // rows.
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.VISIT_STANDARTS"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_DEPARTMENT"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_DEPARTMENT_ADDRESS"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_ADDRESS"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_ADDRESS_LICENSE_WORK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.F014_DENY_LEXEM"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.F014_DENY_REASON"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.F014_DENY_TYPE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.V018_VMP_TYPE_PREV"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.V019_VMP_METHOD_PREV"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.Q022_FLK_MPR_TYPE_MD"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.Q023_MEK_MPR_TYPE_MD"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SANK_TYPES"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DICTIONARY_BASE"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_LICENSE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_MEDICAL_TYPE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_TYPE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_DATE_TYPE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_SERVICE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_GROUPING"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_MKB"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_NOMENCLATURE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MES_PRICE"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_LICENSE"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_TARIFF_TYPE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_CAPITA_TARIFF"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.BUILD_FILE"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_KATEGORY"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_SPECIALITY"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_INCLUDE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_EXCLUDE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_DIPLOM"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_REQUISITE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_CERTIFICATE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_UCH_ST"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERT_PREPARE"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_LICENSE_USL_OK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MO_LICENSE_PROFILE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FIRST_NAME"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.LAST_NAME"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PATRONYMIC"));

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.STOP_LIST_ERROR"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REP_LIST_ERROR"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.WEEKEND_DICTIONARY"));

            // Commands that do not act on one entity are keyed with a null entity name. The
            // explicit string cast picks the constructor overload that takes a string. The names
            // must match the case labels in ExecuteProcess and the process names in the menu items
            // from AddMenuMembers.
            list.Add(new ProcessKey("NewExpert", (string)null));
            list.Add(new ProcessKey("UnloadF004", (string)null));
            // These three commands are keyed to IES.DICTIONARY_BASE, the same entity for which
            // AddMenuMembers offers them as context-menu items.
            list.Add(new ProcessKey("ViewHistory", "IES.DICTIONARY_BASE"));
            list.Add(new ProcessKey("MassEdit", "IES.DICTIONARY_BASE"));
            list.Add(new ProcessKey("EditWithFilter", "IES.DICTIONARY_BASE"));

            // Registers the command that creates a new IES.F003_MO record. Like NewExpert, it is
            // keyed with a null entity name.
            list.Add(new ProcessKey("NewF003Mo", (string)null));

            return list;
        }

        /// <summary>
        /// Runs the client side of a process chosen by its name. Each handled case sets
        /// SendOnServer to false, so none of them is forwarded to the server. A process name that
        /// matches no case falls through the switch and leaves SendOnServer as it was.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        // Context is an optional parameter. The as-cast yields null when the
                        // parameter is missing or is not a string, and the branches below only
                        // compare it with fixed values, so null simply matches none of them.
                        string context = process.GetParameter("Context") as string;
                        // The process object must be a DataObject. Any other type makes this
                        // explicit cast throw InvalidCastException before a form is chosen.
                        DataObject temp = (DataObject)process.Object;
                        IForm form = null;

                        // Plan dictionaries are matched by entity name before the schema switch.
                        // They therefore always get PlanDictionaryForm and never reach the generic
                        // fallback in the default branch.
                        if (temp.GetSchema().GetEntName().Value == "IES.PLAN_DICTIONARY")
                        {
                            form = new PlanDictionaryForm();
                        }

                        else
                            switch (temp.GetSchema().Value)
                            {
                                // Entities with a dedicated form class get that form here. Each
                                // form is bound to the object only after the switch, in the shared
                                // block that follows it.
                                case "IES.ADDRESS":
                                    {
                                        form = new AddressForm();
                                    }
                                    break;

                                case "IES.STREET":
                                    {
                                        form = new StreetForm();
                                    }
                                    break;

                                case "IES.CITY":
                                    {
                                        form = new CityForm();
                                    }
                                    break;

                                case "IES.RAJON":
                                    {
                                        form = new RajonForm();
                                    }
                                    break;

                                case "IES.REGION":
                                    {
                                        form = new RegionForm();
                                    }
                                    break;

                                case "IES.COUNTRY":
                                    {
                                        form = new CountryForm();
                                    }
                                    break;

                                case "IES.DISTRICT":
                                    {
                                        form = new DistrictForm();
                                    }
                                    break;

                                case "IES.POLITICAL_DISTRICT":
                                    {
                                        form = new PoliticalDistrictForm();
                                    }
                                    break;

                                case "IES.BUILD_FILE":
                                    {
                                        // A build-file form is opened only when the request
                                        // carries the context BF. Any other context, or none,
                                        // leaves form null, so the request finishes without
                                        // opening anything.
                                        if (context != null && context == "BF")
                                        {
                                            form = new BuildFileForm();
                                        }
                                    }
                                    break;

                                case "IES.F004_EXPERT":
                                    {
                                        // Expert records, including the new ones created by the
                                        // NewExpert case, open in this dedicated form.
                                        form = new F004ExpertForm();
                                    }
                                    break;

                                case "IES.EXPERT_SPECIALITY":
                                    form = new ExpertSpecialityForm();
                                    break;

                                case "IES.F001_TFOMS":
                                    {
                                        form = new F001TfomsForm();
                                    }
                                    break;

                                case "IES.F002_SMO":
                                    {
                                        form = new F002SmoForm();
                                    }
                                    break;

                                case "IES.F003_MO":
                                    {
                                        // F003 records, including the new ones created by the
                                        // NewF003Mo case, open in this dedicated form.
                                        form = new F003MoForm();
                                    }
                                    break;

                                case "IES.MES":
                                    {
                                        form = new MesForm();
                                    }
                                    break;

                                case "IES.MKB":
                                    {
                                        form = new MKBForm();
                                    }
                                    break;

                                case "IES.T002_DOCTOR":
                                    {
                                        form = new T002DoctorForm();
                                    }
                                    break;

                                case "IES.T001_SERVICES":
                                    {
                                        form = new T001ServicesForm();
                                    }
                                    break;

                                case "IES.MO_CAPITA_TARIFF":
                                    form = new MoCapitaTariffForm();
                                    break;

                                case "IES.MO_SERVICE":
                                    {
                                        form = new MoServiceForm();
                                    }
                                    break;

                                case "IES.F014_DENY_LEXEM":
                                    {
                                        // The lexem type is preset only on records that are still
                                        // new, and existing records keep their stored type. For
                                        // example, a new lexem opened with context CalcSum gets
                                        // type 1, while one opened with any other context, or with
                                        // none, gets type 0.
                                        if (temp.IsNew())
                                        {
                                            // The object has to be an instance of the
                                            // F014_DENY_LEXEM entity class, or this cast throws
                                            // before the type is set.
                                            Entities.F014_DENY_LEXEM lexem = (Entities.F014_DENY_LEXEM)temp;
                                            if (context == "CalcSum")
                                            {
                                                lexem.LexemType.Set(1);
                                            }
                                            else
                                            {
                                                lexem.LexemType.Set(0);
                                            }            
                                        }
                                        // The form is created for both new and existing lexems;
                                        // only the preset above depends on whether the record is
                                        // new.
                                        form = new F014DenyLexemForm();                              
                                    }
                                    break;

                                case "IES.F014_DENY_REASON":
                                    {
                                        form = new F014DenyReasonForm();
                                    }
                                    break;

                                case "IES.F014_DENY_TYPE":
                                    {
                                        form = new F014DenyTypeForm();
                                    }
                                    break;

                                case "IES.EXPERT_KATEGORY":
                                    {
                                        form = new ExpertKategoryForm();
                                    }
                                    break;

                                case "IES.EXPERT_DIPLOM":
                                    {
                                        form = new ExpertDiplomForm();
                                    }
                                    break;

                                case "IES.EXPERT_INCLUDE":
                                    {
                                        form = new ExpertIncludeForm();
                                    }
                                    break;

                                case "IES.EXPERT_EXCLUDE":
                                    form = new ExpertExcludeForm();
                                    break;

                                case "IES.EXPERT_CERTIFICATE":
                                    {
                                        form = new ExpertCertificateForm();
                                    }
                                    break;

                                case "IES.EXPERT_REQUISITE":
                                    {
                                        form = new ExpertRequisiteForm();
                                    }
                                    break;

                                case "IES.EXPERT_UCH_ST":
                                    {
                                        form = new ExpertUchStForm();
                                    }
                                    break;

                                case "IES.EXPERT_PREPARE":
                                    {
                                        form = new ExpertPrepareForm();
                                    }
                                    break;

                                case "IES.SMO_ERRORS":
                                    {
                                        form = new SmoDefectForm();
                                    }
                                    break;

                                case "IES.MO_ADDRESS":
                                    {
                                        form = new MoAddressForm();
                                    }
                                    break;

                                case "IES.MO_LICENSE":
                                    {
                                        form = new MoLicenseForm();
                                    }
                                    break;

                                case "IES.MO_DEPARTMENT":
                                    {
                                        // The department entity opens in a form without licenses
                                        // when the request comes with the MOCard context, and in
                                        // the full department form in every other case.
                                        if (context == "MOCard")
                                        {
                                            form = new MoDepartmentWithoutLicensesForm();
                                        }
                                        else
                                        {
                                            form = new MoDepartmentForm();
                                        }
                                    }
                                    break;

                                case "IES.V019_VMP_METHOD":
                                    form = new V019VmpMethodForm();
                                    break;

                                case "IES.WEEKEND_DICTIONARY":
                                    {
                                        // Unlike the default branch, this generic form gets
                                        // neither the ShowPrimaryKey setting nor the forced
                                        // read-only rule, and it is bound to its data only after
                                        // the switch.
                                        form = new AutoDataForm();
                                    }
                                    break;

                                default:
                                    {
                                        // Any schema without a dedicated form falls back to the
                                        // generic AutoDataForm, which shows the primary key
                                        // according to the ShowPrimaryKey feature read in
                                        // LoadModule.
                                        form = new AutoDataForm { ShowPrimaryKey = showPrimaryKey };
                                        // The data is bound here already, ahead of the
                                        // schema-specific control setup below. The shared block
                                        // after the switch binds the same object again.
                                        form.Data = temp;
                                        // Read-only is forced only when both conditions hold: the
                                        // administration module is not loaded and the
                                        // IsDictionaryEdit feature is absent. For example, with
                                        // the administration module loaded, the form stays
                                        // editable even though isEditing is false.
                                        if ((AdministrationClientModule.IsLoaded() == false) && (isEditing == false))
                                            ((AutoDataForm)form).ForceReadOnly = true;

                                        // This inner switch uses the schema name, not the full
                                        // entity name tested above. For the listed schemas it
                                        // narrows the choices offered by some link boxes, and
                                        // other schemas keep the unfiltered generic form.
                                        switch (temp.GetSchemaName())
                                        {
                                            case "NSI_MO":
                                                {
                                                    // InitControls has to run first, so that
                                                    // GetControlByAttrName can find the controls built
                                                    // for the schema. A control that is not found comes
                                                    // back as null and is simply skipped.
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control levelBox = autoForm.GetControlByAttrName("SUBLEVEL_A");
                                                    // The control found must be a DbcLinkBox2, or the
                                                    // cast throws. Its hidden filter limits the choices
                                                    // to linked rows whose TYPE_OBJ equals the
                                                    // attribute's own name, here SUBLEVEL_A.
                                                    if (levelBox != null)
                                                        ((DbcLinkBox2)levelBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("SUBLEVEL_A"));
                                                }
                                                break;
                                            // The same pattern applies to two boxes: ED_IZM offers
                                            // only rows of type ED_IZM, and GR_PLAN offers only
                                            // rows of type GR_PLAN.
                                            case "NSI_SERVICE":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control izmBox = autoForm.GetControlByAttrName("ED_IZM");
                                                    if (izmBox != null)
                                                        ((DbcLinkBox2)izmBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("ED_IZM"));
                                                    Control planBox = autoForm.GetControlByAttrName("GR_PLAN");
                                                    if (planBox != null)
                                                        ((DbcLinkBox2)planBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("GR_PLAN"));
                                                }
                                                break;

                                            // Three link boxes are filtered for this schema, each
                                            // to rows whose TYPE_OBJ is the box's own attribute
                                            // name: VID_MP, USL_OK and VOZR.
                                            case "NSI_TARIF":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control mpBox = autoForm.GetControlByAttrName("VID_MP");
                                                    if (mpBox != null)
                                                        ((DbcLinkBox2)mpBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("VID_MP"));
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                    Control ageBox = autoForm.GetControlByAttrName("VOZR");
                                                    if (ageBox != null)
                                                        ((DbcLinkBox2)ageBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("VOZR"));
                                                }
                                                break;

                                            // For this schema only the USL_OK box is filtered, to
                                            // rows whose TYPE_OBJ is USL_OK.
                                            case "NSI_PROFIL":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                }
                                                break;

                                            // For this schema only the USL_OK box is filtered,
                                            // with the same type condition as for NSI_PROFIL.
                                            case "NSI_ICOEF":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                }
                                                break;

                                            // For this schema only the USL_OK box is filtered,
                                            // with the same type condition as for NSI_PROFIL.
                                            case "NSI_RSLT":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                }
                                                break;

                                            // For this schema only the USL_OK box is filtered,
                                            // with the same type condition as for NSI_PROFIL.
                                            case "NSI_ISHOD":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                }
                                                break;

                                            // Here the SMOCOD box is not filtered on TYPE_OBJ.
                                            // Instead a two-step path, the REGION attribute of the
                                            // linked REGION, must equal the fixed code given as a
                                            // constant.
                                            case "NSI_PVP":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control anotherSmoBox = autoForm.GetControlByAttrName("SMOCOD");
                                                    if (anotherSmoBox != null)
                                                        ((DbcLinkBox2)anotherSmoBox).HiddenFilter = new Equal(new Path(new AttrName("REGION"), new AttrName("REGION")), new ConstValue("46000000"));
                                                }
                                                break;

                                            // This schema gets the same SMOCOD region filter as
                                            // NSI_PVP.
                                            case "NSI_DVS":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control anotherSmoBox = autoForm.GetControlByAttrName("SMOCOD");
                                                    if (anotherSmoBox != null)
                                                        ((DbcLinkBox2)anotherSmoBox).HiddenFilter = new Equal(new Path(new AttrName("REGION"), new AttrName("REGION")), new ConstValue("46000000"));
                                                }
                                                break;

                                            // For this schema only the SEX box is filtered, to
                                            // rows whose TYPE_OBJ is SEX.
                                            case "NSI_DVN":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control vidBox = autoForm.GetControlByAttrName("SEX");
                                                    if (vidBox != null)
                                                        ((DbcLinkBox2)vidBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("SEX"));
                                                }
                                                break;

                                            // Two boxes are filtered here, VID_PROV and USL_OK,
                                            // each by TYPE_OBJ equal to its attribute name.
                                            case "NSI_PROV":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control vidBox = autoForm.GetControlByAttrName("VID_PROV");
                                                    if (vidBox != null)
                                                        ((DbcLinkBox2)vidBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("VID_PROV"));
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                }
                                                break;

                                            // Two boxes are filtered here, USL_OK and TYPE_OTD,
                                            // each by TYPE_OBJ equal to its attribute name.
                                            case "NSI_OTD":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                        ((DbcLinkBox2)uslOkBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK"));
                                                    Control typeOtdBox = autoForm.GetControlByAttrName("TYPE_OTD");
                                                    if (typeOtdBox != null)
                                                        ((DbcLinkBox2)typeOtdBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("TYPE_OTD"));
                                                }
                                                break;

                                            // Besides the plain SEX filter, the USL_OK box of this
                                            // schema gets a compound filter that also restricts
                                            // the allowed codes.
                                            case "NSI_GDG":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control vidBox = autoForm.GetControlByAttrName("SEX");
                                                    if (vidBox != null)
                                                        ((DbcLinkBox2)vidBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("SEX"));
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                    {
                                                        DbcLinkBox2 linkBox = (DbcLinkBox2)uslOkBox;
                                                        // The outer group is built with its default
                                                        // operation and holds the TYPE_OBJ condition
                                                        // together with a nested group. The nested group is
                                                        // an explicit OR over CODE_OBJ, so it matches codes
                                                        // 01, 02, 04 and 05. For example, CODE_OBJ 04
                                                        // satisfies the nested group, while 03 never does.
                                                        LogicalGroup filter = new LogicalGroup();
                                                        filter.Add(new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK")));
                                                        LogicalGroup codes = new LogicalGroup(LogicalOperation.Or);
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("01")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("02")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("04")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("05")));
                                                        filter.Add(codes);
                                                        linkBox.HiddenFilter = filter;
                                                    }
                                                }
                                                break;

                                            // The TYPE_EXC box gets the plain type filter, and the
                                            // USL_OK box gets the same compound filter as for
                                            // NSI_GDG.
                                            case "NSI_ODG":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control exceptionBox = autoForm.GetControlByAttrName("TYPE_EXC");
                                                    if (exceptionBox != null)
                                                        ((DbcLinkBox2)exceptionBox).HiddenFilter = new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("TYPE_EXC"));
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                    {
                                                        DbcLinkBox2 linkBox = (DbcLinkBox2)uslOkBox;
                                                        LogicalGroup filter = new LogicalGroup();
                                                        filter.Add(new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK")));
                                                        LogicalGroup codes = new LogicalGroup(LogicalOperation.Or);
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("01")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("02")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("04")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("05")));
                                                        filter.Add(codes);
                                                        linkBox.HiddenFilter = filter;
                                                    }
                                                }
                                                break;

                                            // The USL_OK box gets the same compound filter as for
                                            // NSI_GDG. A new filter object is built for this form
                                            // rather than shared with another form.
                                            case "NSI_KDG":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                    {
                                                        DbcLinkBox2 linkBox = (DbcLinkBox2)uslOkBox;
                                                        LogicalGroup filter = new LogicalGroup();
                                                        filter.Add(new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK")));
                                                        LogicalGroup codes = new LogicalGroup(LogicalOperation.Or);
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("01")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("02")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("04")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("05")));
                                                        filter.Add(codes);
                                                        linkBox.HiddenFilter = filter;
                                                    }
                                                }
                                                break;

                                            // The USL_OK box gets the same compound filter as for
                                            // NSI_GDG, again built as a new filter object.
                                            case "NSI_KSG":
                                                {
                                                    AutoDataForm autoForm = (AutoDataForm)form;
                                                    autoForm.InitControls(temp.GetSchema());
                                                    Control uslOkBox = autoForm.GetControlByAttrName("USL_OK");
                                                    if (uslOkBox != null)
                                                    {
                                                        DbcLinkBox2 linkBox = (DbcLinkBox2)uslOkBox;
                                                        LogicalGroup filter = new LogicalGroup();
                                                        filter.Add(new Equal(new Path(new AttrName("TYPE_OBJ")), new ConstValue("USL_OK")));
                                                        LogicalGroup codes = new LogicalGroup(LogicalOperation.Or);
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("01")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("02")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("04")));
                                                        codes.Add(new Equal(new Path(new AttrName("CODE_OBJ")), new ConstValue("05")));
                                                        filter.Add(codes);
                                                        linkBox.HiddenFilter = filter;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    break;
                            }
                        // form stays null only in the build-file case without the BF context. In
                        // every other case the form is bound to the object and opened through a
                        // child COMMAND_OPEN_FORM process that carries the form.
                        if (form != null)
                        {
                            form.Data = temp;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }
                        // The form opens on the client, and the request itself is not sent to the
                        // server.
                        process.SendOnServer = false;
                        break;
                    }

                // Suggests the next expert number, lets the user confirm or change it, and then
                // creates and opens a new IES.F004_EXPERT record that uses the chosen number as
                // its key.
                case "NewExpert":
                    {
                        // Only N_EXPERT is fetched, and Top limits the result to the first row of
                        // the ordered query. That row's number plus one becomes the suggestion.
                        EntityQuery query = new EntityQuery("IES.F004_EXPERT");
                        query.SetResults(new ResultFields(F004_EXPERT.siaN_EXPERT));
                        query.OrderBy(F004_EXPERT.siaN_EXPERT, true);
                        query.Top = 1;
                        GEst.Data.DataCollection schemas = query.Execute();

                        CustomNumberForm form;
                        if (schemas.Count > 0)
                        {
                            F004_EXPERT expert = (F004_EXPERT)schemas[0];
                            // The number is parsed as an int, so a value that is not numeric
                            // throws FormatException. 9999999 wraps around to 0. Otherwise,
                            // 0000123 gives 124, which D7 pads back to 0000124. D7 pads to at
                            // least seven digits and never truncates.
                            int forNumber = expert.N_EXPERT.Value == "9999999" ? 0 : int.Parse(expert.N_EXPERT.Value) + 1;
                            form = new CustomNumberForm(forNumber.ToString("D7"), "Введите уникальный номер добавляемого эксперта", "Код нового эксперта");
                        }
                        else
                        {
                            // With no experts in the table, the dialog opens with its
                            // parameterless defaults and no computed suggestion.
                            form = new CustomNumberForm();
                        }

                        // If the dialog is cancelled, no record is created, and the process still
                        // stays on the client.
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // The number from the dialog is passed to CreateNewDataObject as the
                            // key of the new record. A fresh GUID is assigned before the record is
                            // opened.
                            F004_EXPERT expert = (F004_EXPERT)DataObject.CreateNewDataObject("IES.F004_EXPERT", form.Number);
                            expert.CreateNewGUID();
                            // The new record is opened through a child COMMAND_OPEN_FORM process,
                            // the same route that the open-form case in this method handles.
                            process.Add(new Process("COMMAND_OPEN_FORM", expert));
                        }

                        process.SendOnServer = false;
                        break;
                    }

                // Follows the same flow as NewExpert for IES.F003_MO, keyed by MCOD and padded to
                // six digits. 999999 wraps to 0, and 004512 gives 004513. A value that is not
                // numeric throws while it is parsed.
                case "NewF003Mo":
                    {
                        EntityQuery query = new EntityQuery("IES.F003_MO");
                        query.SetResults(new ResultFields(F003_MO.siaMCOD));
                        query.OrderBy(F003_MO.siaMCOD, true);
                        query.Top = 1;
                        GEst.Data.DataCollection schemas = query.Execute();

                        CustomNumberForm form;
                        if (schemas.Count > 0)
                        {
                            F003_MO expert = (F003_MO)schemas[0];
                            int forNumber = expert.MCOD.Value == "999999" ? 0 : int.Parse(expert.MCOD.Value) + 1;
                            form = new CustomNumberForm(forNumber.ToString("D6"), "Введите уникальный код МО", "Код новой МО");
                        }
                        else
                        {
                            // Unlike NewExpert, the empty case still passes the prompt and the
                            // caption; it only leaves out a suggested code.
                            form = new CustomNumberForm("Введите уникальный код МО", "Код новой МО");
                        }

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            F003_MO expert = (F003_MO)DataObject.CreateNewDataObject("IES.F003_MO", form.Number);
                            expert.CreateNewGUID();
                            process.Add(new Process("COMMAND_OPEN_FORM", expert));
                        }

                        process.SendOnServer = false;
                        break;
                    }

                // Exports F004 to an XML file chosen by the user. The text comes from a separate
                // GetF004XML process that is run with no object, and the result is read from the
                // output under that process.
                case "UnloadF004":
                    {
                        SaveFileDialog dialog = new SaveFileDialog();
                        dialog.DefaultExt = ".XML";
                        dialog.Filter = "XML файл (*.XML)|*.XML";
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            Process getXml = new Process("GetF004XML");
                            ProcessOutput output = getXml.Run();
                            // The output is cast to string and written with code page 1251.
                            // File.WriteAllText replaces any existing file, and a cancelled dialog
                            // writes nothing.
                            File.WriteAllText(dialog.FileName, (string)output[getXml], System.Text.Encoding.GetEncoding(1251));
                        }
                        process.SendOnServer = false;
                        break;
                    }

                // Shows the change history of one dictionary record in a list whose rows cannot be
                // picked.
                case "ViewHistory":
                    {
                        DataObject dicBase = (DataObject)process.Object;

                        ViewDataChangeProcess viewProcess = new ViewDataChangeProcess();

                        viewProcess.FormName = "Изменения, связанные с записью";
                        viewProcess.EntityName = "IES.DICTIONARY_BASE_CHANGE";
                        viewProcess.Selectable = false;
                        // Only change rows whose DictionaryBase link points at the selected object
                        // are listed.
                        viewProcess.Filter = new Equal(DICTIONARY_BASE_CHANGE.sipDictionaryBase, new ObjectFilter(dicBase, null));

                        // The view is handed to the processing handler instead of being added as a
                        // child of this process.
                        SDProccesingHandler.RedirectProcess(viewProcess);

                        process.SendOnServer = false;

                        break;
                    }

                // Collects the selected objects over repeated calls and applies one set of field
                // values to all of them. Each call brings one selected object, and the head
                // process keeps the growing list between calls.
                case "MassEdit":
                    {
                        DataObject firstSelected = (DataObject)process.Object;

                        Process query = process.GetHeadProcess();

                        // The IDList parameter of the head process holds the objects collected so
                        // far. On the first call it is missing, so a new empty list is started.
                        List<DataObject> dataObjs = query.GetParameterValue("IDList") as List<DataObject>;

                        if (dataObjs == null)
                            dataObjs = new List<DataObject>();

                        // The object of this call is always appended before the count check.
                        dataObjs.Add(firstSelected);

                        // Example with a head process count of 3: the first call has 1 object and
                        // the second has 2, so both store the list and return. The third call
                        // reaches 3, and only then is the dialog shown.
                        if (query.Count <= dataObjs.Count)
                        {
                            // A blank object of the same entity serves only as a template for the
                            // values to set. It is never added to the save process below.
                            DataObject exampleData = DataObject.NewDataObject(firstSelected.GetEntityFullName(), true);

                            IESAutoDataForm form = new IESAutoDataForm("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
                            form.Data = exampleData;

                            bool accepted;
                            // Changes go ahead only when the modal call returns a DataObject and
                            // the user accepted the dialog. Otherwise nothing is changed or saved.
                            if (Common.ShowModalForm(form, true, null, new BaseForm(), null, out accepted) is DataObject && accepted)
                            {
                                //Собираем поля, к которым обращались
                                foreach (AttrDataBind binding in exampleData.GetAttrDataBinds())
                                {
                                    // Only the bindings the user assigned are copied, so fields
                                    // left untouched keep each object's own value. Each binding's
                                    // path is cut down to its end attribute name, and that name is
                                    // then set directly on every collected object.
                                    if (binding.IsAssigned())
                                    {
                                        foreach (DataObject dobj in dataObjs)
                                        {
                                            dobj.Set(new Path(new AttrName(binding.Path.GetEndAttrName())), binding.GetValue());
                                        }
                                    }
                                }

                                // All saves are gathered as children of one blank process and
                                // started together by a single Run call.
                                Process massEdit = new Process("BLANK_PROCESS");

                                foreach (DataObject dobj in dataObjs)
                                {
                                    massEdit.Add(DataProcessFactory.CreateSaveProcess(dobj));
                                }
                                massEdit.Run();
                            }
                        }
                        else
                        {
                            // Not every object has arrived yet, so the list is stored back. On the
                            // first call this is what makes the new list visible to later calls.
                            query.SetParameterValue("IDList", dataObjs);
                        }

                        // In both branches, the collecting calls and the final one, the process
                        // stays on the client.
                        process.SendOnServer = false;
                    }
                    break;

                case "EditWithFilter":
                    EditWithFilter(process);
                    break;
            }
        }

        /// <summary>
        /// Edits every record that matches a filter chosen by the user, by sending a template
        /// object and the filter to the MassDictionaryBaseEdit process. It acts only when the head
        /// process has no children. Otherwise it just keeps the process on the client.
        /// </summary>
        private static void EditWithFilter(Process process)
        {
            DataObject firstSelected = (DataObject)process.Object;

            if (process.GetHeadProcess().Count == 0)
            {
                // A selection form is built for the schema of the selected object and shown
                // modally through a GUI_FORM process. Its SelectedLexem is the chosen filter, or
                // null when none was chosen.
                SelectForm selForm = new SelectForm(firstSelected.GetSchemaName());

                Process selFormProcess = Common.CreateGUI_FORM(selForm);
                selFormProcess.SetParameterValue("ForceModal", true);
                selFormProcess.Run();

                Lexem choosen = (selForm).SelectedLexem;

                // A missing filter needs explicit confirmation in a warning box, whose text says
                // that every element of the list will be changed. Pressing Cancel ends the command
                // without any edit.
                if (choosen != null || MessageBox.Show("ФИЛЬТР НЕ УКАЗАН!\n\rИЗМЕНЕНИЮ ПОДВЕРГНУТСЯ все ЭЛЕМЕНТЫ СПИСКА!\n\rОТМЕНИТЬ ЭТО ДЕЙСТВИЕ БУДЕТ СЛОЖНО И очень ДОЛГО!\n\rВы уверены что хотите продолжить?", "ВНИМАНИЕ! ATTENTION! ACHTUNG!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // As in MassEdit, a blank object of the same entity is the template that the
                    // user fills in.
                    DataObject exampleData = DataObject.NewDataObject(firstSelected.GetEntityFullName(), true);

                    IESAutoDataForm form = new IESAutoDataForm("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
                    form.Data = exampleData;

                    // The template form is run as a modal GUI_FORM process, so the code below runs
                    // only after the form has closed.
                    Process sup = Common.CreateGUI_FORM(form);
                    sup.SetParameterValue("ForceModal", true);
                    sup.Run();//Show the form

                    // The edit is sent only when IsEdit is true for the template. A template for
                    // which it is false sends nothing.
                    if (exampleData.IsEdit())
                    {
                        Process editProc = new Process("MassDictionaryBaseEdit", exampleData);

                        // The filter may be null at this point, but only after the user has
                        // confirmed the warning above.
                        editProc.SetParameterValue("Lexem", choosen);
                        editProc.Run();
                    }
                }
            }
            process.SendOnServer = false;
        }

        /// <summary>
        /// Adds context-menu items. The three branches are exclusive and checked in order. An
        /// F004_EXPERT object gets only the export item, in any context. A DICTIONARY_BASE record
        /// in the Selection context skips the second branch and receives the selection items
        /// instead.
        /// </summary>
        public void AddMenuMembers(SDModuleContentCollection collection, DataObject bo, string context, ObjectRequestType requestType)
        {
            if ((bo is F004_EXPERT) == true)
            {
                // The export item starts the UnloadF004 case of ExecuteProcess.
                collection.AddMenuItem(SDModuleContentFactory.CreateMenuItem("Выгрузить справочник F004", "UnloadF004"), null, null);
            }
            else if (bo.GetSchema().GetEntName() != null && bo.GetSchema().GetEntName().Value == "IES.DICTIONARY_BASE" && context != "Selection")
            {
                // Outside selection, a DICTIONARY_BASE record gets the history, bulk edit and
                // filtered edit commands, which run the ViewHistory, MassEdit and EditWithFilter
                // cases. The filtered edit item also passes the SDClientStandart content type.
                collection.AddMenuItem(SDModuleContentFactory.CreateMenuItem("История изменений", "ViewHistory"), null, null);
                collection.AddMenuItem(SDModuleContentFactory.CreateMenuItem("Редактировать", "MassEdit"), null, null);
                collection.AddMenuItem(SDModuleContentFactory.CreateMenuItem("Редактировать с фильтром", "EditWithFilter"), null, null, ModuleContentType.SDClientStandart);
            }
            else if (context == "Selection")
            {
                // In selection lists the standard view, edit and delete items and the history item
                // are appended, for any object that did not match a branch above.
                collection.AppendToMenuItem(DataObject.MENU_ITEM_VIEW);
                collection.AppendToMenuItem(DataObject.MENU_ITEM_EDIT);
                collection.AppendToMenuItem(DataObject.MENU_ITEM_DELETE);
                collection.AppendToMenuItem("История изменений");
            }
        }

        #endregion

        #region DictionaryKeys

        /// <summary>
        /// Adds one COMMAND_OPEN_FORM key for each distinct entity that IES.DICTIONARY_LIST points
        /// at, so each dictionary the tree can open also has an open-form key.
        /// </summary>
        private void CreateDictionaryProcessKeys(List<ProcessKey> list)
        {

            FieldList fields = new FieldList();

            // Each result row holds the entity name at index 0 and the schema at index 1. Grouping
            // by the same two fields merges lists that point at one entity into a single row.
            fields.Add(new Path(DICTIONARY_LIST.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName));
            fields.Add(new Path(DICTIONARY_LIST.sipEntities, RaldaVia.Entities.ENTITIES.sipSchema));


            QueryObject query = new QueryObject();

            query.SetEntityName("IES.DICTIONARY_LIST");

            query.Results = fields;

            query.GroupBy = fields;

            foreach (object[] o in (List<object[]>)query.GetObjectValues())
            {
                // Rows with fewer than two values are skipped. The key puts the schema first, then
                // a dot, then the entity name; for example, schema IES and entity MKB give
                // IES.MKB.
                if (o.Length > 1)
                    list.Add(new ProcessKey("COMMAND_OPEN_FORM", string.Format("{0}.{1}", o[1], o[0])));
            }
        }

        #endregion

        #region DictionaryTree

        /// <summary>
        /// Builds nested command folders from IES.DICTIONARY_TYPE rows. Dotted codes describe the
        /// nesting, so 01.02 lies inside 01. Each type's folder is then filled by
        /// AddNodesByDictionaryType.
        /// </summary>
        private void CreateDictionaryTree(SDModuleContentCollection cc)
        {
            // Maps each type code to its folder path: the descriptions of the type and its
            // ancestors, joined with slashes.
            Dictionary<string, string> dictionaryNodes = new Dictionary<string, string>();

            EntityQuery query = new EntityQuery();

            query.SetEntityName("IES.DICTIONARY_TYPE");
            query.SetResults(new ResultFields());

            query.GetResults().AddAttr(DICTIONARY_TYPE.siaCode);
            query.GetResults().AddAttr(DICTIONARY_TYPE.siaDescription);

            // The lists, their role links and their target entities and schemas are requested in
            // the same query, for later use by AddNodesByDictionaryType.
            query.GetResults().AddPath(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.siaCode));
            query.GetResults().AddPath(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.siaName));
            query.GetResults().AddPath(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.sicDictionaryListRoless, DICTIONARY_LIST_ROLES.sipRoles, RaldaVia.Entities.ROLES.siaRoleName));
            query.GetResults().AddPath(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName));
            query.GetResults().AddPath(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.sipEntities, RaldaVia.Entities.ENTITIES.sipSchema));

            // Sorting by code puts each parent before its children, because a code such as 01
            // sorts before 01.02, which it prefixes.
            query.SortFields = new FieldList(new Path(DICTIONARY_TYPE.siaCode));

            foreach (DataObject o in query.Execute())
            {
                DICTIONARY_TYPE dictType = (DICTIONARY_TYPE)o;

                // A code that has already been seen is skipped entirely, so only its first row
                // creates folders.
                if (!dictionaryNodes.ContainsKey(dictType.Code.Value))
                {
                    if (dictType.Code.Value.Contains("."))
                    {
                        // The parent code is everything before the last dot; for example, 01.02.03
                        // has the parent 01.02. The parent must already be in the map, or the
                        // indexer throws KeyNotFoundException.
                        string parentKey = dictType.Code.Value.Substring(0, dictType.Code.Value.LastIndexOf("."));
                        // Example: parent 01 with description A and child 01.02 with description B
                        // give the stored path A/B.
                        dictionaryNodes.Add(dictType.Code.Value, dictionaryNodes[parentKey] + "/" + dictType.Description.Value);
                    }
                    else
                    {
                        // A top-level type's path is just its own description.
                        dictionaryNodes.Add(dictType.Code.Value, dictType.Description.Value);
                    }
                }
                else
                    continue;

                if (dictType.Code.Value.Contains("."))
                {
                    string parentKey = dictType.Code.Value.Substring(0, dictType.Code.Value.LastIndexOf("."));

                    if (dictionaryNodes.ContainsKey(parentKey))
                    {
                        // A child type's folder is created inside the folder that
                        // GetCommandsFolder returns for the parent's stored path string. A
                        // top-level type goes directly under the root folder.
                        SDModuleContentCollection folders = cc.GetCommandsFolder(dictionaryNodes[parentKey]);
                        AddNodesByDictionaryType(dictType, folders);
                    }
                }
                else
                {
                    AddNodesByDictionaryType(dictType, cc);
                }
            }
        }

        /// <summary>
        /// Creates a folder named after the type's description and fills it with one view command
        /// for each list the current user may see.
        /// </summary>
        private void AddNodesByDictionaryType(DICTIONARY_TYPE dictType, SDModuleContentCollection foldersLink)
        {
            SDModuleContentCollection contents = foldersLink.GetCommandsFolder(dictType.Description.Value);

            // The loaded list collection is sorted by code in place, so the menu items follow code
            // order.
            dictType.DictionaryLists.Sort(new FieldList(new Path(DICTIONARY_LIST.siaCode)));

            foreach (DataObject item in dictType.DictionaryLists)
            {
                DICTIONARY_LIST dl = (DICTIONARY_LIST)item;
                // The current user is read from the application context, once for each list.
                var user = WELTELIN.Client.ApplicationContext.GetAppContext().GetUser();
                // A list is shown only if at least one of its role links names a role the user
                // has. A list with no role links is never shown.
                if (dl.DictionaryListRoless.FirstOrDefault<DataObject>((x) => { return user.RoleExists(((Entities.DICTIONARY_LIST_ROLES)x).Roles.RoleName.Value); }) != null)
                {
                    ViewDataChangeProcess menuItem = new ViewDataChangeProcess();
                    // Each item is a selectable view titled with the list name. Its entity name is
                    // the schema's view text, a dot, and then the entity name.
                    menuItem.FormName = dl.Name.Value;
                    menuItem.EntityName = dl.Entities.Schema.GetSelfViewText() + "." + dl.Entities.EntName.Value;
                    menuItem.Selectable = true;

                    // The item is prepared by SDModuleContentHelper before it is added to the
                    // type's folder.
                    contents.Add(SDModuleContentHelper.Prepare(SDModuleContentFactory.CreateProcessItem(menuItem)));
                }
            }
        }

        #endregion
    }
}
