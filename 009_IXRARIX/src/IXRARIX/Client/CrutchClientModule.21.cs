/*
 * Registers navigation commands when client modules start. CrutchClientModule marks itself loaded
 * and, when the first company's TFOMS code is "50", swaps two reference-book records between the
 * normative and regional NSI command groups. DispDirectClientModule fills the "Диспансерное
 * наблюдение" group with several lists. These are an all-records list, one list per year found in
 * IES.DISP_DIRECT with four quarter lists nested under it, and a list of unidentified records. The
 * first two kinds share one grouping filter built from the CURRENT_INSURANCE parameter, while the
 * unidentified list keeps only that filter's first branch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Client.Config;
using RaldaVia.Common;
using RaldaVia.Forms.Controls;
using RaldaVia.Client;
using RaldaVia.WinForms.Controls;
using System.Collections;
using RaldaVia.Entities;
using IXRARIX.Entities.SDProcessing;
using IXRARIX.Entities;
using RaldaVia.Expressions.Queries;
using RaldaVia.Expressions;
using GrouperF57;

namespace IXRARIX.Client
{
    class CrutchClientModule : ClientModuleBase, IGridBuilder
    {
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
            
            // Set before the region check, so IsLoaded reports true even when no records are
            // moved.
            isLoaded = true;
            // Only the first entry of the current settings holder is checked.
            if (CompanySettingsHolder.CurrentHolder.Value[0].Company.Tfoms.TF_KOD.GetValue() == "50")
            {
                var studgrp = commands.GetCommand("Справочники");
                var svod = studgrp.GetCommand("Нормативные справочники");
                var nsi = studgrp.GetCommand("Региональные справочники").GetCommand("НСИ");
                // Records are found by their displayed caption, so a changed caption returns null
                // here and the swap is skipped.
                var reestrReg = svod.RecordLoaded("Территориальный реестр врачей-экспертов качества медицинской помощи");
                var netReestr = nsi.RecordLoaded("F004-Единый реестр экспертов качества медицинской помощи");
                // Both records must be found, so neither group loses a record without receiving
                // the other one.
                if (reestrReg != null && netReestr != null)
                {
                    // Removing by DataManagerID before adding moves each record instead of
                    // duplicating it. For example, the territorial register ends up under НСИ and
                    // the F004 register under the normative group.
                    svod.RemoveRecordByDM(reestrReg.DataManagerID);
                    nsi.RemoveRecordByDM(netReestr.DataManagerID);
                    svod.Add(netReestr);
                    nsi.Add(reestrReg);
                }
            }
        }

        /// <summary>
        /// False until InitializeModule has run.
        /// </summary>
        public static bool IsLoaded()
        {
            return isLoaded;
        }

        public void CreateBlueprint(CommandCollection collection, BusinessObjectBase bo, string context, TypeRequest requestType)
        {
            
        }
    }

    class DispDirectClientModule : ClientModuleBase, IGridBuilder
    {
        public static bool IsLoaded
        {
            get
            {
                // Asks the module processor about the section "IES"/"DispDirectClientModule"
                // instead of keeping a static flag.
                return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Client.Config.ClientModuleSection("IES", "DispDirectClientModule"));
            }
        }
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
            // Combines two branches with OR, so a record shows when either branch holds.
            GroupingFilter bydz = new GroupingFilter(GroupingType.Or);
            GroupingFilter bydz_dvNULL = new GroupingFilter();
            // Subquery over IES.COMPANY returning the Tfoms reference of the company whose ID
            // equals the CURRENT_INSURANCE parameter.
            FilterGroup gr = new FilterGroup();
            gr.LogicalOperation = 1;
            gr.AddFilter("IES.COMPANY");
            gr.Field = new FieldReference(Entities.COMPANY.sipTfoms);
            gr.JoinCondition = new Condition(new FieldReference(Entities.COMPANY.siaCompanyID), new ParameterValue(new Parameter("CURRENT_INSURANCE")));
            // First branch: compares that subquery against a field check on IES.F001_TFOMS.
            bydz_dvNULL.AddFilter(new Condition(gr, new FieldCheck("IES.F001_TFOMS", null, null), true));
            bydz.AddFilter(bydz_dvNULL);
            GroupingFilter bydz_NULL = new GroupingFilter();
            FilterGroup gr1 = new FilterGroup();
            gr1.LogicalOperation = 1;
            gr1.AddFilter("IES.COMPANY");
            // Second subquery returns the SMO code of the current insurance company.
            gr1.Field = new FieldReference(new Expression[] { Entities.COMPANY.sipSmo, Entities.F002_SMO.siaSMOCOD });
            gr1.JoinCondition = new Condition(new FieldReference(Entities.COMPANY.siaCompanyID), new ParameterValue(new Parameter("CURRENT_INSURANCE")));
            // Second branch keeps records whose insured person's actual policy names an SMO with
            // that code.
            bydz_NULL.AddFilter(new Condition(new FieldReference(new Expression[]
            {
                Entities.DISP_DIRECT.sipInsured,
                Entities.INSURED.sipActualInsuredPolicy,
                Entities.INSURED_POLICY.sipSMO,
                Entities.F002_SMO.siaSMOCOD
            }), gr1));
            bydz.AddFilter(bydz_NULL);

            CommandCollection group = commands.GetCommand("Диспансерное наблюдение");
            RecordCommand rec = new RecordCommand();
            rec.Caption = "Все";
            rec.ListName = "IES.DISP_DIRECT";
			rec.ListContext = Context;
			rec.ShowInDropDown = true;
			rec.GroupingFilter = bydz;

			// Every command from the factory passes through CommandCustomizer before it is added.
			group.Add(CommandCustomizer.Customize(COMMAND_FACTORY.CreateCommand(rec)));


			// Distinct years are read from the data during initialization, so the year list stays
			// fixed until the module initializes again.
			FilterGroup fltrGroup = new FilterGroup();
			fltrGroup.AddFilter("IES.DISP_DIRECT");
			fltrGroup.Field = new FieldReference(Entities.DISP_DIRECT.siaYEAR);
			fltrGroup.GroupBy(new FieldReference(Entities.DISP_DIRECT.siaYEAR));

			foreach (object[] items in fltrGroup.Items())
			{
                 // Rows without a year get no year entry and appear only under "Все".
                 if (items[0] != null)
                {
                    RecordCommand yearComm = new RecordCommand();
                    yearComm.Caption = items[0].ToString();
                    yearComm.ListName = "IES.DISP_DIRECT";
					yearComm.ListContext = Context;
					yearComm.ShowInDropDown = true;
                    GroupingFilter selFltr = new GroupingFilter();
					selFltr.AddFilter(new Condition(new FieldReference(Entities.DISP_DIRECT.siaYEAR), new ConstValue(items[0])));
                    // Besides the year, the record must link to an IES.INSURED row. The shared
                    // bydz filter still applies on top.
                    selFltr.AddFilter(new Condition(new FieldReference(Entities.DISP_DIRECT.sipInsured), new FieldCheck("IES.INSURED", null, null), true));
                    yearComm.Filter = selFltr;
                    yearComm.GroupingFilter = bydz;
                    group.Add(CommandCustomizer.Customize(COMMAND_FACTORY.CreateCommand(yearComm)));
                    // Values 1 to 4 are compared with siaQuarter. For a year value Y this adds "1
                    // квартал" through "4 квартал" under "Диспансерное наблюдение/Y".
                    for (int g = 1; g <= 4; g++)
					{
                        // The subgroup path is built from the year caption and fetched again on
                        // each of the four passes.
                        CommandCollection rcc = commands.GetCommand("Диспансерное наблюдение/" + items[0].ToString());
                        RecordCommand quartComm = new RecordCommand();
                        quartComm.Caption = g.ToString() + " квартал";
                        quartComm.ListName = "IES.DISP_DIRECT";
						quartComm.ListContext = Context;
						quartComm.ShowInDropDown = true;
                        GroupingFilter selFltrq = new GroupingFilter();
						selFltrq.AddFilter(new Condition(new FieldReference(Entities.DISP_DIRECT.siaYEAR), new ConstValue(items[0])));
						selFltrq.AddFilter(new Condition(new FieldReference(Entities.DISP_DIRECT.siaQuarter), new ConstValue(g)));
                        selFltrq.AddFilter(new Condition(new FieldReference(Entities.DISP_DIRECT.sipInsured), new FieldCheck("IES.INSURED", null, null), true));
                        quartComm.Filter = selFltrq;
                        quartComm.GroupingFilter = bydz;
						rcc.Add(CommandCustomizer.Customize(COMMAND_FACTORY.CreateCommand(quartComm)));
					}
                }
			}
			// Repeats only the first branch of bydz, so this list omits records that match solely
			// through the insured's policy SMO.
			GroupingFilter bydz_nonId = new GroupingFilter(GroupingType.Or);
			GroupingFilter bydz_nonIdNULL = new GroupingFilter();
			FilterGroup gr3 = new FilterGroup();
			gr3.LogicalOperation = 1;
			gr3.AddFilter("IES.COMPANY");
			gr3.Field = new FieldReference(Entities.COMPANY.sipTfoms);
			gr3.JoinCondition = new Condition(new FieldReference(Entities.COMPANY.siaCompanyID), new ParameterValue(new Parameter("CURRENT_INSURANCE")));
			bydz_nonIdNULL.AddFilter(new Condition(gr3, new FieldCheck("IES.F001_TFOMS", null, null), true));
			bydz_nonId.AddFilter(bydz_nonIdNULL);

			RecordCommand recOther = new RecordCommand();
			recOther.Caption = "Не идентифицированные";
			recOther.ListName = "IES.DISP_DIRECT";
			recOther.ListContext = Context;
			recOther.ShowInDropDown = true;
			recOther.GroupingFilter = bydz_nonId;

			// Added last, after all year and quarter entries.
			group.Add(CommandCustomizer.Customize(COMMAND_FACTORY.CreateCommand(recOther)));
		}
            

        /// <summary>
        /// Adds no columns beyond the base set.
        /// </summary>
        public override List<GridColumnDescriptor> ExtendGridColumns()
        {
            return base.ExtendGridColumns();
        }
        /// <summary>
        /// Takes no action when a process is set.
        /// </summary>
        public override void ModelBuilder_ProcessSetted(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
        }

        /// <summary>
        /// Leaves the collection unchanged for every business object and request type.
        /// </summary>
        public void CreateBlueprint(CommandCollection collection, BusinessObjectBase bo, string context, TypeRequest requestType)
        {

        }
    }
}
