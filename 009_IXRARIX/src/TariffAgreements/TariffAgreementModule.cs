/*
 * Adds pricing screens and copy commands to the client. InitializeModule places four entity menu
 * entries under an existing menu node. GetCommandMappings binds form-opening and copy commands to
 * entity names. RunProcess switches on the process command: copy commands load the selected entity
 * with its child collections, rebuild it field by field and commit, and the open-form command
 * picks a form by the entity's full name. AddContextMenuItems offers the copy command that fits
 * the clicked entity's type, so each command name used there must also have a mapping and a
 * RunProcess case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;

using GEst.UI.Common;

using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Client;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;
using AppServices;
using OperationModels;

namespace TariffAgreements {
	internal class TariffAgreementModule : ClientModuleBase, IClientModule2 {

		/// <summary>
		/// Finds the parent node by its caption, then adds four entries one after another, reusing
		/// cl and im. Each entry carries an entity full name, has ShowSelectFormOnly cleared, and
		/// is wrapped in a FilterNode built from the entry's own process.
		/// </summary>
		public override void InitializeModule(MenuNode mt, Hashtable p) {
			
			MenuNode mi = mt.FindMenuItem("Ценообразование");
			
			var cl = new MenuEntry { Name = "Тарифные соглашения" };
			((ICodedObject)cl).EntityFullName = "IES.TARIFF_AGREEMENT";
			cl.ShowSelectFormOnly = false;
			var im = new FilterNode(cl.CreateProcess());
		    mi.Add(im);
		    
            cl = new MenuEntry { Name = "Годовые подушевые нормативы" };
            ((ICodedObject)cl).EntityFullName = "IES.SOUL_TARIFF";
            cl.ShowSelectFormOnly = false;
            im = new FilterNode(cl.CreateProcess());
            mi.Add(im);
		    
		    cl = new MenuEntry { Name = "Финансирование СМО на ведение дел" };
		    ((ICodedObject)cl).EntityFullName = "IES.SMO_FINANCE";
		    cl.ShowSelectFormOnly = false;
            im = new FilterNode(cl.CreateProcess());
            mi.Add(im);

			cl = new MenuEntry { Name = "Статичные суммы, установленные РФ" };
			((ICodedObject)cl).EntityFullName = "IES.MIN_CBRF";
			cl.ShowSelectFormOnly = false;
            im = new FilterNode(cl.CreateProcess());
            mi.Add(im);
		}
		
		/// <summary>
		/// Starts from the registry's commands for this module, then adds open-form bindings for
		/// ten entity names and four copy commands. Each of the ten names has a matching case in
		/// the form switch of RunProcess, so adding a name here also needs a form chosen there.
		/// </summary>
		public override List<CommandBinding> GetCommandMappings() {
			var r = OperationRegistry.GetCommands(this);
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COEFFICIENT_LEXEM"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.TARIFF_AGREEMENT"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.TARIFF_SECTION"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.AGREEMENT_COEFFICIENT"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.TARIFF_GROUP"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.AGREEMENT_TARIFF"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.SOUL_TARIFF"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.SMO_FINANCE"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MIN_CBRF"));
			r.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CBRF_TYPE"));
			r.Add(new CommandBinding("CopyTariffAgreement", "IES.TARIFF_AGREEMENT"));
			r.Add(new CommandBinding("CopyCoefficientLexem", "IES.COEFFICIENT_LEXEM"));
			r.Add(new CommandBinding("CopyTariffGroup", "IES.TARIFF_GROUP"));
			r.Add(new CommandBinding("CopyCoefficient", "IES.AGREEMENT_COEFFICIENT"));

			return r;
		}
		
		/// <summary>
		/// CheckArgument runs before Context is read. sc comes from an as-cast, so it is null when
		/// the context is not a BusinessObject. A command matching no case changes nothing,
		/// including s.Continue.
		/// </summary>
		public override void RunProcess(Process s, ProcessOutput po) {
		    s.CheckArgument("Context");
		    var sc = s.Context as BusinessObject;
		    var tp = s.Command;
			string act;
		    
		    switch (tp) {
				case "CopyTariffAgreement":
					{
					var tg = (AgreementEntity)sc;
					// The rule lists the coefficient, group and group-section paths at edit level,
					// so the load and fetch that follow take in the nested collections that the
					// copy loops below read.
					var rule = new ActAttributeRule();
					rule.Level = AccessLevel.Edit;
					rule.Add(new AccessList(new AccessRightItem[] { AgreementEntity.CoefficientsField, AccessLevel.Edit }));
					rule.Add(new AccessList(new AccessRightItem[] { AgreementEntity.GroupsField, AccessLevel.Edit }));
					rule.Add(new AccessList(new AccessRightItem[] { AgreementEntity.GroupsField, TariffGroupEntity.SectionsField, AccessLevel.Edit }));
					OpenEntityHelper.LoadEntity(tg, rule);
					EntityDataBinder.Fetch(tg, true, true);
					var td = (AgreementEntity)DataService.GetNewEntity("IES.TARIFF_AGREEMENT", true);

					// CODE stays equal to the source's, while NAME becomes the source name plus a
					// parenthesised copy note stamped with DateTime.Now, so the copy differs from
					// the source by name.
					td.CODE.Value = tg.CODE.Value;
					td.NAME.Value = String.Format("{0} (Копия от {1})", tg.NAME.Value, DateTime.Now);
					td.DATE_START.Value = tg.DATE_START.Value;
					// References are re-wrapped with EntityWrap, and a null reference stays null;
					// the same pattern runs through every copy loop below.
					td.PARENT = tg.PARENT == null ? null : (AgreementReference)tg.PARENT.EntityWrap();
					// In each coefficient, a flag that is null in the source is written as false.
					// PRECISION and DIG_CODE are written only when set, so otherwise the new row
					// keeps whatever default AddNew gave it.
					foreach (CoefficientEntity v in tg.COEFFICIENTS) {
						var eg = (CoefficientEntity)td.COEFFICIENTS.AddNew();
						eg.COEFF_NAME.Value = v.COEFF_NAME.Value;
						eg.COEFF_ORD.Value = v.COEFF_ORD.Value;
						if (!v.PRECISION.IsNull)
							eg.PRECISION.Value = v.PRECISION.Value;
						if (!v.DIG_CODE.IsNull)
							eg.DIG_CODE.Value = v.DIG_CODE.Value;
						eg.TEMPLATE.Value = v.TEMPLATE.IsNull ? null : v.TEMPLATE.Value;
						eg.IS_MAIN.Value = !v.IS_MAIN.IsNull && v.IS_MAIN.Value;
						eg.IS_SUM.Value = !v.IS_SUM.IsNull && v.IS_SUM.Value;
						eg.SIGN_COEFF = v.SIGN_COEFF == null ? null : (CoefficientLexem)v.SIGN_COEFF.EntityWrap();
						eg.COEFFICIENT_TYPE = v.COEFFICIENT_TYPE == null ? null : (CoefficientTypeEntity)v.COEFFICIENT_TYPE.EntityWrap();
						eg.IS_HIDDEN.Value = !v.IS_HIDDEN.IsNull && v.IS_HIDDEN.Value;
						eg.IS_PERCENT.Value = !v.IS_PERCENT.IsNull && v.IS_PERCENT.Value;
						eg.IS_REQUIRED.Value = !v.IS_REQUIRED.IsNull && v.IS_REQUIRED.Value;
						eg.ROUNDING_RULE.Value = v.ROUNDING_RULE.IsNull ? null : v.ROUNDING_RULE.Value;
						// FORMULA and CONDITION are stored as the source objects' string form.
						eg.FORMULA.Value = v.FORMULA == null ? null : v.FORMULA.ToString();
						eg.CONDITION.Value = v.CONDITION == null ? null : v.CONDITION.ToString();
						eg.IS_ACTIVE.Value = !v.IS_ACTIVE.IsNull && v.IS_ACTIVE.Value;
						eg.TAR_TUNES = v.TAR_TUNES == null ? null : (ReferenceEntity)v.TAR_TUNES.EntityWrap();
						// Settings are carried over as one raw value through GetValue and
						// SetValue, not field by field.
						eg.SetValue(CoefficientEntity.SettingsField, v.GetValue(CoefficientEntity.SettingsField));
					}
					
					// Groups are copied with their sections nested inside, matching the
					// group-section path in the rule above.
					foreach (TariffGroupEntity ta in tg.GROUPS) {
						var tag = (TariffGroupEntity)td.GROUPS.AddNew();
						tag.NAME.Value = ta.NAME.Value;
						tag.GROUP_ORD.Value = ta.GROUP_ORD.Value;
						tag.NOTE.Value = ta.NOTE.IsNull ? null : ta.NOTE.Value;
						tag.CODE.Value = ta.CODE.IsNull ? null : ta.CODE.Value;
						tag.TAR_KIND_FIN = ta.TAR_KIND_FIN == null ? null : (ReferenceEntity)ta.TAR_KIND_FIN.EntityWrap();
						foreach (SectionEntity mi in ta.SECTIONS) {
							var mif = (SectionEntity)tag.SECTIONS.AddNew();
							mif.NAME.Value = mi.NAME.Value;
							mif.SECTION_ORD.Value = mi.SECTION_ORD.Value;
							if (!mi.PRECISION.IsNull)
								mif.PRECISION.Value = mi.PRECISION.Value;
							if (!mi.CODE.IsNull)
								mif.CODE.Value = mi.CODE.Value;
							mif.NOTE.Value = mi.NOTE.IsNull ? null : mi.NOTE.Value;
							mif.IS_MAIN.Value = !mi.IS_MAIN.IsNull && mi.IS_MAIN.Value;
							mif.LEXEM = mi.LEXEM == null ? null : (CoefficientLexem)mi.LEXEM.EntityWrap();
							// PARENT_SECTION is wrapped from the source section's reference, so it
							// points to the same target as in the source, not to a section created
							// in this loop.
							mif.PARENT_SECTION = mi.PARENT_SECTION == null ? null : (SectionReference)mi.PARENT_SECTION.EntityWrap();
							mif.AMOUNT.Value = mi.AMOUNT.Value;
							mif.IS_ACTIVE.Value = mi.IS_ACTIVE.Value;
						}
					}
					
					// The new agreement, with every coefficient, group and section added through
					// its collections, is saved in this single commit.
					s.Continue = false;
					EntityDataBinder.Commit(td);
					break;
					}
				case "CopyCoefficientLexem":
					{
					// A plain edit-level rule is enough here, as a lexem has no child collections
					// to copy; Reload then refreshes it before its fields are read.
					OpenEntityHelper.LoadEntity(sc, new ActAttributeRule(AccessLevel.Edit));
					EntityDataBinder.Reload(sc);
					var sg = (CoefficientLexem)sc;
					var ev = (CoefficientLexem)DataService.GetNewEntity("IES.COEFFICIENT_LEXEM", true);
					// ABBREVIATION is copied only when set. OBJECT_TYPE is assigned as is, without
					// EntityWrap.
					if (!sg.ABBREVIATION.IsNull)
						ev.ABBREVIATION.Value = sg.ABBREVIATION.Value;
					ev.NAME.Value = sg.NAME.Value;
					ev.DESCRIPTION.Value = sg.DESCRIPTION.Value;
					ev.OBJECT_TYPE = sg.OBJECT_TYPE;
					// Nothing is committed in this branch: the new lexem goes to an open process
					// added to s.
					s.Add(OpenEntityHelper.CreateOpenProcess(ev, true));
					s.Continue = false;
					break;
					}

				case "CopyTariffGroup":
					{
					var tg = (TariffGroupEntity)sc;
					// The rule covers the group's agreement and its sections, because the copy is
					// appended to that agreement's GROUPS collection, not created as a standalone
					// entity.
					var rule = new ActAttributeRule();
					rule.Level = AccessLevel.Edit;
					rule.Add(new AccessList((AccessLevel)TariffGroupEntity.AgreementField));
					rule.Add(new AccessList(new AccessRightItem[] { TariffGroupEntity.SectionsField, AccessLevel.Edit }));
					OpenEntityHelper.LoadEntity(tg, rule);
					EntityDataBinder.Fetch(tg, true, true);
					var ta = tg.AGREEMENT;
					// The new group sits beside its source in the same agreement, and the commit
					// of ta below saves it with its copied sections.
					var tv = (TariffGroupEntity)ta.GROUPS.AddNew();
					tv.NAME.Value = tg.NAME.Value;
					tv.GROUP_ORD.Value = tg.GROUP_ORD.Value;
					tv.NOTE.Value = tg.NOTE.IsNull ? null : tg.NOTE.Value;
					tv.CODE.Value = tg.CODE.IsNull ? null : tg.CODE.Value;
					tv.TAR_KIND_FIN = tg.TAR_KIND_FIN == null ? null : (ReferenceEntity)tg.TAR_KIND_FIN.EntityWrap();
					// Sections are copied with the same field rules as in the agreement copy:
					// PRECISION and CODE only when set, and null IS_MAIN written as false.
					foreach (SectionEntity cv in tg.SECTIONS) {
						var cp = (SectionEntity)tv.SECTIONS.AddNew();
						cp.NAME.Value = cv.NAME.Value;
						cp.SECTION_ORD.Value = cv.SECTION_ORD.Value;
						if (!cv.PRECISION.IsNull)
							cp.PRECISION.Value = cv.PRECISION.Value;
						if (!cv.CODE.IsNull)
							cp.CODE.Value = cv.CODE.Value;
						cp.NOTE.Value = cv.NOTE.IsNull ? null : cv.NOTE.Value;
						cp.IS_MAIN.Value = !cv.IS_MAIN.IsNull && cv.IS_MAIN.Value;
						cp.LEXEM = cv.LEXEM == null ? null : (CoefficientLexem)cv.LEXEM.EntityWrap();
						cp.PARENT_SECTION = cv.PARENT_SECTION == null ? null : (SectionReference)cv.PARENT_SECTION.EntityWrap();
						cp.AMOUNT.Value = cv.AMOUNT.Value;
						cp.IS_ACTIVE.Value = cv.IS_ACTIVE.Value;
					}
					s.Continue = false;
					EntityDataBinder.Commit(ta);
					break;
					}
				case "CopyCoefficient":
					{
					// The copy joins the source's own agreement, and committing the agreement
					// saves it. IS_ACTIVE is copied here, as the agreement copy also carries
					// it over.
					var ts = (CoefficientEntity)sc;
					// Only the agreement field is listed, since a coefficient has no child
					// collections that need to be loaded.
					var rule = new ActAttributeRule();
					rule.Level = AccessLevel.Edit;
					rule.Add(new AccessList((AccessLevel)CoefficientEntity.AgreementField));
					OpenEntityHelper.LoadEntity(ts, rule);
					EntityDataBinder.Fetch(ts, true, true);
					var ta = ts.AGREEMENT;
					var tk = (CoefficientEntity)ta.COEFFICIENTS.AddNew();
					tk.COEFF_NAME.Value = ts.COEFF_NAME.Value;
		            tk.COEFF_ORD.Value = ts.COEFF_ORD.Value;
		            if (!ts.PRECISION.IsNull)
		                tk.PRECISION.Value = ts.PRECISION.Value;
		            if (!ts.DIG_CODE.IsNull)
		                tk.DIG_CODE.Value = ts.DIG_CODE.Value;
		            tk.TEMPLATE.Value = ts.TEMPLATE.IsNull ? null : ts.TEMPLATE.Value;
		            tk.IS_MAIN.Value = !ts.IS_MAIN.IsNull && ts.IS_MAIN.Value;
		            tk.IS_SUM.Value = !ts.IS_SUM.IsNull && ts.IS_SUM.Value;
		            tk.SIGN_COEFF = ts.SIGN_COEFF == null ? null : (CoefficientLexem)ts.SIGN_COEFF.EntityWrap();
		            tk.COEFFICIENT_TYPE = ts.COEFFICIENT_TYPE == null ? null : (CoefficientTypeEntity)ts.COEFFICIENT_TYPE.EntityWrap();
		            tk.IS_HIDDEN.Value = !ts.IS_HIDDEN.IsNull && ts.IS_HIDDEN.Value;
		            tk.IS_PERCENT.Value = !ts.IS_PERCENT.IsNull && ts.IS_PERCENT.Value;
		            tk.IS_REQUIRED.Value = !ts.IS_REQUIRED.IsNull && ts.IS_REQUIRED.Value;
		            tk.ROUNDING_RULE.Value = ts.ROUNDING_RULE.IsNull ? null : ts.ROUNDING_RULE.Value;
		            tk.FORMULA.Value = ts.FORMULA == null ? null : ts.FORMULA.Value;
		            tk.CONDITION.Value = ts.CONDITION == null ? null : ts.CONDITION.Value;
		            tk.IS_ACTIVE.Value = !ts.IS_ACTIVE.IsNull && ts.IS_ACTIVE.Value;
		            tk.TAR_TUNES = ts.TAR_TUNES == null ? null : (ReferenceEntity)ts.TAR_TUNES.EntityWrap();
		            tk.SetValue(CoefficientEntity.SettingsField, ts.GetValue(CoefficientEntity.SettingsField));
					
					s.Continue = false;
					EntityDataBinder.Commit(ta);
					break;
					}
				// Maps the entity's full name to a form. SOUL_TARIFF, SMO_FINANCE, MIN_CBRF and
				// CBRF_TYPE all share AutoDataForm. For any other name ns stays null and no form
				// process is added, but Continue is still cleared.
				case "COMMAND_OPEN_FORM":
					IForm ns = null;
					act = sc.FullName;
					switch (act) {
						case "IES.TARIFF_AGREEMENT":
							ns = new TariffAgreementForm();
							break;
						case "IES.AGREEMENT_TARIFF":
							ns = new AgreementTariffForm();
							break;
						case "IES.TARIFF_SECTION":
							ns = new TariffSectionForm();
							break;
						case "IES.COEFFICIENT_LEXEM":
							ns = new CoefficientLexemForm();
							break;
						case "IES.AGREEMENT_COEFFICIENT":
							ns = new AgreementCoefficientForm();
							break;
						case "IES.TARIFF_GROUP":
							ns = new TariffGroupForm();
							break;
						
						case "IES.SOUL_TARIFF":
						case "IES.SMO_FINANCE":
						case "IES.MIN_CBRF":
						case "IES.CBRF_TYPE":
							ns = new AutoDataForm();
							break;
					}
					
					if (ns != null) {
						// Defaults from the entity are applied to the form before it is wrapped in
						// an open-form process on s.
						OpenEntityHelper.SetDefaultIfVisual(ns, sc);
						s.Add(new Process("COMMAND_OPEN_FORM", ns));
					}
					s.Continue = false;
					break;
			}
			
		}
		
		/// <summary>
		/// Checks run in order and the first matching type returns, so each entity gets exactly one
		/// copy item. For agreements and groups, a user for whom IsSuper is false gets AllowAction
		/// with Expertise2 before the item is added. Lexems and coefficients get their item with no
		/// such check.
		/// </summary>
		public void AddContextMenuItems(MenuNode im, BusinessObject df, string c, ActionContext i) {  
			if (df is AgreementEntity) {
				if( !CustomHelper.IsSuper())
					im.AllowAction(BusinessObject.Expertise2);
				// The command name passed to Cast must equal a RunProcess case and a mapping from
				// GetCommandMappings, or the menu item triggers nothing.
				im.AddItem(("Копировать").Cast("CopyTariffAgreement"), null, null);
				return;
			}
			if (df is TariffGroupEntity) {
				if( !CustomHelper.IsSuper())
					im.AllowAction(BusinessObject.Expertise2);
				im.AddItem(("Копировать").Cast("CopyTariffGroup"), null, null);
				return;
			}
			
			if( df is CoefficientLexem ) {
				im.AddItem(("Копировать").Cast("CopyCoefficientLexem"), null, null);
				return;
			}
			if( df is CoefficientEntity ) {
				im.AddItem(("Копировать").Cast("CopyCoefficient"), null, null);
			}
		}
	}
}
