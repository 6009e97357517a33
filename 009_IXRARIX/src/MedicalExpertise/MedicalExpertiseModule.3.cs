/*
 * Builds the context menu that the client shows for a business object. Entries are chosen from the
 * object's runtime type, the form name and whether the menu is for a list or a single record.
 * Everything is appended to the passed parent node through the AppServices helpers, and most
 * sections return as soon as their entries are added. For request records on the medical request
 * form, the choice also depends on the module flags (isMekEnabled, isCompareEnabled, hasMEE_EKMP,
 * isEditable, isDkExpertiseEnabled), on the request's act and sent state, on risk coefficients and
 * on the experts linked to the record. The first registered command handler is handed on to the
 * error submenus.
 */
using System.Linq;

namespace MedicalExpertise
{
internal partial class MedicalExpertiseModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule, GEst.Client.ClientModules.IClientModule, IClientModule2 {
	/// <summary>
	/// parent receives every entry and is changed in place. instance picks the section by type
	/// checks, and formName is matched against form keys; it is tested for null only in the archive
	/// and ReExpertise checks, while other checks pass it straight to DataValueComparer. itemType
	/// separates ActionContext.List from any other context.
	/// </summary>
	public void BuildContextMenu(MenuNode parent,
	BusinessObject instance,
	string formName,
	ActionContext itemType)
	{
		// Takes the first value of the handler registry, so indexing with [0] needs at least one
		// registered handler. The handler is used only when the MEK and MEE error submenus are
		// filled further down.
		CommandHandler handler = ((KeyedRegistry<string, CommandHandler>)FolderIndex.Handlers).GetValues()[0];

		// Archive section for these four types. It does not return, so its DoArchive or
		// UndoArchive entry is followed by whatever the sections below add: print entries for
		// ClaimFields, act entries for ActAttributes and MedicalActSubitem, and nothing more for
		// DLL_REF_AKTM1.
		if (instance is DLL_REF_AKTM1 || instance is ClaimFields || instance is ActAttributes || instance is MedicalActSubitem)
			if (itemType == ActionContext.List)
			{
				// In a list, the clicked row's archive state is not read and the form name
				// decides. A name containing archive gets UndoArchive; any other name, including
				// null, gets DoArchive.
				if (formName != null && AppServices.TextMatch.Contains(formName, "archive"))
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Вернуть из архива", "UndoArchive"), null, null);
				else
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("В архив", "DoArchive"), null, null);
			}
			else {
			// Outside a list, the record's IsArchive column decides. A null value counts as not
			// archived, the same as false. Any other value, including a non-bool one, leads to
			// UndoArchive.
			object val = AppServices.QueryExecuter.GetColumnValue(instance, new ObjectReference("IsArchive"));
			if (val == null || (val is bool && (bool)val == false))
			{
				// Проверка на возможность переноса в архив 
				if (instance is ActAttributes)
				{
					// ActAttributes may be archived only when its RecordState is non-null and
					// converts to true; otherwise no archive entry is added at all.
					ActAttributes current = (ActAttributes)instance;
					if (!AppServices.Validators.IsNull(AppServices.RecordState.Get(current)) && AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(current)))
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("В архив", "DoArchive"), null, null);
				}
				else
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("В архив", "DoArchive"), null, null);
			}
			else
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Вернуть из архива", "UndoArchive"), null, null);
		}
		// This if/else splits the rest of the method, so an AccessRights object never reaches the
		// sections in the else branch.
		if (instance is AccessRights)
		{
			// Matches is used here, while the export check below uses MatchesExactly. A form that
			// passes only this test gets the Monitor and Expertise2 mnemonics and SelectReestrs,
			// but not the summary act export.
			if (AppServices.DataValueComparer.Matches(formName, "reestrselect"))
			{
				AppServices.MenuMnemonics.Apply(parent, BusinessObject.Monitor);
				AppServices.MenuMnemonics.Apply(parent, BusinessObject.Expertise2);
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Отобрать", "SelectReestrs"), null, null);
			}

			// The unloadSchetAct export also needs the object to be a SelectionEvent and the
			// session's scope value to convert to 0; the method returns right after adding it.
			if (instance is SelectionEvent && AppServices.DataValueComparer.MatchesExactly(formName, "reestrselect")
				&& AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(AppServices.SessionContexts.FromSession(AppServices.Sessions.Current())))) == 0
				)
			{
				AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Выгрузить сводный акт", "unloadSchetAct"), null, null);
				return;
			}
		}
		else
		{
			// On the item selection forms meditem and ambmeditem, the menu is rebuilt from
			// scratch. Clear discards any entries parent already holds, then only the select,
			// unselect and open-form entries are added before returning.
			if (instance is DLL_REF_MEDMEE || instance is AccessRights)
			{
				if (AppServices.DataValueComparer.Matches(formName, "meditem") || AppServices.DataValueComparer.Matches(formName, "ambmeditem"))
				{
					parent.Clear();
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Отобрать", "SelectItem"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Отменить отбор", "UnSelectItem"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.FormCommands.Create("Открыть", "COMMAND_OPEN_FORM", FormResolverType.Default), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
					return;
				}
			}

			// Reached only when the selection-form check above did not return. DLL_REF_MEDMEE
			// records on a form whose name includes ReExpertise get a single AddToReExpertise
			// entry; Includes is a different helper from the Contains used for archive forms.
			if (instance is DLL_REF_MEDMEE && formName != null && AppServices.TextMatch.Includes(formName, "ReExpertise"))
			{
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Отобрать", "AddToReExpertise"), null, null);
				return;
			}

			if (instance is ClaimFields)
			{
				// Claim records get four report entries, each with an icon resource from
				// IES.Client, placed after the archive entry added at the top.
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Печать заявки", "printRequest"), "IES.Client", "IES.Client.Resources.Printer.ico");
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Реестр к заявке", "printRequestReestr"), "IES.Client", "IES.Client.Resources.Wordpad.ico");
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Экспертное заключение", "printExpertReport"), "IES.Client", "IES.Client.Resources.propertiesORoptions.ico");
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Акты по страховым случаям", "printMedicalPersonReport"), "IES.Client", "IES.Client.Resources.user.ico");
				return;
			}

			if (instance is MeditemPersonkviPerkhdiff)
			{
				// This type gets only the Monitor, Expertise2 and ObjectDeleted mnemonics applied
				// to parent, and no commands.
				AppServices.MenuMnemonics.Apply(parent, BusinessObject.Monitor);
				AppServices.MenuMnemonics.Apply(parent, BusinessObject.Expertise2);
				AppServices.MenuMnemonics.Apply(parent, BusinessObject.ObjectDeleted);
				return;
			}

			if (instance is MedicalRequestContext || instance is MedicalRequestItem)
			{
				// The request section runs only on the IES.MEDICAL_REQUEST form. On any other form
				// these types drop through to the act checks below.
				if (AppServices.DataValueComparer.Matches(formName, "IES.MEDICAL_REQUEST"))
				{
					AppServices.MenuMnemonics.Apply(parent, BusinessObject.Monitor);
					AppServices.MenuMnemonics.Apply(parent, BusinessObject.Expertise2);
					AppServices.MenuMnemonics.Apply(parent, BusinessObject.ObjectDeleted);
					// audRes and res stay null when their feature flag is off, and later code
					// tests them before filling submenus; causeRes is always created.
					MenuNode audRes = null;
					MenuNode res = null;
					if (isCompareEnabled)
					{
						// Each group is added as a FilterNode and then fetched back by its label,
						// so that error or comparison entries can be nested under it. Groups stay
						// in the menu even if nothing is later put into them.
						parent.Add(new FilterNode("Результат сравнения") { SeparatorLocaleName = true });
						res = AppServices.MenuGroups.ByLabel(parent, "Результат сравнения");
					}
					if (isMekEnabled)
					{
						parent.Add(new FilterNode("Нарушения п.МЭК") { SeparatorLocaleName = true });
						audRes = AppServices.MenuGroups.ByLabel(parent, "Нарушения п.МЭК");
					}
					parent.Add(new FilterNode("Нарушения МЭЭ") { SeparatorLocaleName = true });
					MenuNode causeRes = AppServices.MenuGroups.ByLabel(parent, "Нарушения МЭЭ");
					// List variant: the command set does not depend on the clicked record's state.
					// Only the module flags, the user context and permissions filter it.
					if (itemType == ActionContext.List)
					{
						if (instance is MedicalRequestContext)
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить нарушения", "DeleteMedicalRequestItemErrors"), null, null);
						else if (instance is MedicalRequestItem)
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить нарушения", "DeleteMedicalRequestSubItemErrors"), null, null);
						if (isMekEnabled)
						{
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Факт проведения п.МЭК", "IS_MEK"), null, null);
						}
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Факт проведения МЭЭ", "IS_MEE"), null, null);
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Факт проведения ЭКМП", "IS_EKMP"), null, null);
						if (hasMEE_EKMP)
						{
							// IsExecutive is set only on the MDE_EKMP_FACT, EKMP and QualityAnswer
							// entries; all other commands leave it unset.
							IMenuEntry i = AppServices.MenuCommands.Create("Факты МД ЭКМП", "MDE_EKMP_FACT");
							i.IsExecutive = true;
							AppServices.LabeledMenuItems.AddCommand(parent, i, null, null);
						}
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить случай из заявки", "DeleteRequestItem"), null, null);
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"), null, null);
						IMenuEntry arg0 = AppServices.MenuCommands.Create("Ввод результатов ЭКМП", "EKMP");
						arg0.IsExecutive = true;
						AppServices.LabeledMenuItems.AddCommand(parent, arg0, null, null);
						ExpertiseContext context = AppServices.UserContexts.Current();
						// SMO error commands appear only when the current user context, its owner
						// and the owner's scope value are all non-null and the value converts to
						// 1. The other scope checks in this method read the session's value and
						// compare it with 0.
						if (context != null && AppServices.ContextOwners.Get(context) != null && !AppServices.Validators.IsNull(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(context))) && AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(context))) == 1)
						{
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Указание ошибки СМО", "SelectSMOError"), null, null);
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удаление ошибки СМО", "DeleteSMOError"), null, null);
						}
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Указать эксперта", "SelectExpert"), null, null);
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Заключение эксперта", "SetExpertСonclusion"), null, null);
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Отметить как обработанный", "SetIsProcessed"), null, null);
						AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Отметить как не обработанный", "UnSetIsProcessed"), null, null);

						// In a list, QualityAnswer depends only on this permission; the record
						// variant below also needs a QualityQuestionGroup value.
						if (AppServices.Permissions.IsQualityAnswerAllowed())
						{
							IMenuEntry x = AppServices.MenuCommands.Create("Критерии качества", "QualityAnswer");
							x.IsExecutive = true;
							AppServices.LabeledMenuItems.AddCommand(parent, x, null, null);
						}
					}
					else
					{
						// Record variant: current is the request-level record resolved for either
						// instance type. Most state below is read from current or from its request
						// rather than from instance.
						MedicalRequestContext current = AppServices.RecordUtil.GetMedicalRequestItem(this, instance);
						var request = AppServices.RequestItemLinks.GetRequest(current);
						// isNotProcessed becomes true only when the request has an act and that
						// act's header state is non-null and true. With no act it stays false,
						// which opens the MEK, MEE and EKMP block below.
						bool isNotProcessed = false;
						if (AppServices.RequestActs.GetAct(request) != null)
						{
							var actState = AppServices.ActStates.Get(AppServices.ActHeaders.Get(AppServices.RequestActs.GetAct(request)));
							isNotProcessed = !AppServices.Validators.IsNull(actState) && AppServices.BoolConvert.ToBoolean(actState);
						}

						// Once the request is sent, a module without hasMEE_EKMP stops here.
						// parent keeps only the mnemonics and the empty groups, and the
						// description and open-card entries at the end are skipped as well.
						bool isSent = AppServices.BoolConvert.ToBoolean(AppServices.RequestStates.GetSent(request));
						if (!hasMEE_EKMP && isSent)
							return;

						// isMaxRiskGroup is set when the maximum coefficient of the record's risk
						// group is non-null and above zero; for a MedicalRequestItem, the group
						// comes from its parent item through SubitemLinks. For example, a maximum
						// of 0 leaves it false, and 1.5 sets it.
						bool isMaxRiskGroup = false;
						MedicalRequestContext aux = instance as MedicalRequestContext;
						if (aux != null && !AppServices.Validators.IsNull(AppServices.RiskCoefficients.GetMax(AppServices.RiskGroups.Get(aux))) && AppServices.DecimalCompare.Greater(AppServices.DecimalConvert.ToDecimal(AppServices.RiskCoefficients.GetMax(AppServices.RiskGroups.Get(aux))), decimal.Zero))
						{
							isMaxRiskGroup = true;
						}
						else
						{
							MedicalRequestItem aux1 = instance as MedicalRequestItem;
							if (aux1 != null && !AppServices.Validators.IsNull(AppServices.RiskCoefficients.GetMax(AppServices.RiskGroups.Get(AppServices.SubitemLinks.GetItem(aux1)))) && AppServices.DecimalCompare.Greater(AppServices.DecimalConvert.ToDecimal(AppServices.RiskCoefficients.GetMax(AppServices.RiskGroups.Get(AppServices.SubitemLinks.GetItem(aux1)))), decimal.Zero))
								isMaxRiskGroup = true;
						}
						// The MEK, MEE and EKMP toggles and their error and result entries are
						// offered only while isNotProcessed is false.
						if (!isNotProcessed)
						{
							if (isMekEnabled)
							{
								// Because && binds tighter than ||, this reads as: no MEK record,
								// or (its state is null or false, and isEditable). With no MEK
								// record the block runs even when isEditable is false, while an
								// existing MEK record with a true state never enters it. The MEE
								// and EKMP checks below have the same shape.
								if (AppServices.ExpertiseRecords.GetMek(current) == null || (AppServices.Validators.IsNull(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetMek(current))) || !AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetMek(current)))) && isEditable)
								{
									if (!isSent)
									{
										// The MEK toggle is hidden once any linked expert
										// satisfies HasStateTwo, and its check mark mirrors the
										// record's IsMek flag. MEE uses HasStateZero and EKMP uses
										// HasStateOne in the same way.
										if (Enumerable.Count<BusinessObject>(AppServices.ExpertLinks.GetExperts(current), CriteriaPredicates.HasStateTwo) == 0)
										{
											IMenuEntry mekItem = AppServices.MenuCommands.Create("Факт проведения п.МЭК", "IS_MEK");
											mekItem.Checked = AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsMek(current));
											AppServices.LabeledMenuItems.AddCommand(parent, mekItem, null, null);
										}
										// MEK violations are listed under audRes with code 1. This
										// happens only for high-risk records or with
										// isDkExpertiseEnabled, once IsMek is set and
										// HasCheckedExpert called with false returns false.
										if (isMaxRiskGroup || isDkExpertiseEnabled)
										{
											if (audRes != null && AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsMek(current)) && !AppServices.ErrorsHelper.HasCheckedExpert(this, current, false))
											{
												// instance, not current, is passed to the error
												// submenu, together with the handler taken at the
												// start.
												AppServices.ErrorMenus.AddErrors(audRes, instance, 1, handler);
											}
										}
									}
								}
							}
							if (AppServices.ExpertiseRecords.GetMee(current) == null || (AppServices.Validators.IsNull(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetMee(current))) || !AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetMee(current)))) && isEditable)
							{
								if (!isSent)
								{
									if (Enumerable.Count<BusinessObject>(AppServices.ExpertLinks.GetExperts(current), CriteriaPredicates.HasStateZero) == 0)
									{
										IMenuEntry meeItem = AppServices.MenuCommands.Create("Факт проведения МЭЭ", "IS_MEE");
										meeItem.Checked = AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsMee(current));
										AppServices.LabeledMenuItems.AddCommand(parent, meeItem, null, null);
									}
									// MEE violations go to causeRes with code 2, checked with
									// HasCheckedExpert passing true. causeRes is not null-tested
									// because it is always created above.
									if (isMaxRiskGroup || isDkExpertiseEnabled)
									{
										if (AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsMee(current)) && !AppServices.ErrorsHelper.HasCheckedExpert(this, current, true))
										{
											AppServices.ErrorMenus.AddErrors(causeRes, instance, 2, handler);
										}
									}
								}
							}
							if (AppServices.ExpertiseRecords.GetEkmp(current) == null || (AppServices.Validators.IsNull(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetEkmp(current))) || !AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetEkmp(current)))) && isEditable)
							{
								// Unlike MEK and MEE, the EKMP block is not wrapped in !isSent.
								// The toggle needs an unsent request, but the results entry below
								// can still appear for a sent one.
								if (Enumerable.Count<BusinessObject>(AppServices.ExpertLinks.GetExperts(current), CriteriaPredicates.HasStateOne) == 0 && !isSent)
								{
									IMenuEntry ekmpItem = AppServices.MenuCommands.Create("Факт проведения ЭКМП", "IS_EKMP");
									ekmpItem.Checked = AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsEkmp(current));
									AppServices.LabeledMenuItems.AddCommand(parent, ekmpItem, null, null);
								}
								if (isMaxRiskGroup || isDkExpertiseEnabled)
								{
									// && binds tighter than ||, so the EKMP results entry needs
									// either the IsEkmp flag, or a sent request with at least one
									// conclusion linked to current. In both cases no checked
									// expert may exist.
									if (AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsEkmp(current)) || isSent && AppServices.IEnumerableUtil.Count(AppServices.ExpertLinks.GetConclusions(current)) > 0)
									{
										if (!AppServices.ErrorsHelper.HasCheckedExpert(this, current, true))
										{
											IMenuEntry arg1 = AppServices.MenuCommands.Create("Ввод результатов ЭКМП", "EKMP");
											arg1.IsExecutive = true;
											AppServices.LabeledMenuItems.AddCommand(parent, arg1, null, null);
										}
									}
								}
							}
						}
						// This runs whatever isNotProcessed is, with the same condition shape as
						// the EKMP check above. A sent request reaches this point only when
						// hasMEE_EKMP is true, so MDE_EKMP_FACT appears only in that mode.
						if (AppServices.ExpertiseRecords.GetEkmp(current) == null || (AppServices.Validators.IsNull(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetEkmp(current))) || !AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(AppServices.ExpertiseRecords.GetEkmp(current)))) && isEditable)
						{
							if (isSent)
							{
								IMenuEntry arg2 = AppServices.MenuCommands.Create("Факты МД ЭКМП", "MDE_EKMP_FACT");
								arg2.IsExecutive = true;
								AppServices.LabeledMenuItems.AddCommand(parent, arg2, null, null);
							}
						}
						// Comparison results are offered only once the act state is true
						// (isNotProcessed), the compare group exists and no compare result is
						// stored on current yet.
						if ((isMaxRiskGroup || isDkExpertiseEnabled) && isNotProcessed && res != null && AppServices.Validators.IsNull(AppServices.CompareResults.Get(current)))
						{
							AppServices.CompareMenus.AddResults(res, current);
						}
						// Parsed as (no MEK, MEE and EKMP records) || isEditable. A request item
						// with no expertise records can always be deleted; otherwise only when
						// isEditable is set.
						if (AppServices.ExpertiseRecords.GetMek(current) == null && AppServices.ExpertiseRecords.GetMee(current) == null && AppServices.ExpertiseRecords.GetEkmp(current) == null || isEditable)
						{
							if (instance is MedicalRequestContext)
								AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить нарушения", "DeleteMedicalRequestItemErrors"), null, null);
							else if (instance is MedicalRequestItem)
								AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить нарушения", "DeleteMedicalRequestSubItemErrors"), null, null);
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить случай из заявки", "DeleteRequestItem"), null, null);
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"), null, null);
						}
						// Expert assignment and conclusion entries appear once any of the IsMek,
						// IsMee or IsEkmp flags is set on current.
						if (AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsMek(current)) || AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsMee(current)) || AppServices.BoolConvert.ToBoolean(AppServices.ExpertiseFlags.GetIsEkmp(current)))
						{
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Указать эксперта", "SelectExpert"), null, null);
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Заключение эксперта", "SetExpertСonclusion"), null, null);
						}
						ExpertiseContext context = AppServices.UserContexts.Current();
						// This is the same user-context test as in the list variant, but here the
						// delete entry is added only when an SMO error is already stored on
						// current.
						if (context != null && AppServices.ContextOwners.Get(context) != null && !AppServices.Validators.IsNull(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(context))) && AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(context))) == 1)
						{
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Указание ошибки СМО", "SelectSMOError"), null, null);
							if (!AppServices.Validators.IsNull(AppServices.SmoErrors.Get(current)))
								AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Удаление ошибки СМО", "DeleteSMOError"), null, null);
						}
						// Проверка на то, что акт открыт
						if (!isNotProcessed && AppServices.ProcessedMarks.Get(current) != null)
						{
							// The processed mark can be toggled only while isNotProcessed is
							// false. An existing mark offers UnSetIsProcessed, and a missing one
							// offers SetIsProcessed.
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Отметить как не обработанный", "UnSetIsProcessed"), null, null);
						}
						else if (!isNotProcessed)
						{
							AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Отметить как обработанный", "SetIsProcessed"), null, null);
						}
						// On a single record, QualityAnswer needs a MedicalRequestContext
						// instance, the permission and a non-null QualityQuestionGroup column
						// value on current.
						if (instance is MedicalRequestContext && AppServices.Permissions.IsQualityAnswerAllowed() && AppServices.QueryExecuter.GetColumnValue(current, new ObjectReference("QualityQuestionGroup")) != null)
						{
							IMenuEntry x = AppServices.MenuCommands.Create("Критерии качества", "QualityAnswer");
							x.IsExecutive = true;
							AppServices.LabeledMenuItems.AddCommand(parent, x, null, null);
						}
					}
					// Shared tail for both request variants, reached unless the sent-request
					// return fired. The method then returns, so the act sections are not tried.
					if (AppServices.Permissions.IsShowEEValues())
					{
						AppServices.ExpertValueMenus.AddShowValuesItem(parent);
					}
					AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Описание нарушения", "WriteDescription"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.FormCommands.Create("Открыть карту", "COMMAND_OPEN_FORM", FormResolverType.Default), null, null);
					return; 
				}
			}

			if (instance is ActAttributes)
			{
				// The act section puts its print entry first, after the archive entry added at the
				// top of the method.
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Печать", "printAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
				ActAttributes current = (ActAttributes)instance;

				// In a list, every act command is offered regardless of state; SetDateOfPay is
				// still limited to a session scope value of 0.
				if (itemType == ActionContext.List)
				{
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
					AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Выгрузить", "unloadAct"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
					if (AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(AppServices.SessionContexts.FromSession(AppServices.Sessions.Current())))) == 0)
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
					}
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Заявка к акту", "GoToRequest"), null, null);
					return;
				}

				// A record whose RecordState is non-null and true gets the payment date (scope 0),
				// export, and exactly one sent-mark command, chosen by whether ActSentMarks holds
				// a value.
				if (!AppServices.Validators.IsNull(AppServices.RecordState.Get(current)) && AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(current)))
				{
					if (AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(AppServices.SessionContexts.FromSession(AppServices.Sessions.Current())))) == 0)
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
					}
					AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Выгрузить", "unloadAct"), null, null);
					if (AppServices.ActSentMarks.Get(current) != null)
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
					}
					else
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
					}
				}
				// Outside the archive, openAct needs a true RecordState plus IsAllowedOpenAkt, and
				// closeAct needs a null or false state, so a true state without that permission
				// gets neither. In the archive, only the Expertise2 mnemonic is applied.
				if (!isArchive)
				{
					if (!AppServices.Validators.IsNull(AppServices.RecordState.Get(current)) && AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(current)) && AppServices.Permissions.IsAllowedOpenAkt())
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
					}
					else if (AppServices.Validators.IsNull(AppServices.RecordState.Get(current)) || !AppServices.BoolConvert.ToBoolean(AppServices.RecordState.Get(current)))
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
				}
				else
				{
					AppServices.MenuMnemonics.Apply(parent, BusinessObject.Expertise2);
				}

				// GoToRequest closes every non-list act menu, archived or not.
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Заявка к акту", "GoToRequest"), null, null);
				return;
			}

			if (instance is MedicalActSubitem)
			{
				// Sub-acts follow the act section but read SubactStates and SubactSentMarks, print
				// with printMainAct and have no isArchive branch.
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Печать", "printMainAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
				if (itemType == ActionContext.List)
				{
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
					AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Выгрузить", "unloadAct"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
					if (AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(AppServices.SessionContexts.FromSession(AppServices.Sessions.Current())))) == 0)
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
					}
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Заявка к акту", "GoToRequest"), null, null);
					return;
				}

				MedicalActSubitem current = (MedicalActSubitem)instance;
				// The payment date is limited to a session scope value of 0 here as well. The
				// sent-mark command shown depends on whether SubactSentMarks holds a value.
				if (!AppServices.Validators.IsNull(AppServices.SubactStates.Get(current)) && AppServices.BoolConvert.ToBoolean(AppServices.SubactStates.Get(current)))
				{
					if (AppServices.IntConvert.ToInt32(AppServices.ScopeValues.Get(AppServices.ContextOwners.Get(AppServices.SessionContexts.FromSession(AppServices.Sessions.Current())))) == 0)
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
					}
					AppServices.LabeledMenuItems.AddCommand(parent, AppServices.MenuCommands.Create("Выгрузить", "unloadAct"), null, null);
					if (AppServices.SubactSentMarks.Get(current) != null)
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
					}
					else
					{
						AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
					}
				}
				// As for acts, a true state without IsAllowedOpenAkt yields neither openAct nor
				// closeAct.
				if (!AppServices.Validators.IsNull(AppServices.SubactStates.Get(current)) && AppServices.BoolConvert.ToBoolean(AppServices.SubactStates.Get(current)) && AppServices.Permissions.IsAllowedOpenAkt())
				{
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
				}
				else if (AppServices.Validators.IsNull(AppServices.SubactStates.Get(current)) || !AppServices.BoolConvert.ToBoolean(AppServices.SubactStates.Get(current)))
				{
					AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
				}
				AppServices.LabeledMenuItems.Add(parent, AppServices.MenuCommands.Create("Заявка к акту", "GoToRequest"), null, null);
			}
		}
	}
}
}
