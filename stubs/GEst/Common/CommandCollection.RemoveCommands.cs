// Stand-in for the framework's object commands (GEst.Common): named sets of an object's commands that a
// module takes out of its menus (the standard edit commands; the stand-in adds no administration ones).
using System.Collections.Generic;

namespace GEst.Common
{
	public partial class CommandCollection
	{
		public void RemoveCommands(IEnumerable<string> names)
		{
			foreach (string name in names)
				RemoveByName(name);
		}
	}

	public partial class BaseObject
	{
		public static readonly string[] StandardCommands = { NewObjectCommandName, DeleteObjectCommandName };

		public static readonly string[] AdministrationCommands = new string[0];
	}
}
