/*
 * For a process named "AttachmentValidation" whose entity is an InsuredPerson, loads every
 * AttachmentLexem whose disabled field is 0 through a read-only query and wraps each one in a
 * resolver. It resolves them all against the person into one message list, attaches that list to
 * the person and saves it. Then it gathers the message each resolver yields into a StringBuilder
 * and writes it to the output. Any other process or entity writes nothing.
 */
namespace Billing.AttachmentCheck {
    
    internal partial class AttachmentValidationHandler : ServerComponent {
        
        public override void Execute(global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput output) {
            if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "AttachmentValidation") 
                        && (AppServices.ProcessEntities.GetEntity(process) is InsuredPerson))) {
                global::System.Collections.Generic.List<AttachmentValidationHandler.LexemValidationItem> items = new global::System.Collections.Generic.List<AttachmentValidationHandler.LexemValidationItem>();
                InsuredPerson person = ((InsuredPerson)(AppServices.ProcessEntities.GetEntity(process)));
                // Only the columns added to fields are selected, and the filter keeps lexems whose
                // disabled field equals 0.
                EntityQuery query = new EntityQuery("IES.VALIDATE_ATTACHMENT_LEXEM");
                query.Filter = new FilterClause(AttachmentLexem.DisabledField, new ConstantValue(0));
                MessageList fields = new MessageList();
                AppServices.MessageListItems.Add(fields, AttachmentLexem.IdField);
                AppServices.MessageListItems.Add(fields, AttachmentLexem.CodeField);
                AppServices.MessageListItems.Add(fields, AttachmentLexem.NameField);
                AppServices.MessageListItems.Add(fields, AttachmentLexem.ConditionField);
                AppServices.MessageListItems.Add(fields, AttachmentLexem.MessageField);
                AppServices.MessageListItems.Add(fields, AttachmentLexem.TypeField);
                AppServices.MessageListItems.Add(fields, AttachmentLexem.DisabledField);
                AppServices.QueryColumns.Select(query, fields);
                query.IsReadOnly = true;
                MessageList messages;
                global::System.Text.StringBuilder text;
                foreach (AttachmentLexem lexem in AppServices.QueryRunner.Execute(query)) {
                    // Each item pairs a resolver with the lexem it was built from.
                    items.Add(new AttachmentValidationHandler.LexemValidationItem(new IXRARIX.Server.Expertise.ValidateLexemResolver(lexem, null), lexem));
                }
                messages = new MessageList();
                foreach (AttachmentValidationHandler.LexemValidationItem item in items) {
                    // Every resolver writes into the same list, so the saved person carries the
                    // messages of all lexems.
                    AppServices.LexemResolving.Resolve(item.Resolver, messages, person);
                }
                AppServices.MessageBinder.Attach(person, messages);
                // The save comes before the messages are read back from the resolvers.
                AppServices.EntitySaving.Save(person, false);
                // text stays null until the first message is found, so when no resolver yields
                // one, Write receives null.
                text = null;
                foreach (AttachmentValidationHandler.LexemValidationItem item in items) {
                    string message;
                    if (AppServices.LexemMessages.TryGetMessage(item.Resolver, person, out message)) {
                        if ((text == null)) {
                            text = new global::System.Text.StringBuilder();
                        }
                        AppServices.TextBuilding.Add(text, message);
                    }
                }
                AppServices.ResponseWriter.Write(output, process, text);
            }
        }
        
        public AttachmentValidationHandler() {
        }
        
        private partial struct LexemValidationItem {
            
            /// <summary>
            /// Stores the resolver and its source lexem. Only Resolver is read in this file.
            /// </summary>
            public LexemValidationItem(global::IXRARIX.Server.Expertise.ValidateLexemResolver resolver, AttachmentLexem criteria) {
                this.Resolver = resolver;
                this.Criteria = criteria;
            }
        }
    }
}
