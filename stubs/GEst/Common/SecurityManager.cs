// Stands in for the framework's security switch (GEst.Common.SecurityManager): a system task (a queue's import)
// turns the users' rights checks off for the whole process while it runs.
namespace GEst.Common
{
	public static partial class SecurityManager
	{
		private static volatile bool bypassSecurity;

		/// <summary>Rights checks are off (process-wide).</summary>
		public static bool BypassSecurity
		{
			get { return bypassSecurity; }
			set { bypassSecurity = value; }
		}
	}
}
