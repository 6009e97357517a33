using System;

namespace IXRARIX.Entities.ViewModels.UnloadSchet
{
	/// <summary>
	/// Whose invoices are unloaded: flags kept in one byte by UnloadSchetSettings. With no flag set
	/// (ByFolder) the unload process makes no files.
	/// </summary>
	[Flags]
	public enum UnloadType : byte
	{
		ByFolder = 0,
		Mo = 1,
		Smo = 2
	}
}
