/*
 * Runs attachment validation only when a check on the process with the string
 * "AttachmentValidation" passes and a value taken from the process is a Document. It builds a
 * lexeme request limited by one criterion equal to zero and turns each criterion the request
 * yields into a ValidationEntry holding a ValidateLexemResolver. Every resolver is fed, with the
 * document, into one shared FactLoadResult. It then gathers each entry's error message into a
 * StringBuilder that is handed on with the output and process.
 */
using System.Collections.Generic;
using Conditions;
using Constants;
using Documents;
using ProcessHandlers;
using RequestModels;
using Requests;
using Search;
using RaldaVia.Common;
using __nadcd58ce176aa4e814f87b17;

namespace Attachments
{
    partial class AttachmentValidator : ProcessHandlerBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            // Both tests must hold; otherwise the method returns without writing anything to
            // output.
            if (bx.a7450353bf284c809c4dea04f90339ad.elk(bx.ajp.ikr(process), "AttachmentValidation") && bx.ajm.iki(process) is Document)
            {
                var list = new List<ValidationEntry>();
                // The cast relies on this second call yielding a Document, as the test above saw
                // from the first call.
                var viol = (Document)bx.ajm.iki(process);
                // The request's condition requires the criterion that is also registered last
                // below to equal the constant 0.
                var lexReq = new __neda084cd25c3ecc6fd2a5c7a("IES.VALIDATE_ATTACHMENT_LEXEM");
                ((IQueryOptions)lexReq).__n74a28b6613e855df7cbfcc7f =
                    new Condition(
                        SearchCriteria.__n0e162eb15c842cf9997f8ad9,
                        new Constant(0));

                // Seven criteria are registered in this result before it is passed along with the
                // request.
                var aList = new FactLoadResult();
                bx.zo.gjw(aList, SearchCriteria.__n5aaac1b42c40c65ff495de34);
                bx.zo.gjw(aList, SearchCriteria.ac74e58634824c2bb1c5322be6f4804f);
                bx.zo.gjw(aList, SearchCriteria.__ne28e35dab6dbf7274e137acb);
                bx.zo.gjw(aList, SearchCriteria.f07a60d9a9ef4854a52a79d33d77f033);
                bx.zo.gjw(aList, SearchCriteria.__n74c00380d05ac711f92cee26);
                bx.zo.gjw(aList, SearchCriteria.c633a1fd452e469496a85420bc053647);
                bx.zo.gjw(aList, SearchCriteria.__n0e162eb15c842cf9997f8ad9);

                bx.cda3da8cec7e47619a56872551496421.fqz(lexReq, aList);

                lexReq.__n344a1b87ecb12794f956c30d = true;
                foreach (SearchCriteria criteria in bx.wp.fre(lexReq))
                {
                    // One entry is made per criterion the request yields, and the resolver's
                    // second argument is always null.
                    list.Add(new ValidationEntry(new IXRARIX.Server.Expertise.ValidateLexemResolver(criteria, null), criteria));
                }
                // One result object is shared by every entry's call, then passed with the document
                // to the call after the loop.
                var structuredFormUpdateStructParam =
                    new FactLoadResult();
                foreach (var item in list)
                {
                    bx.d5b0341987af4a13a67a11990c8701d3.e97e523c0ea747d58099743a834d5125(item.daf, structuredFormUpdateStructParam, viol);
                }

                bx.a83f628200c744a597e0be3e69515136.c05eb5c5e4d3433cb1289dc02b31fbcb(viol, structuredFormUpdateStructParam);

                bx.adk.ae307147ae3e45dcafb6e62dad55e006(viol, false);


                // The builder is created lazily, so if no entry returns true, null is what gets
                // passed on below.
                var sb = (System.Text.StringBuilder)null;
                foreach (var i in list)
                {
                    string errMsg;
                    // On a true return, errMsg is appended; entries returning false add nothing.
                    if (bx.als.iwf(i.daf, viol, out errMsg))
                    {
                        if (sb == null) sb = new System.Text.StringBuilder();
                        bx.ced3e29579d042fca81ea75208424889.ezn(sb, errMsg);
                    }
                }

                bx.ea6aa484d3f443c59e1ca96b01f993e4.adcb1f11b7b14143b9c083d09b9c2478(
                    output,
                    process,
                    sb
                );
            }
        }

        partial struct ValidationEntry
        {
            /// <summary>
            /// Pairs each resolver with the criterion it was built from, in daf and dag.
            /// </summary>
            public ValidationEntry(IXRARIX.Server.Expertise.ValidateLexemResolver resolver,
                SearchCriteria criteria)
            {
                daf = resolver;
                dag = criteria;
            }
        }
    }
}
