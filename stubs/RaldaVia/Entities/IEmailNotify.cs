// Stand-in for the framework's RaldaVia.Entities.IEmailNotify: an e-mail to send (the framework's mail
// sender reads these four values).
using System;

namespace RaldaVia.Entities
{
	public partial interface IEmailNotify
	{
		string Body { get; }
		string Subject { get; }
		DateTime ForwardDate { get; }
		string EmailAddress { get; }
	}
}
