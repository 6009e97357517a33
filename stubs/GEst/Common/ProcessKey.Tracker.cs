// Stand-in for the framework's GEst.Common.ProcessKey, the form a process tracker's key takes:
// the user and the command whose processes it follows.
namespace GEst.Common
{
	public partial class ProcessKey
	{
		public ProcessKey()
		{
		}

		public int UserID { get; set; }
		public int CommandID { get; set; }
	}
}
