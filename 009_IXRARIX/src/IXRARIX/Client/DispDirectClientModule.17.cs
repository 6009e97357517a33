/*
 * Builds, at module initialization, the menu of lists of IES.DISP_DIRECT records under
 * "Диспансерное наблюдение": a list of all records, one list per distinct year with four quarter
 * lists under it, and a "Не идентифицированные" list. Access for every list is limited by
 * conditions built from subqueries on the company whose id is the CURRENT_INSURANCE variable. The
 * set of years is read from the database inside InitializeModule, so the year and quarter items
 * reflect the data at the moment it runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Client;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    class DispDirectClientModule: RaldaVia.Client.ClientModuleBase,RaldaVia.Client.IContextCommandProvider
    {

        /// <summary>
        /// Asks the module processor whether a module is registered under the key ("IES",
        /// "DispDirectClientModule"). It does not consult this instance.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "DispDirectClientModule"));
            }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // A top-level OR group. A record passes access if either nested group matches, so the
            // two branches widen rather than narrow each other.
            WhereCollection allCriteria = new WhereCollection(GroupWhereType.OR);

            WhereCollection notIdentifiedCriteria = new WhereCollection();
            // This subquery yields the TFOMS reference of the company whose id equals
            // CURRENT_INSURANCE. Top = 1 keeps it to a single value, so it can stand as one side
            // of a comparison.
            SelectQuery companyTfomsQuery = new SelectQuery();
            companyTfomsQuery.Top = 1;
            companyTfomsQuery.From("IES.COMPANY");
            companyTfomsQuery.Select = new GEst.Expression.Path(COMPANY.sipTfoms);
            companyTfomsQuery.Where = new ConditionExpression(new GEst.Expression.Path(COMPANY.siaCompanyID), new EvaluateExpression(new VariableExpression("CURRENT_INSURANCE")));
            // Compares that TFOMS reference with an F001_TFOMS entity value. The same construction
            // is rebuilt for the "Не идентифицированные" list below.
            notIdentifiedCriteria.Add(new ConditionExpression(companyTfomsQuery, new GEst.Expression.CriteriaEntityValue("IES.F001_TFOMS", null, null), true));
            allCriteria.Add(notIdentifiedCriteria);

            WhereCollection identifiedCriteria = new WhereCollection();
            SelectQuery companyTfomsRefQuery = new SelectQuery();
            companyTfomsRefQuery.Top = 1;
            companyTfomsRefQuery.From("IES.COMPANY");
            companyTfomsRefQuery.Select = new GEst.Expression.Path(new GEst.Expression.ILexem[] { COMPANY.sipTfoms, F001_TFOMS.siaTF_KOD });
            companyTfomsRefQuery.Where = new ConditionExpression(new GEst.Expression.Path(COMPANY.siaCompanyID), new EvaluateExpression(new VariableExpression("CURRENT_INSURANCE")));
            // Second branch: the record's insured person, through the actual policy, its SMO and
            // that SMO's TFOMS, must have the same TF_KOD as the TFOMS of the CURRENT_INSURANCE
            // company.
            identifiedCriteria.Add(new ConditionExpression(new GEst.Expression.Path(new GEst.Expression.ILexem[] { DISP_DIRECT.sipInsured, INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_KOD }), companyTfomsRefQuery));
            allCriteria.Add(identifiedCriteria);

            // Диспансерное наблюдение: все записи
            RaldaVia.Commands.Commands dispMenu = commands["Диспансерное наблюдение"];
            ListDescription allList = new ListDescription();
            allList.Caption = "Все";
            allList.ClassName = "IES.DISP_DIRECT";
            allList.Context = Context;
            allList.IsList = true;
            // The same allCriteria instance is assigned here and to every year and quarter list,
            // so a change to it affects access for all of them.
            allList.AccessCriteria = allCriteria;
            dispMenu.Add(CommandSecurity.Apply(ListCommandFactory.CreateCommand(allList)));

            // Записи по годам и кварталам
            SelectQuery periodsQuery = new SelectQuery();
            // Grouping by YEAR makes the query return one row per distinct year. Each row is an
            // object array whose first element is the year.
            periodsQuery.From("IES.DISP_DIRECT");
            periodsQuery.Select = new GEst.Expression.Path(DISP_DIRECT.siaYEAR);
            periodsQuery.GroupBy(new GEst.Expression.Path(DISP_DIRECT.siaYEAR));

            foreach (object[] period in periodsQuery.Execute())
            {
                // A null year is skipped, since period[0].ToString() below would throw on it. For
                // example, rows 2023, null and 2024 give two year items and eight quarter items.
                if (period[0] != null)
                {
                    ListDescription periodList = new ListDescription();
                    periodList.Caption = period[0].ToString();
                    periodList.ClassName = "IES.DISP_DIRECT";
                    periodList.Context = Context;
                    periodList.IsList = true;
                    WhereCollection periodCriteria = new WhereCollection();
                    periodCriteria.Add(new ConditionExpression(new GEst.Expression.Path(DISP_DIRECT.siaYEAR), new GEst.Expression.CriteriaValue(period[0])));
                    // Year and quarter lists use flag true on this Insured condition, while the
                    // "Не идентифицированные" list uses false on the same condition.
                    periodCriteria.Add(new ConditionExpression(new GEst.Expression.Path(DISP_DIRECT.sipInsured), new GEst.Expression.CriteriaEntityValue("IES.INSURED", null, null), true));
                    periodList.Criteria = periodCriteria;
                    periodList.AccessCriteria = allCriteria;
                    dispMenu.Add(CommandSecurity.Apply(ListCommandFactory.CreateCommand(periodList)));

                    // Quarters 1 to 4 are created for every year whether or not records exist for
                    // them. Each quarter list adds a QUARTER = n condition to the year and Insured
                    // conditions.
                    for (int quarter = 1; quarter <= 4; quarter++)
                    {
                        // Quarter items go into the submenu at the path "Диспансерное
                        // наблюдение/<year>", while the year list itself was added to dispMenu.
                        // The lookup repeats on each iteration with the same path.
                        RaldaVia.Commands.Commands periodMenu = commands["Диспансерное наблюдение/" + period[0].ToString()];
                        ListDescription quarterList = new ListDescription();
                        quarterList.Caption = quarter.ToString() + " квартал";
                        quarterList.ClassName = "IES.DISP_DIRECT";
                        quarterList.Context = Context;
                        quarterList.IsList = true;
                        WhereCollection quarterCriteria = new WhereCollection();
                        quarterCriteria.Add(new ConditionExpression(new GEst.Expression.Path(DISP_DIRECT.siaYEAR), new GEst.Expression.CriteriaValue(period[0])));
                        quarterCriteria.Add(new ConditionExpression(new GEst.Expression.Path(DISP_DIRECT.siaQuarter), new GEst.Expression.CriteriaValue(quarter)));
                        quarterCriteria.Add(new ConditionExpression(new GEst.Expression.Path(DISP_DIRECT.sipInsured), new GEst.Expression.CriteriaEntityValue("IES.INSURED", null, null), true));
                        quarterList.Criteria = quarterCriteria;
                        quarterList.AccessCriteria = allCriteria;
                        periodMenu.Add(CommandSecurity.Apply(ListCommandFactory.CreateCommand(quarterList)));
                    }
                }
            }

            // Не идентифицированные
            WhereCollection notIdentifiedFilter = new WhereCollection(GroupWhereType.OR);
            WhereCollection notIdentifiedGroup = new WhereCollection();
            SelectQuery notIdentifiedQuery = new SelectQuery();
            notIdentifiedQuery.Top = 1;
            notIdentifiedQuery.From("IES.COMPANY");
            notIdentifiedQuery.Select = new GEst.Expression.Path(COMPANY.sipTfoms);
            notIdentifiedQuery.Where = new ConditionExpression(new GEst.Expression.Path(COMPANY.siaCompanyID), new EvaluateExpression(new VariableExpression("CURRENT_INSURANCE")));
            notIdentifiedGroup.Add(new ConditionExpression(notIdentifiedQuery, new GEst.Expression.CriteriaEntityValue("IES.F001_TFOMS", null, null), true));
            // Unlike allCriteria, this OR group holds only the company TFOMS branch. The TF_KOD
            // branch is omitted because it is reached through the record's Insured link.
            notIdentifiedFilter.Add(notIdentifiedGroup);

            ListDescription notIdentifiedList = new ListDescription();
            notIdentifiedList.Caption = "Не идентифицированные";
            notIdentifiedList.ClassName = "IES.DISP_DIRECT";
            notIdentifiedList.Context = Context;
            notIdentifiedList.IsList = true;
            WhereCollection unidentifiedCriteria = new WhereCollection();
            unidentifiedCriteria.Add(new ConditionExpression(new GEst.Expression.Path(DISP_DIRECT.sipInsured), new GEst.Expression.CriteriaEntityValue("IES.INSURED", null, null), false));
            notIdentifiedList.Criteria = unidentifiedCriteria;
            // Access to this list therefore depends only on the TFOMS condition of the
            // CURRENT_INSURANCE company.
            notIdentifiedList.AccessCriteria = notIdentifiedFilter;
            dispMenu.Add(CommandSecurity.Apply(ListCommandFactory.CreateCommand(notIdentifiedList)));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            return base.GetProcessKeys();
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
