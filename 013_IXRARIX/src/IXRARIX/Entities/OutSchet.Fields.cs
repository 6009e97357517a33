namespace IXRARIX.Entities
{
	/// <summary>
	/// The key's parts under the names DataLoadUtils reads them.
	/// </summary>
	public partial class OutSchet
	{
		public string _okato => Okato;
		public int _year => Year;
		public int _month => Month;
		public int _uslOk => UslOk;
		public string _codeMO => Mcod;
	}
}
