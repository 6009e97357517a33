/*
 * Client module that builds the tree of dictionary commands, registers the process keys it
 * handles, and opens the matching form or runs the matching action when one of those processes
 * arrives. LoadCommands reads the dictionary types with their lists, roles and entities once and
 * turns them into nested folders of buttons, showing only the buttons whose roles the current user
 * holds. LoadKeys joins keys read from the dictionary list with a fixed set of form and action
 * keys. OnCommand dispatches by process name. DefineCommands adds or hides buttons by object type
 * and context. The isLoaded, isEditing and showPrimaryKey fields are set in LoadCommands and read
 * later when forms are opened.
 */
using IXRARIX.Entities;
using RaldaVia.Common;
using System.Linq;
using System.Windows.Forms;
using GEst.Expression;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Entities;
using IXRARIX.Client.Forms;
using GEst;
using GEst.Core;
using GEst.Data;
using GEst.UI;
using GEst.UI.Common;
using GEst.Expression.Generic;
using GEst.UI.SchemaMapping;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Collections;
using System;
using RaldaVia.Processes;
using GEst.Schema;
using RaldaVia.Data;
using GEst.Common;
using GEst.Expression.Lexems;
using System.ComponentModel.Design;
using GEst.Reflection;
using DBCLib.Serialization;
using GEst.Xml;
using GEst.Processes.UI;
using GEst.UI.FilteredList;

namespace IXRARIX.Client
{
	internal partial class DictionariesClientModule : RaldaVia.Client.ClientModuleBase, ICommandsDefiner
	{
		/// <summary>
		/// Static, so it reports whether any instance has finished LoadCommands; other modules can
		/// check it before relying on the dictionary folders.
		/// </summary>
		public static bool IsLoaded
		{
			get { return isLoaded; }
		}

		/// <summary>
		/// Loads at most once: a second call throws before touching the collection. The two feature
		/// flags are set only by whether their keys are present in the hashtable, so any value
		/// counts as on, even false. isLoaded is set last, so if building the tree throws, the
		/// module still counts as not loaded.
		/// </summary>
		public override void LoadCommands(RaldaVia.Client.CommandsCollection commands, System.Collections.Hashtable features)
		{
			if (isLoaded)
				throw new Exception("Повторная загрузка модуля справочников.");

			RaldaVia.Client.CommandFoldersCollection folders = commands.GetFolder("Справочники");
			// Stored for OnCommand, where a generic dictionary form opens read-only unless this
			// flag is set or the administration module is loaded.
			isEditing = features["IsDictionaryEdit"] != null;
			// Passed to every generic AutoDataForm that OnCommand creates in its default branch.
			showPrimaryKey = features["ShowPrimaryKey"] != null;
			CreateDictionaryTree(folders);

			isLoaded = true;
		}

		/// <summary>
		/// The base keys come first, then one COMMAND_OPEN_FORM key for each dictionary entity read
		/// from the database, then the fixed keys below. The list is returned with no duplicate
		/// check.
		/// </summary>
		public override List<RaldaVia.Common.ProcessKey> LoadKeys()
		{
			List<ProcessKey> list = base.LoadKeys();
			CreateDictionaryProcessKeys(list);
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
			
			// Action keys with no entity name. They match the case labels in OnCommand and the
			// button commands that DefineCommands adds.
			list.Add(new ProcessKey("NewExpert"));
			list.Add(new ProcessKey("UnloadF004"));
			// These three are bound to IES.DICTIONARY_BASE, the same real property that
			// DefineCommands tests before it adds the History, Edit and Edit-with-filter buttons.
			list.Add(new ProcessKey("ViewHistory", "IES.DICTIONARY_BASE"));
			list.Add(new ProcessKey("MassEdit", "IES.DICTIONARY_BASE"));
			list.Add(new ProcessKey("EditWithFilter", "IES.DICTIONARY_BASE"));
			
			list.Add(new ProcessKey("NewF003Mo"));
			
			return list;
		}

		/// <summary>
		/// Every branch sets SendOnServer to false except EditWithFilter, which sets it inside the
		/// helper, so each command is handled on the client. Process names with no case fall
		/// through and are left unchanged.
		/// </summary>
		public override void OnCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "COMMAND_OPEN_FORM":
					// Context is read as a string. A missing or non-string parameter gives null,
					// which matches none of the special context checks below.
					string context = process.GetParameter("Context") as string;
					RaldaVia.Entities.ENTITY entity = (RaldaVia.Entities.ENTITY)process.Object;

					GEst.UI.Common.IForm frm = null;

