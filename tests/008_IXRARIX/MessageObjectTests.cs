using System;
using System.Collections.Generic;
using IXRARIX.Server;
using Newtonsoft.Json;
using Xunit;

namespace Tests.IesServer
{
	public class MessageObjectTests
	{
		[Fact]
		public void AttachmentsComeBackFromTheirQueueJson()
		{
			var sent = new Attachments { AttachmentsList = new List<Attachment> {
				new Attachment { LastName = "Иванов", FirstName = "Пётр", Birthday = new DateTime(1980, 3, 5), Sex = 1, AttachDate = new DateTime(2020, 1, 9),
					MoCode = "420001", MoType = 2, Cause = 3, AttachmentType = 1, AttachmentID = "A1", Area = 7 },
				new Attachment { LastName = "Петрова", FirstName = "Анна", Birthday = new DateTime(1991, 12, 31), Sex = 2, AttachDate = new DateTime(2021, 6, 1),
					MoCode = "420002", MoType = 1, Cause = 1, AttachmentType = 2, AttachmentID = "A2" } } };

			var json = JsonConvert.SerializeObject(sent.GetJsonObject());
			var received = new Attachments();
			received.FillFromJsonObject(JsonConvert.DeserializeObject<IDictionary<string, object>>(json));

			Assert.Equal(2, received.AttachmentsList.Count);
			var first = received.AttachmentsList[0];
			Assert.Equal(("Иванов", new DateTime(1980, 3, 5), 1, 7, "A1"), (first.LastName, first.Birthday, first.Sex, first.Area, first.AttachmentID));
			var second = received.AttachmentsList[1];
			Assert.Equal(("Петрова", new DateTime(2021, 6, 1), null, "420002"), (second.LastName, second.AttachDate, second.Area, second.MoCode));
		}

		[Fact]
		public void AnAttachmentWithoutItsIdComesBackFromItsJson()
		{
			var sent = new Attachments { AttachmentsList = new List<Attachment> {
				new Attachment { LastName = "Иванов", FirstName = "Пётр", Birthday = new DateTime(1980, 3, 5), Sex = 1, MoCode = "420001", MoType = 2, Cause = 3, AttachmentType = 1 } } };

			var received = new Attachments();
			received.FillFromJsonObject(JsonConvert.DeserializeObject<IDictionary<string, object>>(JsonConvert.SerializeObject(sent.GetJsonObject())));

			Assert.Null(Assert.Single(received.AttachmentsList).AttachmentID);
		}

		// the cancellation's fields sit beside its attachment's in one dictionary
		[Fact]
		public void ACancellationComesBackWithItsOwnAndItsAttachmentsDocument()
		{
			var sent = new AttachmentCancel { AttachmentCancelID = "C1", DocDate = new DateTime(2024, 3, 25), DocNumber = "77",
				CancelledAttachment = new Attachment { LastName = "Иванов", FirstName = "Пётр", Birthday = new DateTime(1980, 3, 5), Sex = 1, DocNumber = "4500 123456",
					MoCode = "420001", MoType = 2, Cause = 3, AttachmentType = 1 } };

			var received = new AttachmentCancel();
			received.FillFromJsonObject(sent.GetJsonObject());

			Assert.Equal(("77", new DateTime(2024, 3, 25), "4500 123456"), (received.DocNumber, received.DocDate, received.CancelledAttachment.DocNumber));
		}
	}
}
