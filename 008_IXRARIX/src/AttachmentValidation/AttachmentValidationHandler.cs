/*
 * Validates an attachment document when an AttachmentValidation process runs against it. Execute
 * loads the validation criterion rows with validate type 0 and wraps each in a resolver. All
 * resolvers first fill one shared attribute list, which becomes the document's technical info.
 * Only then is each resolver asked IsValid, and the returned messages go to the output as the
 * success result.
 */
using System.Collections.Generic;
using System.Text;
using RaldaVia.Common;
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using ProcessCore;
using ProcessModel;
using QueryModel;
using FilterModel;
using ValueModel;
using Attributes;

namespace AttachmentValidation
{
    /// <summary>
    /// Обработчик процесса проверки вложений
    /// </summary>
    internal class AttachmentValidationHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Pairs each resolver with the criterion row it was built from, one entry per loaded row.
        /// </summary>
        private struct ResolverBinding
        {
            public ValidateLexemResolver Resolver;
            public VALIDATE_ATTACHMENT_LEXEM Criteria;

            public ResolverBinding(ValidateLexemResolver resolver, VALIDATE_ATTACHMENT_LEXEM criteria)
            {
                Resolver = resolver;
                Criteria = criteria;
            }
        }

        /// <summary>
        /// Создает список ассоциаций обработчика процесса
        /// </summary>
        public override List<ProcessDescriptor> GetProcessRegistrations()
        {
            // Starts from the base registrations and adds one entry, so the handler keeps those
            // and also claims the AttachmentValidation kind for ATTACHMENT_INFO documents.
            var result = base.GetProcessRegistrations();

            result.Add(new ProcessDescriptor("AttachmentValidation", "IES.ATTACHMENT_INFO"));

            return result;
        }

        /// <summary>
        /// Стартует процесс
        /// </summary>
        public override void Execute(Process process, ProcessOutput output)
        {
            // Any other process kind, or a top document that is not an attachment, leaves the
            // output untouched.
            if (process.Kind == "AttachmentValidation" && (process.GetTopDocument() is ATTACHMENT_INFO info))
            {
                var criteriaList = new List<ResolverBinding>();

                ATTACHMENT_INFO doc = (ATTACHMENT_INFO)process.GetTopDocument();

                EntityQuery helper = new EntityQuery("IES.VALIDATE_ATTACHMENT_LEXEM");
                // Only criteria whose validate type equals 0 are loaded, with the listed
                // attributes filled for each row.
                helper.Filter = new FilterCondition(VALIDATE_ATTACHMENT_LEXEM.sichValidateType, new ConstantValue(0));

                AttributeList persons = new AttributeList();
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.siaDateBegin);
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.siaDateEnd);
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.siaCondition);
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.siaDescription);
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.siaMakeCode);
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.siaError);
                persons.Append(VALIDATE_ATTACHMENT_LEXEM.sichValidateType);
                helper.Fill(persons);

                helper.IsGroup = true;
                AttributeList data;
                foreach (VALIDATE_ATTACHMENT_LEXEM criteria in helper.GetChildren())
                {
                    criteriaList.Add(new ResolverBinding(new ValidateLexemResolver(criteria, null), criteria));
                }

                // One list is shared by every resolver, so all criteria write into the same tech
                // info, which is stored on the document before any check runs.
                data = new AttributeList();
                foreach (var criteria in criteriaList)
                    criteria.Resolver.ResolveLexem(data, doc);
                doc.SetTechInfo(data);
                doc.SetIsValidated(false);


                StringBuilder resMessage = null;
                foreach (var criteria in criteriaList)
                {
                    string errMessage;
                    // A message is appended only when IsValid returns true; if no resolver does,
                    // resMessage stays null and Success receives null.
                    if (criteria.Resolver.IsValid(doc, out errMessage))
                    {
                        if (resMessage == null)
                            resMessage = new StringBuilder();
                        resMessage.AppendLine(errMessage);
                    }
                }
                output.Success(process, resMessage);
            }
        }
    }
}
