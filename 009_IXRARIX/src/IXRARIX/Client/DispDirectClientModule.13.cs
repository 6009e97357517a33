/*
 * Builds the dispensary observation menu over IES.DISP_DIRECT. A shared selection admits records
 * through either of two branches: the TFOMS of the current insurance company, or an insured person
 * whose actual policy's SMO code equals that company's SMO code. Under the menu go an all-records
 * entry, an entry per distinct year read from the table with four quarter entries beneath each,
 * and an entry for records without an insured person. ProcessCommunication only reads the process
 * context and object, and GetExternalParameters adds nothing to the base list.
 */
using System;
using RaldaVia.Client;
using GDocBindings.Common;
using GEst.UI.Editors;
using GEst.Service.Features;
using GEst.Expression;
using GEst.Data.Common;
using IXRARIX.Entities.Client;
using GEst.UI.Common;
using GEst.Client.Commands.Handlers;
using IXRARIX.Entities;
using GEst.Service.Data;
using GEst.Data.SQL.Generator;
using System.Collections.Generic;

namespace IXRARIX.Client
{
    class DispDirectClientModule : ClientModuleBase, IClientModule
    {
        public static bool IsLoaded
        {
            get
            {
                // Queried on every read through the module processor, keyed by group IES and this
                // class name.
                return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ClientModuleItem("IES", "DispDirectClientModule"));
            }
        }

        public override void RegisterCommands(CommandsCollection commands, System.Collections.Hashtable features)
        {
            // The Or type joins the branches unioned below, so a record that passes either one
            // passes the whole selection.
            Selection selection = new Selection(WHERE_TYPE.Or);

            //Выбор ТФОМС текущей страховой компании.  
            Selection tfomsSel = new Selection();
            var selectLpu = new ExpressionTriple();
            selectLpu.Recno = 1;
            selectLpu.AddLPart("IES.COMPANY");
            selectLpu.LPart = new Path(COMPANY.sipTfoms);
            // The right part ties the company ID to a subquery over CURRENT_INSURANCE, so the row
            // read is the current insurance company.
            selectLpu.RPart = new Join(new Path(COMPANY.siaCompanyID), new Subquery(new From("CURRENT_INSURANCE")));
            tfomsSel.Union(new Join(selectLpu, new Exists("IES.F001_TFOMS", null, null), true));
            selection.Union(tfomsSel);

            //Выбор СМО текущей страховой компании.  
            Selection smoSel = new Selection();
            var selectSmo = new ExpressionTriple();
            selectSmo.Recno = 1;
            selectSmo.AddLPart("IES.COMPANY");
            selectSmo.LPart = new Path(COMPANY.sipSmo, F002_SMO.siaSMOCOD);
            selectSmo.RPart = new Join(new Path(COMPANY.siaCompanyID), new Subquery(new From("CURRENT_INSURANCE")));
            // Walks from the record's insured, through that person's actual policy and its SMO,
            // down to the SMO code, and matches it against the code selected above.
            smoSel.Union(new Join(new Path(DISP_DIRECT.sipInsured, INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD), selectSmo));
            selection.Union(smoSel);

            CommandGroup normCat = commands.AddCommand(@"Диспансерное наблюдение");
            // The all entry applies the shared selection with no filter, unlike the year and
            // quarter entries below.
            normCat.Add(new Plugin(new PluginData { Caption = "Все", TableName = "IES.DISP_DIRECT", Context = Context, Visible = true, Selection = selection }).Registrate());

            // Выборка годов диагностирования
            var yearQuery = new ExpressionTriple();
            yearQuery.AddLPart("IES.DISP_DIRECT");
            yearQuery.LPart = new Path(DISP_DIRECT.siaYEAR);
            // Grouping by year gives one row per distinct year. The query runs while commands are
            // being registered, so the year list is whatever the table holds at that moment.
            yearQuery.GroupBy(new Path(DISP_DIRECT.siaYEAR));
            foreach (object[] s in yearQuery.GetData())
            {
                // Rows with a null year are skipped, so those records get no year or quarter
                // entry.
                if (s[0] != null)
                {
                    Selection yearSel = new Selection();
                    yearSel.Union(new Join(new Path(DISP_DIRECT.siaYEAR), new Where(s[0])));
                    // The true flag requires the insured person to exist, which keeps unidentified
                    // records out of the year entries.
                    yearSel.Union(new Join(new Path(DISP_DIRECT.sipInsured), new Exists("IES.INSURED", null, null), true));
                    normCat.Add(new Plugin(new PluginData { Caption = s[0].ToString(), TableName = "IES.DISP_DIRECT", Context = Context, Visible = true, Filter = yearSel, Selection = selection }).Registrate());

                    // Adds four quarter entries per year, each under a group named after the year.
                    // For i = 3 the caption is 3 квартал and the filter adds quarter equal to 3.
                    for (int i = 1; i <= 4; i++)
                    {
                        CommandGroup normGrp = commands.AddCommand(@"Диспансерное наблюдение/" + s[0].ToString());
                        Selection quarterSel = new Selection();
                        quarterSel.Union(new Join(new Path(DISP_DIRECT.siaYEAR), new Where(s[0])));
                        quarterSel.Union(new Join(new Path(DISP_DIRECT.siaQuarter), new Where(i)));
                        quarterSel.Union(new Join(new Path(DISP_DIRECT.sipInsured), new Exists("IES.INSURED", null, null), true));
                        normGrp.Add(new Plugin(new PluginData { Caption = i.ToString() + @" квартал", TableName = "IES.DISP_DIRECT", Context = Context, Visible = true, Filter = quarterSel, Selection = selection }).Registrate());
                    }
                }
            }

            // This entry has only the TFOMS branch; its filter keeps the records with no
            // insured person.
            Selection unidentifiedSel = new Selection(WHERE_TYPE.Or);
            Selection tfomsOnlySel = new Selection();
            var dg = new ExpressionTriple();
            dg.Recno = 1;
            dg.AddLPart("IES.COMPANY");
            dg.LPart = new Path(COMPANY.sipTfoms);
            dg.RPart = new Join(new Path(COMPANY.siaCompanyID), new Subquery(new From("CURRENT_INSURANCE")));
            tfomsOnlySel.Union(new Join(dg, new Exists("IES.F001_TFOMS", null, null), true));
            unidentifiedSel.Union(tfomsOnlySel);
            Selection notInsuredSel = new Selection();
            notInsuredSel.Union(new Join(new Path(DISP_DIRECT.sipInsured), new Exists("IES.INSURED", null, null), false));
            // This entry passes unidentifiedSel rather than the shared selection, so the SMO
            // branch, which walks through the insured person, does not apply.
            normCat.Add(new Plugin(new PluginData { Caption = "Не идентифицированные", TableName = "IES.DISP_DIRECT", Context = Context, Visible = true, Filter = notInsuredSel, Selection = unidentifiedSel }).Registrate());
        }

        /// <summary>
        /// Методы расширения функциональности по добавлению дополнительных формируемых параметров запуска процессинга
        /// </summary>
        public override List<ExternalParameterDescription> GetExternalParameters()
        {
            return base.GetExternalParameters();
        }

        public override void ProcessCommunication(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            string name = process.Name;
            var BOContext = process.GetParameter("Context");
            BO bo = null;
            // The type test leaves bo null for a missing or non-BO object instead of throwing.
            if (process.Object is BO)
            {
                bo = (BO)process.Object;
            }
            switch (name)
            {
                case "COMMAND_OPEN_FORM":

                    break;
            }
        }

        public void ParollerModify(CommandsCollection collection, BO bo, string context, RequestType requestType)
        {

        }
    }

}
