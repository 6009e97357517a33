// Stands in for the framework's web API refusal (RaldaVia.WebApi.Exceptions.ForbiddenException): the request is not allowed (HTTP 403).
using System;

namespace RaldaVia.WebApi.Exceptions
{
	[Serializable]
	public partial class ForbiddenException : Exception
	{
		public ForbiddenException(string message) : base(message) { }
	}
}
