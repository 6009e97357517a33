// Stand-in for the framework's object commands (GEst.Common.CommandCollection): a named client command
// (RaldaVia.Client.UI.Command) added to an object's commands runs its process on the object.
namespace GEst.Common
{
	public partial class CommandCollection
	{
		public void AddCommand(RaldaVia.Client.UI.Command command)
		{
			AddCommand(command, null, null);
		}

		/// <summary>The same with its icon resource.</summary>
		public void AddCommand(RaldaVia.Client.UI.Command command, string iconAssembly, string iconResource)
		{
			AddToAll(new ProcessCommand(command.Text, command.Name), iconAssembly, iconResource);
		}
	}
}
