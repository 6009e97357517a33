/*
 * Runs attachment validation for an ATTACHMENT_INFO object. It loads every
 * VALIDATE_ATTACHMENT_LEXEM rule whose sichValidateType is 0, wraps each rule in a
 * ValidateLexemResolver tied to this attachment's ID, and evaluates them all. The resolvers first
 * report the attributes they need, the attachment is fetched once with that combined set, and only
 * then is each rule evaluated, so the collect, fetch and evaluate steps must stay in that order.
 * Messages from the rules that fire are joined into the process output.
 */
using System.Collections.Generic;
using System.Text;

using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Server.Processing;

using IXRARIX.Entities;
using IXRARIX.Server.Expertise;

using RaldaVia.Common;

namespace IXRARIX.Server;

internal class AttachmentValidateProcessHandler : BaseHandler
{
    /// <summary>
    /// Process name registered in GetProcessKeys and checked again in Prepare, so both places must
    /// use this constant.
    /// </summary>
    public const string ValidationProcessName = "AttachmentValidation";

    /// <summary>
    /// Pairs a resolver with the rule row it was built from.
    /// </summary>
    private struct Resolver
    {
        public ValidateLexemResolver resolver;
        public VALIDATE_ATTACHMENT_LEXEM criteria;

        public Resolver(ValidateLexemResolver resolver, VALIDATE_ATTACHMENT_LEXEM criteria)
        {
            this.resolver = resolver;
            this.criteria = criteria;
        }
    }

    public override List<ProcessKey> GetProcessKeys()
    {
        var keys = base.GetProcessKeys();
        // Added on top of the base handler's keys rather than replacing them.
        keys.Add(new ProcessKey(ValidationProcessName, ATTACHMENT_INFO._Entity));
        return keys;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        if (process.Name == ValidationProcessName &&
            process.Object is ATTACHMENT_INFO OperationResults)
        {
            var resolvers = new List<Resolver>();
            var clQuery = new Query(VALIDATE_ATTACHMENT_LEXEM._Entity);
            // Only rules with validate type 0 are loaded; rows of other types are ignored by this
            // handler.
            clQuery.Condition = new Criterion(VALIDATE_ATTACHMENT_LEXEM.sichValidateType, new ConstOperand(0));
            var paths = new PathsCollection();
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.siaDateBegin);
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.siaDateEnd);
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.siaCondition);
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.siaDescription);
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.siaMakeCode);
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.siaError);
            paths.Add(VALIDATE_ATTACHMENT_LEXEM.sichValidateType);
            clQuery.ReturnAttributes = paths;
            clQuery.Cacheable = true;
            var queryResult = clQuery.Run();
            PathsCollection requiredAttributes;
            foreach (VALIDATE_ATTACHMENT_LEXEM criterion in queryResult)
            {
                // Each resolver gets a criterion that compares ATTACHMENT_INFO.siaAttachmentInfoID
                // with this attachment, which ties its evaluation to this one record.
                resolvers.Add(new Resolver(new ValidateLexemResolver(criterion, new Criterion(new Path(ATTACHMENT_INFO.siaAttachmentInfoID),
                    new BaseObjectOperand(OperationResults, null))), criterion));
            }

            requiredAttributes = new PathsCollection();
            foreach (var resolver in resolvers)
            {
                resolver.resolver.CollectRequiredAttributes(requiredAttributes, OperationResults);
            }

            // A single fetch with the union of every rule's required attributes serves all the
            // evaluations below.
            OperationResults.FetchAttributes = requiredAttributes;
            OperationResults.Fetch();

            StringBuilder sb = null;
            foreach (var resolver in resolvers)
            {
                // A true result means the rule fired, and its message is appended.
                if (resolver.resolver.Evaluate(OperationResults, out string message))
                {
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                    }

                    sb.Append(message);
                }
            }

            // Stays null when no rule fires, so a valid attachment yields null output rather than
            // an empty string.
            processOutput[process] = sb;
        }
    }
}
