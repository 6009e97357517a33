// Stand-in for the framework's RaldaVia.Exceptions.ClientInformationException: an error whose message
// is shown to the user as it is (with a caption and icon when given); it travels from the server to the client.
using System;
using System.Runtime.Serialization;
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

		protected ClientInformationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Caption = info.GetString("Caption");
			Icon = (MessageBoxIcon)info.GetValue("Icon", typeof(MessageBoxIcon));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Caption", Caption);
			info.AddValue("Icon", Icon);
		}

		public string Caption { get; private set; }

		public MessageBoxIcon Icon { get; private set; }
	}
}