					// The PLAN_DICTIONARY test on the real property comes before the switch on the
					// description name, so any entity whose real property is PLAN_DICTIONARY gets
					// PlanDictionaryForm whatever its own name is.
					if (entity.Description.GetRealProperty() != null && entity.Description.GetRealProperty().Name == "IES.PLAN_DICTIONARY")
						frm = new PlanDictionaryForm();
					else
						switch (entity.Description.Name)
						{
							case "IES.ADDRESS":
								frm = new AddressForm();
								break;
							case "IES.STREET":
								frm = new StreetForm();
								break;
							case "IES.CITY":
								frm = new CityForm();
								break;
							case "IES.RAJON":
								frm = new RajonForm();
								break;
							case "IES.REGION":
								frm = new RegionForm();
								break;
							case "IES.COUNTRY":
								frm = new CountryForm();
								break;
							case "IES.DISTRICT":
								frm = new DistrictForm();
								break;
							case "IES.POLITICAL_DISTRICT":
								frm = new PoliticalDistrictForm();
								break;
							// With any context other than "BF", frm stays null, and the check at
							// the end then opens nothing for a build file.
							case "IES.BUILD_FILE":
								if (context == "BF")
									frm = new BuildFileForm();
								break;
							case "IES.F004_EXPERT":
								frm = new F004ExpertForm();
								break;
							case "IES.EXPERT_SPECIALITY":
								frm = new ExpertSpecialityForm();
								break;
							case "IES.F001_TFOMS":
								frm = new F001TfomsForm();
								break;
							case "IES.F002_SMO":
								frm = new F002SmoForm();
								break;
							case "IES.F003_MO":
								frm = new F003MoForm();
								break;
							case "IES.MES":
								frm = new MesForm();
								break;
							case "IES.MKB":
								frm = new MKBForm();
								break;
							case "IES.T002_DOCTOR":
								frm = new T002DoctorForm();
								break;
							case "IES.T001_SERVICES":
								frm = new T001ServicesForm();
								break;
							case "IES.MO_CAPITA_TARIFF":
								frm = new MoCapitaTariffForm();
								break;
							case "IES.MO_SERVICE":
								frm = new MoServiceForm();
								break;
							case "IES.F014_DENY_LEXEM":
                                // Only a new record gets a preset lexeme type: 1 when opened from
                                // the "CalcSum" context, otherwise 0. Existing records keep their
                                // stored value.
                                if (entity.IsNew)
                                {
                                    F014_DENY_LEXEM.LEXEM_TYPEIdInterval lexemType = ((IXRARIX.Entities.F014_DENY_LEXEM)entity).LexemType;
                                    lexemType.Include((context == "CalcSum") ? 1 : 0);
                                }
                                frm = new F014DenyLexemForm();
                                break;
							case "IES.F014_DENY_REASON":
								frm = new F014DenyReasonForm();
								break;
							case "IES.F014_DENY_TYPE":
								frm = new F014DenyTypeForm();
								break;
                            case "IES.EXPERT_KATEGORY":
                                frm = new ExpertKategoryForm();
                                break;
                            case "IES.EXPERT_DIPLOM":
                                frm = new ExpertDiplomForm();
                                break;
                            case "IES.EXPERT_INCLUDE":
                                frm = new ExpertIncludeForm();
                                break;
                            case "IES.EXPERT_EXCLUDE":
                                frm = new ExpertExcludeForm();
                                break;
                            case "IES.EXPERT_CERTIFICATE":
                                frm = new ExpertCertificateForm();
                                break;
                            case "IES.EXPERT_REQUISITE":
                                frm = new ExpertRequisiteForm();
                                break;
                            case "IES.EXPERT_UCH_ST":
                                frm = new ExpertUchStForm();
                                break;
                            case "IES.EXPERT_PREPARE":
                                frm = new ExpertPrepareForm();
                                break;
                            case "IES.SMO_ERRORS":
                                frm = new SmoDefectForm();
                                break;
                            case "IES.MO_ADDRESS":
                                frm = new MoAddressForm();
                                break;
							case "IES.MO_LICENSE":
								frm = new MoLicenseForm();
								break;
							// The "MOCard" context gets the department form without licenses.
							// Every other context gets the full department form.
							case "IES.MO_DEPARTMENT":
								if (context == "MOCard")
									frm = new MoDepartmentWithoutLicensesForm();
								else
									frm = new MoDepartmentForm();
								break;
							case "IES.V019_VMP_METHOD":
								frm = new V019VmpMethodForm();
								break;
							case "IES.WEEKEND_DICTIONARY":
								frm = new AutoDataForm();
								break;
							// Any entity not named above falls here and gets the generic form.
							// Data is assigned before the type-specific setup because InitControls
							// and the control lookups below work on that form. It is assigned
							// again after the switch.
							default:
								frm = new AutoDataForm { ShowPrimaryKey = showPrimaryKey };

								frm.Data = entity;
								// Read-only is forced only when both conditions hold: the
								// administration module is not loaded and the edit feature was
								// absent at load time.
								if (!IXRARIX.Client.AdministrationClientModule.IsLoaded() && !isEditing)
									((RaldaVia.Client.AutoDataForm)frm).ForceReadOnly = true;

								// A few object types get lookup boxes restricted by a hidden
								// filter. Each case first calls InitControls with the entity
								// description so that GetControlByAttrName can find the box. A
								// missing box yields null and is skipped. The cast assumes any
								// control found under that name is a DbcLinkBox2.
								switch (entity.GetTypeObject())
								{
									case "NSI_MO":
										AutoDataForm frmMO = (AutoDataForm)frm;

										frmMO.InitControls(entity.Description);

										// The filter keeps only lookup rows whose TYPE_OBJ equals
										// the attribute name, here SUBLEVEL_A. Most cases below
										// follow this same pattern with their own attribute name.
										DbcLinkBox2 lb = (DbcLinkBox2)frmMO.GetControlByAttrName("SUBLEVEL_A");
										if (lb != null)
											lb.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("SUBLEVEL_A"));
										break;
									case "NSI_SERVICE":
										AutoDataForm frmService = (AutoDataForm)frm;

										frmService.InitControls(entity.Description);

										DbcLinkBox2 lb2 = (DbcLinkBox2)frmService.GetControlByAttrName("ED_IZM");
										if (lb2 != null)
											lb2.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("ED_IZM"));

