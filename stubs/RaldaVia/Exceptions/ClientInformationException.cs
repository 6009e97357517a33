// Stand-in for the framework's RaldaVia.Exceptions.ClientInformationException: an error whose message
// is shown to the user as it is (with a caption and icon when given).
using System;
using GEst.Common.UI;

namespace RaldaVia.Exceptions
{
	[Serializable]
	public partial class ClientInformationException : Exception
	{
		public ClientInformationException(string message) : base(message)
		{
		}

		public ClientInformationException(string message, string caption) : base(message)
		{
			Caption = caption;
		}

		public ClientInformationException(string message, string caption, MessageBoxIcon icon, object owner = null, object details = null) : base(message)
		{
			Caption = caption;
			Icon = icon;
		}

		public string Caption { get; private set; }

		public MessageBoxIcon Icon { get; private set; }
	}
}
