namespace IXRARIX
{
	/// <summary>
	/// Имена модулей в ключах компонентов.
	/// </summary>
	public static class ModuleNames
	{
		public const string IES = "IES";
	}
}
