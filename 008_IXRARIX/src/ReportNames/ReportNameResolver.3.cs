/*
 * Turns a report key into rendered text: a key found in the cache, either as given or after Base64
 * decoding, runs the grouping item named by the MD5 of that entry's OwnerPath. Salt and special
 * characters are removed from the result. Text that matches neither form is returned unchanged.
 * Cache items are named by the MD5 of the ticket's RefID.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Reporting;
using RaldaVia.Log;
using RaldaVia.Reporting.Crystal;
using RaldaVia.Expressions;
using RaldaVia.Tools.Encrypt;

namespace ReportNames
{
	public partial class ReportNameResolver : PeriodicUploadServiceHolder<string, IESReportTicket>
	{
		public ReportNameResolver()
		{
			Logs.AddMessage(this, "");
			ReportOwnerPath = "IES.REPORT_NAME";
			instance = this;
		}

		protected override MessageList CreateReportParameters()
		{
			MessageList result = base.CreateReportParameters();
			// Adds an equality operator to the parameters built by the base class.
			result.Add(CompareOperator.Equal);
			return result;
		}

		protected override string GetReportItemName(IESReportTicket key)
		{
			return Cryptographer.GetMD5(
				key.RefID
				);
		}

		public string RenderReportName(string text, ActEntry entry)
		{
			// The hash table stays secured for the whole lookup and call, and the finally block
			// releases it even when the call throws.
			this.SecureHashTable();
			try
			{
				// The key can match either raw or Base64-decoded, and the lookup below uses
				// whichever form matched.
				if (
					this.ContainsKey(text) || 
					this.ContainsKey(Cryptographer.DecodeBase64(text))
					)
				{
					GroupingItem item = 
						(GroupingItem)Server.Instance.GetObject(
							Cryptographer.GetMD5(
								this[this.ContainsKey(text) ? text : Cryptographer.DecodeBase64(text)].OwnerPath
							)
						);
					// Output from the item is collected in a new message list attached to the
					// entry, which is marked as not final before the call.
					MessageList messages = new MessageList();
					Server.Instance.AttachOutput(item, messages);
					entry.Messages = messages;
					entry.IsFinal = false;

					string result = Server.RemoveBase64CryptographySalt(
						Server.Instance.CallProcess(
							item,
							entry,
							null));
					// Every character listed in SPECIAL_CHARACTERS is deleted from the whole
					// result rather than escaped.
					foreach (char @char in SubstitutionHelper.SPECIAL_CHARACTERS)
					{
						string strChar = @char.ToString();
						result = result.Replace(
							strChar, string.Empty
							);
					}
					return result;
				}
				else
				{
					return text;
				}
			}
			finally
			{
				this.UnsecureHashTable();
			}
		}
	}
}