										DbcLinkBox2 lb3 = (DbcLinkBox2)frmService.GetControlByAttrName("GR_PLAN");
										if (lb3 != null)
											lb3.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("GR_PLAN"));
										break;
									case "NSI_TARIF":
										AutoDataForm frmTarif = (AutoDataForm)frm;

										frmTarif.InitControls(entity.Description);

										DbcLinkBox2 lb4 = (DbcLinkBox2)frmTarif.GetControlByAttrName("VID_MP");
										if (lb4 != null)
											lb4.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("VID_MP"));

										DbcLinkBox2 lb5 = (DbcLinkBox2)frmTarif.GetControlByAttrName("USL_OK");
										if (lb5 != null)
											lb5.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));

										DbcLinkBox2 lb6 = (DbcLinkBox2)frmTarif.GetControlByAttrName("VOZR");
										if (lb6 != null)
											lb6.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("VOZR"));
										break;
									case "NSI_PROFIL":
										AutoDataForm frmProfil = (AutoDataForm)frm;

										frmProfil.InitControls(entity.Description);

										DbcLinkBox2 lb7 = (DbcLinkBox2)frmProfil.GetControlByAttrName("USL_OK");
										if (lb7 != null)
											lb7.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));
										break;
									case "NSI_ICOEF":
										AutoDataForm frmICoef = (AutoDataForm)frm;

										frmICoef.InitControls(entity.Description);

										DbcLinkBox2 lb8 = (DbcLinkBox2)frmICoef.GetControlByAttrName("USL_OK");
										if (lb8 != null)
											lb8.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));
										break;
									case "NSI_RSLT":
										AutoDataForm frm_rslt = (AutoDataForm)frm;

										frm_rslt.InitControls(entity.Description);

										DbcLinkBox2 lb_rslt = (DbcLinkBox2)frm_rslt.GetControlByAttrName("USL_OK");
										if (lb_rslt != null)
											lb_rslt.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));
										break;
									case "NSI_ISHOD":
										AutoDataForm frm_ishd = (AutoDataForm)frm;

										frm_ishd.InitControls(entity.Description);

										DbcLinkBox2 lb_ishd = (DbcLinkBox2)frm_ishd.GetControlByAttrName("USL_OK");
										if (lb_ishd != null)
											lb_ishd.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));
										break;
									case "NSI_PVP":
										AutoDataForm frm_pvp = (AutoDataForm)frm;

										frm_pvp.InitControls(entity.Description);

										// This case filters on a two-step path, REGION then
										// REGION, compared with a fixed constant, rather than on
										// TYPE_OBJ.
										DbcLinkBox2 lb_pvp = (DbcLinkBox2)frm_pvp.GetControlByAttrName("SMOCOD");
										if (lb_pvp != null)
											lb_pvp.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("REGION"), new AttributeByName("REGION")), new __Const("46000000"));
										break;
									case "NSI_DVS":
										AutoDataForm frm_dvs = (AutoDataForm)frm;

										frm_dvs.InitControls(entity.Description);

										DbcLinkBox2 lb_dvs = (DbcLinkBox2)frm_dvs.GetControlByAttrName("SMOCOD");
										if (lb_dvs != null)
											lb_dvs.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("REGION"), new AttributeByName("REGION")), new __Const("46000000"));
										break;
									case "NSI_DVN":
										AutoDataForm frm_dvn = (AutoDataForm)frm;

										frm_dvn.InitControls(entity.Description);

										DbcLinkBox2 lb_dvn = (DbcLinkBox2)frm_dvn.GetControlByAttrName("SEX");
										if (lb_dvn != null)
											lb_dvn.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("SEX"));
										break;
									case "NSI_PROV":
										AutoDataForm frm_prov = (AutoDataForm)frm;

										frm_prov.InitControls(entity.Description);

										DbcLinkBox2 lb_prov = (DbcLinkBox2)frm_prov.GetControlByAttrName("VID_PROV");
										if (lb_prov != null)
											lb_prov.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("VID_PROV"));

										DbcLinkBox2 lb2_prov = (DbcLinkBox2)frm_prov.GetControlByAttrName("USL_OK");
										if (lb2_prov != null)
											lb2_prov.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));
										break;
									case "NSI_OTD":
										AutoDataForm frm_otd = (AutoDataForm)frm;

										frm_otd.InitControls(entity.Description);

										DbcLinkBox2 lb2_otd = (DbcLinkBox2)frm_otd.GetControlByAttrName("USL_OK");
										if (lb2_otd != null)
											lb2_otd.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK"));

										DbcLinkBox2 lb_otd = (DbcLinkBox2)frm_otd.GetControlByAttrName("TYPE_OTD");
										if (lb_otd != null)
											lb_otd.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("TYPE_OTD"));
										break;
									case "NSI_GDG":
										AutoDataForm frm_gdg = (AutoDataForm)frm;

										frm_gdg.InitControls(entity.Description);

										DbcLinkBox2 lb_gdg = (DbcLinkBox2)frm_gdg.GetControlByAttrName("SEX");
										if (lb_gdg != null)
											lb_gdg.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("SEX"));

										// The outer group, built with its default operation, holds
										// the TYPE_OBJ test and an Or-group of code tests. So the
										// USL_OK box offers only USL_OK rows whose CODE_OBJ is 01,
										// 02, 04 or 05. The ODG, KDG and KSG cases repeat this
										// filter.
										DbcLinkBox2 lb2_gdg = (DbcLinkBox2)frm_gdg.GetControlByAttrName("USL_OK");
										if (lb2_gdg != null)
										{
											__Group filter_gdg = new __Group();
											filter_gdg.Add(new __EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK")));
											__Group codes_gdg = new __Group(GroupOperation.Or);
											codes_gdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("01")));
											codes_gdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("02")));
											codes_gdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("04")));
											codes_gdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("05")));
											filter_gdg.Add(codes_gdg);
											lb2_gdg.HiddenFilter = filter_gdg;
										}
										break;
									case "NSI_ODG":
										AutoDataForm frm_odg = (AutoDataForm)frm;

										frm_odg.InitControls(entity.Description);

										DbcLinkBox2 lb_odg = (DbcLinkBox2)frm_odg.GetControlByAttrName("TYPE_EXC");
										if (lb_odg != null)
											lb_odg.HiddenFilter = new GEst.Expression.Generic.__EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("TYPE_EXC"));

										DbcLinkBox2 lb2_odg = (DbcLinkBox2)frm_odg.GetControlByAttrName("USL_OK");
										if (lb2_odg != null)
										{
											__Group filter_odg = new __Group();
											filter_odg.Add(new __EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK")));
											__Group codes_odg = new __Group(GroupOperation.Or);
											codes_odg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("01")));
											codes_odg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("02")));
											codes_odg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("04")));
											codes_odg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("05")));
											filter_odg.Add(codes_odg);
											lb2_odg.HiddenFilter = filter_odg;
										}
										break;
									case "NSI_KDG":
										AutoDataForm frm_kdg = (AutoDataForm)frm;

										frm_kdg.InitControls(entity.Description);

										DbcLinkBox2 lb2_kdg = (DbcLinkBox2)frm_kdg.GetControlByAttrName("USL_OK");
										if (lb2_kdg != null)
										{
											__Group filter_kdg = new __Group();
											filter_kdg.Add(new __EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK")));
											__Group codes_kdg = new __Group(GroupOperation.Or);
											codes_kdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("01")));
											codes_kdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("02")));
											codes_kdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("04")));
											codes_kdg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("05")));
											filter_kdg.Add(codes_kdg);
											lb2_kdg.HiddenFilter = filter_kdg;
										}
										break;
									case "NSI_KSG":
										AutoDataForm frm_ksg = (AutoDataForm)frm;

										frm_ksg.InitControls(entity.Description);

										DbcLinkBox2 lb2_ksg = (DbcLinkBox2)frm_ksg.GetControlByAttrName("USL_OK");
										if (lb2_ksg != null)
										{
											__Group filter_ksg = new __Group();
											filter_ksg.Add(new __EQ(new Path(new AttributeByName("TYPE_OBJ")), new __Const("USL_OK")));
											__Group codes_ksg = new __Group(GroupOperation.Or);
											codes_ksg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("01")));
											codes_ksg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("02")));
											codes_ksg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("04")));
											codes_ksg.Add(new __EQ(new Path(new AttributeByName("CODE_OBJ")), new __Const("05")));
											filter_ksg.Add(codes_ksg);
											lb2_ksg.HiddenFilter = filter_ksg;
										}
										break;
								}
								break;
						}

					// Branches that chose no form, such as a build file outside "BF", add no child
					// process. The entity is then not opened at all.
					if (frm != null)
					{
						frm.Data = entity;
						// The form is not shown here. A child COMMAND_OPEN_FORM process carrying
						// the form is added, and the caller runs it.
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frm));
					}

					process.SendOnServer = false;
					break;
                case "NewExpert":
					// Selects a single row of the expert table under a sort on N_EXPERT. That
					// row's number is used to propose the next one.
					SelectForm selectForm = new SelectForm("IES.F004_EXPERT");
					selectForm.AddSortField(F004_EXPERT.siaN_EXPERT);
					selectForm.AddIdFilter(F004_EXPERT.siaN_EXPERT, true);
					selectForm.PageSize = 1;
                    GEst.Expression.IdList lst = (IdList)selectForm.ExecuteSelectProcessor();
                    CustomNumberForm numberForm;

					if ((lst).Count > 0)
					{
						IXRARIX.Entities.F004_EXPERT lastExpert = (IXRARIX.Entities.F004_EXPERT)(lst[0]);
						// The number is taken from that row and increased by one, and 9999999
						// wraps to 0. For example, "0000041" becomes 42 and is shown as "0000042"
						// through the D7 format. A number that is not numeric makes int.Parse
						// throw.
						int number = lastExpert.N_EXPERT.GetString() == "9999999" ? 0 : int.Parse(lastExpert.N_EXPERT.GetString()) + 1;

						numberForm = new CustomNumberForm(number.ToString("D7"), "Введите уникальный номер добавляемого эксперта", "Код нового эксперта");
					}
					else
						numberForm = new CustomNumberForm();

					if(numberForm.ShowDialog() == DialogResult.OK)
					{
                        // The number the user typed, not the proposed one, becomes the new
                        // object's key. The new expert then opens through a child
                        // COMMAND_OPEN_FORM process.
                        var expert = (IXRARIX.Entities.F004_EXPERT)ENTITY.NewObject("IES.F004_EXPERT", numberForm.Number);
						expert.InitNew();
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", expert));
					}
                    process.SendOnServer = false;
					break;
				case "UnloadF004":
					var sfd = new SaveFileDialog();
					sfd.DefaultExt = ".XML";
					sfd.Filter = "XML файл (*.XML)|*.XML";
					if (sfd.ShowDialog() == DialogResult.OK)
					{
						// The XML is built by a separate GetF004XML process. Its output is indexed
						// by that same process object and cast to string. It is written in code
						// page 1251, the Windows Cyrillic encoding.
						var p = new RaldaVia.Common.Process("GetF004XML");
						var pOutput = p.Run();
						File.WriteAllText(sfd.FileName, (string)pOutput[p], Encoding.GetEncoding(1251));
					}
					process.SendOnServer = false;
					break;
				case "ViewHistory":
					var item = (RaldaVia.Entities.ENTITY)process.Object;
					var historyCommand = new RaldaVia.Client.Button("Изменения, связанные с записью", "IES.DICTIONARY_BASE_CHANGE", 0);
					// Opens the change-history list filtered to rows whose dictionary-base
					// reference equals the current record.
					historyCommand.Filter = new GEst.Expression.Generic.__EQ(DICTIONARY_BASE_CHANGE.sipDictionaryBase, new RaldaVia.WinForms.Controls.__Value(item, null));
					CommandRunner.Run(historyCommand);
					process.SendOnServer = false;
					break;
				// Runs once for each selected object under one head process. The selected entities
				// build up in the head process's "IDList" parameter, and only the call that brings
				// the list up to the head's child count goes on to edit. For example, with 3
				// selected, the first two calls store 1 and then 2 items and stop. The third
				// reaches 3 and continues.
				case "MassEdit":
					var entity1 = (RaldaVia.Entities.ENTITY)process.Object;
					var proc = process.GetHeadProcess();
					RaldaVia.Entities.ENTITY clcEntity;

					List<RaldaVia.Entities.ENTITY> IDList = proc.GetParameterValue("IDList") as List<RaldaVia.Entities.ENTITY>;
					// On the first call there is no list yet. Later calls get back the same
					// instance that was stored, so the Add below changes the stored list directly.
					if (IDList == null) IDList = new List<RaldaVia.Entities.ENTITY>();
					IDList.Add(entity1);

					if (proc.Count > IDList.Count)
					{
						proc.SetParameterValue("IDList", IDList);
						process.SendOnServer = false;
						break;
					}

					// A blank calculated object of the same type gathers the values to apply. The
					// form asks for only the fields to be changed.
					clcEntity = ENTITY.NewObject(entity1.GetTypeObject(), true);
					var af = new IESAutoDataForm("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
					af.Data = clcEntity;
					bool confirmed;
					object ent_650 = OpenFormProcess.Run(af, true, null, new BaseForm(), null, out confirmed);

					// Nothing is written unless the form returned an entity and the user
					// confirmed.
					if (ent_650 is RaldaVia.Entities.ENTITY && confirmed)
					{
						foreach (RaldaVia.WinForms.Controls.ControlDataBinding bind in clcEntity.GetDataBindings())
						{
							// Only bindings the user left enabled are copied. Each one is set on
							// every collected entity by the attribute name taken from the
							// binding's description.
							if(bind.IsEnabled())
								foreach (RaldaVia.Entities.ENTITY item650 in IDList)
								{
									item650.SetClcValue(new Path(new AttributeByName(((RaldaVia.Entities.ENTITY.ENTITY_DESCRIPTION)bind.GetDescription()).ATTRIBUTE.GetString())), bind.Value);
								}
						}


						// The changes are saved by one process whose children are the primary
						// clones of the edited entities, so they are sent together in a single
						// run.
						var p648 = new RaldaVia.Common.Process("BLANK_PROCESS");
						foreach (RaldaVia.Entities.ENTITY item511 in IDList)
						{
							p648.Add(item511.ClonePrimaries());
						}
						p648.Run();
					}
					process.SendOnServer = false;
					break;
				case "EditWithFilter":
					// Passes this module as the schema component, so the select and edit forms it
					// opens are tied to this module.
					EditWithFilter(process, this);
					break;
				
				case "NewF003Mo":
					SelectForm selectForm2 = new SelectForm("IES.F003_MO");
					selectForm2.AddSortField(F003_MO.siaMCOD);
					selectForm2.AddIdFilter(F003_MO.siaMCOD, true);
					selectForm2.PageSize = 1;
					GEst.Expression.IdList lst2 = (IdList)selectForm2.ExecuteSelectProcessor();
					CustomNumberForm numberForm2;

					if ((lst2).Count > 0)
					{
						IXRARIX.Entities.F003_MO lastMo = (IXRARIX.Entities.F003_MO)(lst2[0]);
						int number = lastMo.MCOD.GetString() == "999999" ? 0 : int.Parse(lastMo.MCOD.GetString()) + 1;

						numberForm2 = new CustomNumberForm(number.ToString("D6"), "Введите уникальный код МО", "Код новой МО");
					}
					else
						numberForm2 = new CustomNumberForm("Введите уникальный код МО", "Код новой МО");

					if (numberForm2.ShowDialog() == DialogResult.OK)
					{
						var entity2 = (IXRARIX.Entities.F003_MO)ENTITY.NewObject("IES.F003_MO", numberForm2.Number);
						entity2.InitNew();
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", entity2));
					}
					process.SendOnServer = false;
					break;
            }
		}

		/// <summary>
		/// Acts only when the head process has no children, so a run with child processes does
		/// nothing but set SendOnServer. The user picks a filter and then the values to set. A
		/// single MassDictionaryBaseEdit process then applies them to the rows that match the
		/// filter.
		/// </summary>
		private static void EditWithFilter(RaldaVia.Common.Process process, FolderSchemaComponent schemaComponent)
		{
			ENTITY entity = (ENTITY)process.Object;
			//Достаем родительский процесс.
			RaldaVia.Common.Process headProcess = process.GetHeadProcess();

			if (headProcess.Count == 0)
			{
				//Открываем форму выбора фильтра.
				SelectForm selForm = new SelectForm((string)entity.GetTypeObject()) { SchemaComponent = schemaComponent };
				// ForceModal makes the filter form block, so SelectedLexem is read only after the
				// user has closed it.
				RaldaVia.Common.Process selProc = OpenFormProcess.Create(selForm);
				selProc.SetParameterValue("ForceModal", true);
				selProc.Run();

				Lexem lex = selForm.SelectedLexem;

				// An empty filter means every row of the list is changed, so the operation goes on
				// only if the user confirms the warning with OK. With a filter chosen, no dialog
				// is shown.
				if (lex != null || MessageBox.Show("ФИЛЬТР НЕ УКАЗАН!\n\rИЗМЕНЕНИЮ ПОДВЕРГНУТСЯ все ЭЛЕМЕНТЫ СПИСКА!\n\rОТМЕНИТЬ ЭТО ДЕЙСТВИЕ БУДЕТ СЛОЖНО И очень ДОЛГО!\n\rВы уверены что хотите продолжить?", "ВНИМАНИЕ! ATTENTION! ACHTUNG!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				{
					ENTITY selectedEntity = ENTITY.NewObject(entity.GetTypeObject(), true);
					IESAutoDataForm af = new IESAutoDataForm("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
					af.Data = selectedEntity;
					af.SchemaComponent = schemaComponent;

					//Открываем форму 
					bool confirmed;
					OpenFormProcess.Run(af, true, null, new BaseForm(), null, out confirmed);

					// Runs only when the user confirmed and the object holds calculated values. A
					// null lexeme, accepted through the warning, is passed on as the filter.
					if (confirmed && selectedEntity.IsCalculated())
					{
						RaldaVia.Common.Process prcMassEdit = new RaldaVia.Common.Process("MassDictionaryBaseEdit", selectedEntity);
						prcMassEdit.SetParameterValue("Lexem", lex);
						prcMassEdit.Run();
					}
				}
			}

			process.SendOnServer = false;
		}

		/// <summary>
		/// The order of the checks matters. An expert object always gets only the unload button,
		/// even in selection context. Dictionary-base records outside selection get the three
		/// editing buttons. Anything else shown for selection, including dictionary-base records,
		/// has edit, update, delete and history removed.
		/// </summary>
		public void DefineCommands
			(CommandsCollection collection,
			 ENTITY bo,
			 string context,
			 SC_REQUEST_TYPE requestType)
		{
			if (bo is F004_EXPERT)
				collection.Add(new Button("Выгрузить справочник F004", "UnloadF004"));
			else if (bo.Description.GetRealProperty() != null && bo.Description.GetRealProperty().Name == "IES.DICTIONARY_BASE" && context != "Selection")
			{
				collection.Add(new Button("История изменений", "ViewHistory"));
				collection.Add(new Button("Редактировать", "MassEdit"));
				collection.Add(new Button("Редактировать с фильтром", "EditWithFilter", ButtonFlags.Common));
			}
			else
				if(context=="Selection")
				{
					collection.AddExcluded(ENTITY.INTERNAL_COMMANDS.Edit);
					collection.AddExcluded(ENTITY.INTERNAL_COMMANDS.Update);
					collection.AddExcluded(ENTITY.INTERNAL_COMMANDS.Delete);
					collection.AddExcluded("История изменений");
				}
		}

		/// <summary>
		/// Reads every dictionary list with its entity name and schema and adds an open-form key
		/// for each one. For example, a row {"X", "IES"} gives the key "IES.X": the second element
		/// comes first and is joined to the first by a dot.
		/// </summary>
		private void CreateDictionaryProcessKeys(List<ProcessKey> list)
		{
			SortCriteria sortByCode = new SortCriteria(
				new Path(DICTIONARY_LIST.sipEntities, ENTITIES.siaEntName),
				new Path(DICTIONARY_LIST.sipEntities, ENTITIES.sipSchema));
			SCService service = new SCService();

			service.MainSchemaName = "IES.DICTIONARY_LIST";
			service.SortCriteria = sortByCode;
			service.SortCriteriaForCache = sortByCode;

			foreach (object[] obj in (List<object[]>)service.ExecuteSelectProcessor())
			{
				// Rows with fewer than two elements are skipped, since both parts are needed to
				// build the key.
				if (obj.Length > 1)
					list.Add(new ProcessKey("COMMAND_OPEN_FORM", string.Format("{0}.{1}", obj[1], obj[0])));
			}
		}

        // Метод строит древовидную структуру, которая будет отображена в списке доступных справочников слева
		private void CreateDictionaryTree(RaldaVia.Client.CommandFoldersCollection cc)
		{
            // Промежуточный словарь для формирования итоговой структуры
			Dictionary<string, string> folders = new Dictionary<string, string>();

            // Отбираем все типы справочников (папки)
			SelectForm selForm = new SelectForm("IES.DICTIONARY_TYPE");
			// A single select fetches the types together with their lists, role names and entity
			// names and schemas, so the nested data read below comes from this one query.
			selForm.AddProperty(DICTIONARY_TYPE.siaCode);
			selForm.AddProperty(DICTIONARY_TYPE.siaDescription);
            selForm.AddProperty(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.siaCode));
            selForm.AddProperty(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.siaName));
			selForm.AddProperty(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.sicDictionaryListRoless, DICTIONARY_LIST_ROLES.sipRoles, ROLES.siaRoleName));
			selForm.AddProperty(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.sipEntities, ENTITIES.siaEntName));
			selForm.AddProperty(new Path(DICTIONARY_TYPE.sicDictionaryLists, DICTIONARY_LIST.sipEntities, ENTITIES.sipSchema));
			selForm.SortCriteriaForCache = new SortCriteria(new Path(DICTIONARY_TYPE.siaCode));
			IdList list = (IdList)selForm.ExecuteSelectProcessor();

            // Проходим по отобранным типам и строим итоговую структуру
			foreach (DICTIONARY_TYPE type in list)
			{
				// Maps each type code to its full slash-separated folder path. A code with a dot
				// uses the path of its parent code, the part before the last dot. For example,
				// "01" with description "A" maps to "A", and "01.02" with "B" maps to "A/B". The
				// parent code must already be in the map, or the lookup throws. A repeated code
				// keeps its first path.
				if (!folders.ContainsKey(type.Code.GetString()))
				{
					if (type.Code.GetString().Contains("."))
					{
						string prev_folder = type.Code.GetString().Substring(0, type.Code.GetString().LastIndexOf("."));
						folders.Add(type.Code.GetString(), folders[prev_folder] + "/" + type.Description.GetString());
					}
					else
					{
						folders.Add(type.Code.GetString(), type.Description.GetString());
					}
				}

				// Nodes are added even for a repeated code. A child code goes under its parent's
				// folder, and if the parent is unknown the type is skipped here. A code with no
				// dot goes straight into the root collection.
				if (type.Code.GetString().Contains("."))
				{
					string prev_folder = type.Code.GetString().Substring(0, type.Code.GetString().LastIndexOf("."));
					if (folders.ContainsKey(prev_folder))
					{
						var foldersLink = cc.GetFolder(folders[prev_folder]);
						AddNodesByDictionaryType(type, foldersLink);
					}
				}
				else
				{
					AddNodesByDictionaryType(type, cc);
				}
			}
		}

		/// <summary>
		/// Creates or gets the subfolder named after the type's description and adds one button per
		/// dictionary list, ordered by list code. For a type "B" under folder "A", the buttons end
		/// up in A/B.
		/// </summary>
		private void AddNodesByDictionaryType(DICTIONARY_TYPE dictType, CommandFoldersCollection foldersLink)
		{
			var folder = foldersLink.GetFolder(dictType.Description.GetString());
			dictType.DictionaryLists.Sort(new SortCriteria(new Path(DICTIONARY_LIST.siaCode)));
			foreach (DICTIONARY_LIST list in dictType.DictionaryLists)
			{
				// A list gets a button only if the current user holds at least one of its roles. A
				// list with no roles gets no button.
				var user = ClientSession.GetInstance().GetUser();
                if (list.DictionaryListRoless.FirstOrDefault(x => user.HasRole(((IXRARIX.Entities.DICTIONARY_LIST_ROLES)x).Roles.RoleName.GetString())) != null)
				{
					RaldaVia.Client.ButtonFlags f = 0;
					RaldaVia.Client.ButtonFlags f1 = RaldaVia.Client.ButtonFlags.SelectionCommand;
					// The button command is the schema and entity name joined by a dot, the same
					// form as the keys from CreateDictionaryProcessKeys. Combined with 0, the
					// flags are just SelectionCommand.
					RaldaVia.Client.Button b = new RaldaVia.Client.Button(list.Name.GetString(), list.Entities.Schema.GetString() + "." + list.Entities.EntName.GetString(), f | f1);
					folder.Add(b.Folders());
				}
			}
		}
	}
}
