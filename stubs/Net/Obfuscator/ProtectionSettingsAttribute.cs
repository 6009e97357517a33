// Stands in for the obfuscator's attribute (Net.Obfuscator.ProtectionSettings): which names the obfuscation keeps; no effect on the build here.
using System;

namespace Net.Obfuscator
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed partial class ProtectionSettingsAttribute : Attribute
	{
		public bool RenameClass { get; set; }

		public bool RenameClassMembers { get; set; }
	}
}
