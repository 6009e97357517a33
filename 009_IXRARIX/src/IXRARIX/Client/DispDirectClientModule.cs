/*
 * Builds a 'Диспансерное наблюдение' menu group of grid browsers over IES.DISP_DIRECT records. A
 * shared operational filter keeps records tied to the current insurance company's fund and
 * insurer, and an 'Все' entry applies it alone. Distinct years are then read from the data, and
 * each non-null year gets an entry filtered by that year plus four quarter entries in a subgroup.
 * A last entry lists records with no linked insured person under a fund-only filter. The
 * request-list and message overrides add no handling of their own.
 */
using PriteTra.Expression;
using IES.BusinessObjects;
using IXRARIX.Client;
using IES.LinqToEntities;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    internal class DispDirectClientModule : RaldaVia.Client.ClientModuleBase, ICommandDefiner
    {
        /// <summary>
        /// Метод позволяет определить загружен ли данный модуль.
        /// </summary>
        public static bool IsLoaded
        {
            get { return PriteTra.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new UniqueName("IES", "DispDirectClientModule")); }
        }

        public override void LoadCommands(Command commands, Hashtable features)
        {
            // The shared operational filter ANDs two parts: a fund part and an insurer-code part.
            // Every year and quarter entry below reuses this same instance.
            PropertyFilter filterProperty = new PropertyFilter(PropertyFilter.LogicOperation.And);
            PropertyFilter subFilterProperty = new PropertyFilter();
            RelatedPropertyFilter relatedItemFilter = new RelatedPropertyFilter();

            relatedItemFilter.Operation = 1;
            relatedItemFilter.SetEntityName("IES.COMPANY");
            relatedItemFilter.TargetPath = new Path(Entities.COMPANY.sipTfoms);
            // Selects the company whose ID equals the CURRENT_INSURANCE variable and takes its
            // fund; the result is compared with an IES.F001_TFOMS reference.
            relatedItemFilter.Filter = new CompareFilter(new Path(Entities.COMPANY.siaCompanyID), new VariableValue(new Variable("CURRENT_INSURANCE")));
            subFilterProperty.AddFilter(new CompareFilter(relatedItemFilter, new EntityReference("IES.F001_TFOMS", null, null), true));

            filterProperty.AddFilter(subFilterProperty);

            PropertyFilter sub1FilterProperty = new PropertyFilter();
            RelatedPropertyFilter relatedIte1mFilter = new RelatedPropertyFilter();
            relatedIte1mFilter.Operation = 1;
            relatedIte1mFilter.SetEntityName("IES.COMPANY");
            // Here the related path goes from the company to its insurer's code rather than to its
            // fund.
            relatedIte1mFilter.TargetPath = new Path(new IExpression[] { Entities.COMPANY.sipSmo, Entities.F002_SMO.siaSMOCOD });
            relatedIte1mFilter.Filter = new CompareFilter(new Path(Entities.COMPANY.siaCompanyID), new VariableValue(new Variable("CURRENT_INSURANCE")));

            // Matches the insurer code reached through the record's insured person and that
            // person's actual policy against the current company's insurer code.
            sub1FilterProperty.AddFilter(new CompareFilter(new Path(new IExpression[] { Entities.DISP_DIRECT.sipInsured, Entities.INSURED.sipActualInsuredPolicy, Entities.INSURED_POLICY.sipSMO, Entities.F002_SMO.siaSMOCOD }), relatedIte1mFilter));

            filterProperty.AddFilter(sub1FilterProperty);
            Command dispNabKIgroup = commands.AddCommand("Диспансерное наблюдение");
            DataGridBrowserData dd1 = new DataGridBrowserData();
            dd1.Title = "Все";
            dd1.EntityName = "IES.DISP_DIRECT";
            dd1.Context = Context;
            dd1.ItemsSelectable = true;
            dd1.OperationalFilter = filterProperty;
            dispNabKIgroup.Add(new CommandDescription(dd1));
            RelatedPropertyFilter relatedquarterFilter = new RelatedPropertyFilter();
            relatedquarterFilter.SetEntityName("IES.DISP_DIRECT");
            relatedquarterFilter.TargetPath = new Path(Entities.DISP_DIRECT.siaYEAR);
            relatedquarterFilter.AddGroupProperty(new Path(Entities.DISP_DIRECT.siaYEAR));
            // Groups the records by year and reads them while the menu is being built, so only
            // years present at load time get entries. Each row holds the grouped year at index 0.
            List<object[]> dss1 = relatedquarterFilter.GetData();
            foreach (object[] row in dss1)
            {
                
                // Rows with a null year get no year or quarter entries.
                if (row[0] != null)
                {
                    DataGridBrowserData dd = new DataGridBrowserData();
                    dd.Title = row[0].ToString();
                    dd.EntityName = "IES.DISP_DIRECT";
                    dd.Context = Context;
                    dd.ItemsSelectable = true;
                    PropertyFilter fyear = new PropertyFilter();
                    fyear.AddFilter(new CompareFilter(new Path(Entities.DISP_DIRECT.siaYEAR), new ValueFilter(row[0])));
                    // This is the same insured-reference comparison as the unidentified entry, but
                    // with the flag set to true instead of false, so the year lists and that entry
                    // split records on it.
                    fyear.AddFilter(new CompareFilter(new Path(Entities.DISP_DIRECT.sipInsured), new EntityReference("IES.INSURED", null, null), true));
                    dd.Filter = fyear;
                    dd.OperationalFilter = filterProperty;
                    dispNabKIgroup.Add(new CommandDescription(dd));
                    // q runs from 1 to 4 and is compared with siaQuarter, giving titles from '1
                    // квартал' to '4 квартал'.
                    for (int q = 1; q <= 4; q++)
                    {
                        // Quarter entries go under a subgroup path made of the group name, a slash
                        // and the year text, and that path is requested again on each of the four
                        // passes.
                        Command dispNabKIquartgroup = commands.AddCommand("Диспансерное наблюдение/" + row[0].ToString());
                        DataGridBrowserData ddq = new DataGridBrowserData();
                        ddq.Title = q.ToString() + " квартал";
                        ddq.EntityName = "IES.DISP_DIRECT";
                        ddq.Context = Context;
                        ddq.ItemsSelectable = true;
                        PropertyFilter fyearquart = new PropertyFilter();
                        fyearquart.AddFilter(new CompareFilter(new Path(Entities.DISP_DIRECT.siaYEAR), new ValueFilter(row[0])));

                        fyearquart.AddFilter(new CompareFilter(new Path(Entities.DISP_DIRECT.siaQuarter), new ValueFilter(q)));
                        fyearquart.AddFilter(new CompareFilter(new Path(Entities.DISP_DIRECT.sipInsured), new EntityReference("IES.INSURED", null, null), true));
                        ddq.Filter = fyearquart;
                        ddq.OperationalFilter = filterProperty;
                        dispNabKIquartgroup.Add(new CommandDescription(ddq));
                    }
                }
            }

            // Repeats only the fund part of the shared filter. The insurer-code part, which goes
            // through the record's insured person, is left out for the unidentified list.
            PropertyFilter filterProperty1 = new PropertyFilter(PropertyFilter.LogicOperation.And);
            PropertyFilter subFilterProperty1 = new PropertyFilter();
            RelatedPropertyFilter relatedIteemFilter = new RelatedPropertyFilter();

            relatedIteemFilter.Operation = 1;
            relatedIteemFilter.SetEntityName("IES.COMPANY");
            relatedIteemFilter.TargetPath = new Path(Entities.COMPANY.sipTfoms);
            relatedIteemFilter.Filter = new CompareFilter(new Path(Entities.COMPANY.siaCompanyID), new VariableValue(new Variable("CURRENT_INSURANCE")));
            subFilterProperty1.AddFilter(new CompareFilter(relatedIteemFilter, new EntityReference("IES.F001_TFOMS", null, null), true));
            filterProperty1.AddFilter(subFilterProperty1);

            DataGridBrowserData dd2 = new DataGridBrowserData();
            dd2.Title = "Не идентифицированные";
            dd2.EntityName = "IES.DISP_DIRECT";
            dd2.Context = Context;
            dd2.ItemsSelectable = true;
            // Keeps only records with no linked insured person that pass the fund filter.
            PropertyFilter fnotid = new PropertyFilter();
            fnotid.AddFilter(new CompareFilter(new Path(Entities.DISP_DIRECT.sipInsured), new EntityReference("IES.INSURED", null, null), false));
            dd2.Filter = fnotid;
            dd2.OperationalFilter = filterProperty1;
            dispNabKIgroup.Add(new CommandDescription(dd2));
        }

        public override List<ProcessRequest> ProcessRequestsList()
        {
            // Returns the base list unchanged; this module adds no request names.
            return base.ProcessRequestsList();
        }

        public override void ProcessInternalFormsMessage(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
        }

        public void DefineCommands(Command collection, BusinessObject bo, string context, RequestType requestType)
        {
        }

    }
}
