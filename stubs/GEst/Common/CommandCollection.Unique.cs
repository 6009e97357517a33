// Stand-in for the framework's object commands (GEst.Common.CommandCollection), the members 009's
// MedicalExpertise module builds its object menus with: a command added once, after a separator (the
// stand-in's menus draw none), the list cleared.
namespace GEst.Common
{
	public partial class CommandCollection
	{
		/// <summary>Adds the command unless one of that name is there.</summary>
		public void Unique(Command command)
		{
			Unique(command, null, null);
		}

		public void Unique(Command command, string iconAssembly, string iconResource)
		{
			if (!Contains(command.Name))
				AddToAll(command, iconAssembly, iconResource);
		}

		public void AddSeparator(Command command)
		{
			AddToAll(command, null, null);
		}

		public void Clear()
		{
			commands.Clear();
		}
	}
}
