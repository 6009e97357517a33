// Stands in for the framework's security section (GEst.Common.BypassSecuritySection): while it is open the users'
// rights checks are off (SecurityManager.BypassSecurity); disposing it puts back what was set before.
using System;

namespace GEst.Common
{
	public partial class BypassSecuritySection : IDisposable
	{
		private readonly bool previous;

		public BypassSecuritySection()
		{
			previous = SecurityManager.BypassSecurity;
			SecurityManager.BypassSecurity = true;
		}

		public void Dispose()
		{
			SecurityManager.BypassSecurity = previous;
		}
	}
}
