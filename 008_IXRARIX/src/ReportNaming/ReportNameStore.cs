/*
 * Stores REPORT_NAME entities keyed by string, read from the IES.REPORT_NAME source, and turns a
 * report-name key into a filter expression. BuildFilterExpression looks up the entity by its raw
 * or escaped key and serializes it into a lexem. It then loads that lexem and the filter context
 * into a fresh record, evaluates the lexem against the context, and strips characters from the
 * result. A key that fails both checks is returned unchanged.
 */
using System;

using System.ServiceModel;
using System.IO.Compression;
using RaldaVia.Server;
using RaldaVia.Common;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Expressions;
using Newtonsoft.Json;
using GEst.Style;
using Neodynamic.WebControls.BarcodeProfessional;
using RaldaVia.Crypto;
using FOMS_commons;
using System.Collections.Concurrent;
using static GEst.Reporting.MultipleTablesReportData;
using static RaldaVia.Expressions.BuildInPublicDomain.CustomFunctions.UsefulCustomFunctions;
using System.Net.Mail;
using OpenPop.Pop3.Exceptions;
using OpenPop.Pop3;
using System.Threading.Channels;
using RabbitMQ.Client;
using RaldaVia.SysInteraction;
using BusinessDiagramModel;
using RaldaVia.Tools;
using RaldaVia.WebApi;
using System.Net.Security;
using RestSharp;
using RaldaVia.Reporting;
using RestSharp.Serializers.NewtonsoftJson;
using FOMS_dotNetX;

namespace ReportNaming {
    public class ReportNameStore : EntityStore<string, REPORT_NAME> {
        public ReportNameStore() : base() { Initialize(""); EntityName = "IES.REPORT_NAME"; owner = this; }

        protected override EntityRecord CreateRecord() {
            EntityRecord dq = base.CreateRecord();
            dq.From(VCSql.QueryX.Shema.REPORT_NAMEDomain.REPORT_NAME);
            return dq;
        }

        protected override string GetEntityKey(REPORT_NAME f) { return VCSql.Db.Adding(VCSql.Shema.REPORT_NAMEDomain.ObjectToKey(f)); }
        public string BuildFilterExpression(string pk, FilterContext rir) {
            EventsLogger.Trace(this);
            try {
                // The raw key is preferred, and the escaped form is used for the lookup on the
                // next line only when the raw key fails Check.
                if (Check(pk) || Check(VCSql.Db.Escape(pk))) {
                    Lexem lpk = Als.ObtainFromJson(VCSql.Db.Adding(sfDest.TypedSerialization.ObjectToKey(((EntityIndex<string, REPORT_NAME>)this).GetByPK(Check(pk) ? pk : VCSql.Db.Escape(pk)))));
                    EntityRecord d = new EntityRecord();
                    ParseAndCalculate.FillDataWithLexemContent(lpk, d);
                    ParseAndCalculate.SetAutoCalculateVars(rir, d);
                    // The record and context are filled in this order before the evaluation below.
                    ParseAndCalculate.FillDataWithInitializationLexems(rir, false);
                    string ret = Convert.ToString(ObtainAndParse.RecursionParseAndCalculate(lpk, rir, null));
                    // Each character is removed wherever it appears in the result, not just at its
                    // start, so a multi-character sequence is stripped piecewise.
                    foreach (char c in Db.SQLBeginning()) {
                        string s = c.ToString();
                        ret = ret.Replace(s, string.Empty);
                    }
                    return ret;
                } else return pk;
            } finally { EventsLogger.Pop(this); }
        }
    }
}
