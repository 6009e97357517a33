/*
 * Validates an attachment record against stored rules and also provides a stream-to-bytes helper.
 * When the process matches "AttachmentValidation" and its argument is an ATTACHMENT_INFO, the
 * validator queries rule rows whose sichValidateType is 0 and wraps each in a resolver. It then
 * gathers the attributes every resolver needs into one set and hands that set and the record to a
 * helper. Only after that does it evaluate each resolver, append any returned messages to a
 * report, and pass the report to the output. StreamToBytes copies a stream into memory in
 * fixed-size chunks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace AttachmentValidation {
    internal class AttachmentValidator: global::ValidationCore.ProcessBase {
        public override void ValidateAttachments(global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput output) {
            // Both conditions must hold, otherwise the method returns without touching the output;
            // the second check also guards the cast on the next line.
            if (global::BillingServices.StringUtil.fec(global::BillingServices.ProcessInfo2.jfx(process), @"AttachmentValidation") && global::BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) is global::IXRARIX.Entities.ATTACHMENT_INFO) {
                List<ValidationItem> resolvers = new List<ValidationItem>();
                global::IXRARIX.Entities.ATTACHMENT_INFO info = (global::IXRARIX.Entities.ATTACHMENT_INFO) global::BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process);
                global::Lexems.EntityQuery query = new global::Lexems.EntityQuery(@"IES.VALIDATE_ATTACHMENT_LEXEM");
                // Restricts the query to rule rows whose sichValidateType equals 0; rows of other
                // types never become resolvers.
                query.ea4b2caf22714b899885befa48f99409 = new global::__n4e48708273aa3058c54ab441.FieldCondition(global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.sichValidateType, new global::ce311966053a4afa9d6e85396329a478.ConstantValue(0));
                global::__nb44d0becb5c56872529412e7.ColumnSet columns = new global::__nb44d0becb5c56872529412e7.ColumnSet();
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.siaDateBegin);
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.siaDateEnd);
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.siaCondition);
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.siaDescription);
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.siaMakeCode);
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.siaError);
                global::BillingServices.ListAdder.hdd(columns, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM.sichValidateType);
                global::BillingServices.ProcessInvoker.c167c8ab86fd4829939af946e68b21ba(query, columns);
                query.__nfa49903979795aa61ca359ad = true;
                System.Collections.Generic.IEnumerator<global::e7b510d6781a47119c9fdc21411677c6.CalcContext> items = global::BillingServices.QueryEnumerator.aed041a9d2d74d13b2b19b5f571c208b(global::BillingServices.QueryFactory.fd205cbf796d4513a4ce2982a58d848b(query));
                // The finally block disposes the enumerator even if a cast or constructor below
                // throws partway through the rows.
                try {
                    while (global::BillingServices.EnumeratorHelper.feh(items)) {
                        // An explicit cast, so a row of another type throws InvalidCastException
                        // instead of being skipped.
                        global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM criteria = (global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM) items.Current;
                        resolvers.Add(new ValidationItem(new global::IXRARIX.Server.Expertise.ValidateLexemResolver(criteria, null), criteria));
                    }
                } finally {
                    if (items != null) {
                        global::BillingServices.QueryDisposer.fej(items);
                    }
                }
                global::__nb44d0becb5c56872529412e7.ColumnSet attributes = new global::__nb44d0becb5c56872529412e7.ColumnSet();
                foreach (ValidationItem r in resolvers) {
                    global::BillingServices.ape.b8f47df0349f4d6a8d5c1a0e77df2dce(r.resolver, attributes, info);
                }
                global::BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(info, attributes);
                global::BillingServices.e27b03fe51e04f7a960b67ac8269f15a.icl(info, false);
                // Created lazily: if no resolver returns true, report stays null and null is what
                // reaches the output call. With three resolvers where only the second returns
                // true, one builder is made and gets one message.
                StringBuilder report = null;
                foreach (ValidationItem r in resolvers) {
                    string message;
                    if (global::BillingServices.af5e0a6be44345d6ad69cff4f48a97ef.cde49bef68e54233a240907804b16869(r.resolver, info, out message)) {
                        if (report == null) {
                            report = new StringBuilder();
                        }
                        global::BillingServices.ab779686cb584db3a9d4592a36268c99.df1b0fa1f0c144e0bf041349bcd295c4(report, message);
                    }
                }
                global::BillingServices.f1be6f5da7d24a40b31a4c9f4a6e1f57.jqb(output, process, report);
            }
        }
        /// <summary>
        /// Keeps each resolver next to the rule row it was built from, in query order.
        /// </summary>
        private struct ValidationItem {
            public global::IXRARIX.Server.Expertise.ValidateLexemResolver resolver;
            public global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM criteria;

            public ValidationItem(global::IXRARIX.Server.Expertise.ValidateLexemResolver resolver, global::IXRARIX.Entities.VALIDATE_ATTACHMENT_LEXEM criteria) {
                this.resolver = resolver;
                this.criteria = criteria;
            }
        }
    }
}
namespace Stubs {
    /// <summary>
    /// Has no members, so it behaves exactly like ProcessBase.
    /// </summary>
    internal sealed class NoOpRule: global::ValidationCore.ProcessBase {
    }
}
namespace StreamUtilities {
    internal class StreamToBytes: global::ValidationCore.ProcessBase {
        public static byte[] ReadAllBytes(global::System.IO.Stream src) {
            // The stream is consumed in 4096-byte chunks; the loop stops once the call returns 0
            // or less, and only the first read bytes of each chunk are passed on.
            byte[] buffer = new byte[4096];
            global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream();
            try {
                int read;
                while ((read = global::BillingServices.a9cd9d575bd24c34b582531987bf5d8a.ee7c9548f7574148ad03a81e21951217(src, buffer, 0, buffer.Length)) > 0) {
                    global::BillingServices.wn.frr(ms, buffer, 0, read);
                }
                // The result is computed before the finally block disposes the memory stream.
                return global::BillingServices.wx.fsm(ms);
            } finally {
                if (ms != null) {
                    global::BillingServices.QueryDisposer.fej(ms);
                }
            }
        }
    }
}
