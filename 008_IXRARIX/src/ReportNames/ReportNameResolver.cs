/*
 * Turns a report name into display text. If the name, or its _ form, passes IsTrue, the entry
 * stored under the matching key supplies an EXPR. That EXPR is Base64-encoded, parsed, verified
 * and run against the invoking node, and the output then has here-doc inserts and quote characters
 * stripped. Any other name is returned unchanged.
 */
using System;
using IXRARIX.Entities;
using RaldaVia.Crypto;
using RaldaVia.Server;
using GEst.Expression;

namespace ReportNames {
    public class ReportNameResolver : REPOSITORY<string, IXRARIX.Entities.REPORT_NAME> {

        /// <summary>
        /// Конструктор репозитория списка имен документов
        /// </summary>
        public ReportNameResolver() {
            // Init runs first, then the stored procedure name is set, and only then is this object
            // published through Instance.
            base.Init("");
            base.SP = "IES.REPORT_NAME";
            Instance = this;
        }

        protected override EntityMapping ConfigureQuery() {
            var p = base.ConfigureQuery();
            p.SetMappingKind(EntityMeta.MappingKind.Standard);
            return p;
        }

        protected override string ToKeyString(IXRARIX.Entities.REPORT_NAME e) {
            // The entity's key is the Base64 text of the bytes that Crypto.ToBytes4 produces for
            // it.
            return Convert.ToBase64String(Crypto.ToBytes4(e));
        }

        public string ResolveReportName(string s1, EntityProxy nodeInvoker) {
            using (ENTRY(this)) {
                if (IsTrue(s1) || IsTrue(_(s1))) {
                    // The stored EXPR is Base64-encoded before parsing; it is read under the key
                    // that matched, s1 or its _ form.
                    Lexem e = Utilities.GetExpr(Convert.ToBase64String(((CompanySettingsSource<string, IXRARIX.Entities.REPORT_NAME>)this).GET(IsTrue(s1) ? s1 : _(s1)).EXPR));
                    EntityMapping d = new EntityMapping();
                    // VisitVerify fills d, so it must run before InitNodesParam reads d for the
                    // invoker.
                    IXRARIX.Entities.Expressions.VisitVerify(e, d);
                    IXRARIX.Entities.Expressions.InitNodesParam(nodeInvoker, d);
                    IXRARIX.Entities.Expressions.InitDocument(nodeInvoker, false);

                    string ss = Utilities.CLEAR_HERE_DOC_INSERTS(Expressions.EXEC(e, nodeInvoker, null));
                    // Every occurrence of each quote character is removed, not just leading or
                    // trailing ones.
                    foreach (var ch in Utilities.GetQuoteChars()) {
                        string ch_s = ch.ToString();
                        ss = ss.Replace(ch_s, string.Empty);
                    }
                    return ss;
                }
                return s1;
            }
        }
    }
}
