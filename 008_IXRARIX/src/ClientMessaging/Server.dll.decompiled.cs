/*
 * Holds helpers that build a client message-box process and pick entries out of routing plans and
 * insurance packs. FindMatchingRule walks a plan's rules and returns the doctor of the first rule
 * whose target mailbox and filters match an incoming mail. FindFirstEnabledItem sorts a pack's
 * persons and returns the first one that is neither disabled nor deleted. Both searches dispose
 * their enumerator in a finally block and return null when nothing qualifies.
 */
using System.Collections.Generic;
using RaldaVia.Common;

namespace ClientMessaging
{
	internal sealed class AttachmentHandler : HandlerBase
	{
		/// <summary>
		/// Only builds an information-kind request wrapped in a Process named
		/// "GenerateMessageBoxOnClient"; running it is left to the caller.
		/// </summary>
		public static Process CreateMessageBoxProcess(string message, string caption)
		{
			MessageBoxRequest obj = new MessageBoxRequest
			{
				Message = message,
				Caption = caption,
				Kind = MessageBoxKind.Information
			};
			return new Process("GenerateMessageBoxOnClient", obj);
		}

		/// <summary>
		/// Returns null when the mail is null, has no mailbox, or its normalized mailbox text is
		/// empty; otherwise the first qualifying rule in plan order wins.
		/// </summary>
		private DoctorRef FindMatchingRule(ExecutionPlan plan, IncomingMail mail)
		{
			if (mail != null && AppServices.MailAccessor.GetMailbox(mail) != null && !AppServices.TextCheck.IsNullOrEmpty(AppServices.TextNormalizer.Normalize(AppServices.ValueConverter.ToText(AppServices.MailAccessor.GetMailbox(mail)))))
			{
				IEnumerator<ActEntry> enumerator = AppServices.PlanAccessor.GetEntries(plan);
				try
				{
					while (AppServices.EnumeratorHelper.MoveNext(enumerator))
					{
						RoutingRule rule = (RoutingRule)(object)enumerator.Current;
						// A rule qualifies only if its target's normalized mailbox text equals the
						// mail's and the target links to a doctor, so rules without a doctor are
						// skipped even when the mailboxes agree.
						if (AppServices.TextComparer.AreEqual(AppServices.TextNormalizer.Normalize(AppServices.ValueConverter.ToText(AppServices.TargetAccessor.GetMailbox(AppServices.RuleAccessor.GetTarget(rule)))), AppServices.TextNormalizer.Normalize(AppServices.ValueConverter.ToText(AppServices.MailAccessor.GetMailbox(mail)))) && AppServices.DoctorAccessor.GetDoctor(AppServices.TargetLinks.GetDoctorLink(AppServices.RuleAccessor.GetTarget(rule))) != null)
						{
							List<string> senders = null;
							// A sender filter of "*" after normalization is handled like an empty
							// one, leaving senders null.
							if (!AppServices.ValueCheck.IsEmpty(AppServices.RuleFilters.GetSenderFilter(rule)) && AppServices.TextMatcher.NotEquals(AppServices.TextNormalizer.Normalize(AppServices.RuleFilters.GetSenderFilter(rule)), "*"))
							{
								senders = AppServices.ListParser.SplitToList(AppServices.TextNormalizer.Normalize(AppServices.RuleFilters.GetSenderFilter(rule)));
							}
							List<string> subjects = null;
							if (!AppServices.ValueCheck.IsEmpty(AppServices.RuleFilters.GetSubjectFilter(rule)))
							{
								subjects = AppServices.ListParser.SplitToList(AppServices.TextNormalizer.Normalize(AppServices.RuleFilters.GetSubjectFilter(rule)));
							}
							List<string> recipients = null;
							if (!AppServices.ValueCheck.IsEmpty(AppServices.RuleFilters.GetRecipientFilter(rule)))
							{
								recipients = AppServices.ListParser.SplitToList(AppServices.TextNormalizer.Normalize(AppServices.RuleFilters.GetRecipientFilter(rule)));
							}
							// The mail's sender, subject and recipient are normalized the same way
							// as the filter texts before they are compared.
							if (AppServices.FilterMatcher.Matches(AppServices.TextNormalizer.Normalize(AppServices.MailFields.GetSender(mail)), AppServices.TextNormalizer.Normalize(AppServices.MailFields.GetSubject(mail)), AppServices.TextNormalizer.Normalize(AppServices.MailFields.GetRecipient(mail)), senders, subjects, recipients))
							{
								// Loads the linked doctor entity and ends the scan at this rule.
								return (DoctorRef)(object)AppServices.EntityLoader.Load(AppServices.DoctorAccessor.GetDoctor(AppServices.TargetLinks.GetDoctorLink(AppServices.RuleAccessor.GetTarget(rule))));
							}
						}
					}
				}
				finally
				{
					// Runs on every exit, including the early return above.
					if (enumerator != null)
					{
						AppServices.DisposeHelper.Dispose(enumerator);
					}
				}
				return null;
			}
			return null;
		}

		private InsuredPerson FindFirstEnabledItem(PackRequest request)
		{
			// Sorts by order field and then id, so the scan below takes the earliest person in
			// that order.
			AppServices.CollectionSorter.Sort(AppServices.PackAccessor.GetPersons(AppServices.RequestAccessor.GetPack(request)), new FieldComparer(new CompareOperator[2]
			{
				InsuredPerson.OrderField,
				InsuredPerson.IdField
			}), new bool[2]
			{
				true,
				false
			});
			IEnumerator<ActEntry> enumerator = AppServices.CollectionHelper.GetEnumerator(AppServices.PackAccessor.GetPersons(AppServices.RequestAccessor.GetPack(request)));
			try
			{
				while (AppServices.EnumeratorHelper.MoveNext(enumerator))
				{
					InsuredPerson person = (InsuredPerson)(object)enumerator.Current;
					// Any non-zero value in either flag excludes the person.
					if (AppServices.FlagConverter.ToInt(AppServices.InsuredPersonAccessor.GetDisabledFlag(person)) == 0 && AppServices.FlagConverter.ToInt(AppServices.InsuredPersonAccessor.GetDeletedFlag(person)) == 0)
					{
						return person;
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					AppServices.DisposeHelper.Dispose(enumerator);
				}
			}
			// Also reached when the pack's person list is empty.
			return null;
		}
	}
}
