// Stand-in for the framework's entity RaldaVia.FILE: the named places its content is kept (SaveFileLocation), as IES's imports set them.
namespace RaldaVia.Entities
{
	public partial class FILE
	{
		/// <summary>Where a file's content is kept: on the server only, or in the OMS only.</summary>
		public enum SaveFileLocationS
		{
			ServerOnly = SaveFileLocationTypeEnum.Directory,
			OMSOnly = SaveFileLocationTypeEnum.Database
		}
	}
}
