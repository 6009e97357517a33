// Stand-in for the framework's object commands (GEst.Common): Command, ProcessCommand (a command that
// starts a process by name) and CommandCollection, the list DefineCommands fills for a form or menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GEst
{
	/// <summary>What the command list is asked for.</summary>
	public enum CommandsRequestType
	{
		All,
		Menu,
		Toolbar,
		ListContextMenu
	}
}

namespace GEst.Common
{
	[Serializable]
	public partial class Command
	{
		public Command(string name)
		{
			Name = name;
			Caption = name;
		}

		public string Name { get; set; }
		public string Caption { get; set; }
		/// <summary>The action taken by default (e.g. on a double click).</summary>
		public bool Default { get; set; }
		/// <summary>The command runs only with an object given to it.</summary>
		public bool RequiresExternalObject { get; set; }
		public string IconAssembly { get; set; }
		public string IconResource { get; set; }
		/// <summary>Shown in the menu only (not on the toolbar).</summary>
		public bool MenuOnly { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>Command that starts the process named ProcessName for the object or its entity.</summary>
	[Serializable]
	public partial class ProcessCommand : Command
	{
		public ProcessCommand(string name, string processName) : base(name)
		{
			ProcessName = processName;
		}

		public string ProcessName { get; set; }
		/// <summary>True: the process gets the entity (e.g. to make a new object), not an object.</summary>
		public bool ForEntity { get; set; }

		public static ProcessCommand CreateForObject(string name, string processName)
		{
			return new ProcessCommand(name, processName);
		}

		public static ProcessCommand CreateForObjectDefault(string name, string processName)
		{
			return new ProcessCommand(name, processName) { Default = true };
		}

		public static ProcessCommand CreateForEntity(string name, string processName)
		{
			return new ProcessCommand(name, processName) { ForEntity = true };
		}
	}

	[Serializable]
	public partial class CommandCollection : IEnumerable<Command>
	{
		private readonly List<Command> commands = new List<Command>();

		public int Count { get { return commands.Count; } }
		public Command this[int index] { get { return commands[index]; } }
		public Command this[string name] { get { return commands.FirstOrDefault(c => c.Name == name); } }

		public void Add(Command command)
		{
			commands.Add(command);
		}

		/// <summary>Adds the command to the menu and the toolbar, with its icon resource.</summary>
		public void AddToAll(Command command, string iconAssembly, string iconResource)
		{
			InsertIntoAll(commands.Count, command, iconAssembly, iconResource);
		}

		public void InsertIntoAll(int index, Command command, string iconAssembly, string iconResource)
		{
			command.IconAssembly = iconAssembly;
			command.IconResource = iconResource;
			commands.Insert(Math.Min(index, commands.Count), command);
		}

		/// <summary>Adds the command to the menu only.</summary>
		public void AddToMenu(Command command, string iconAssembly, string iconResource)
		{
			command.MenuOnly = true;
			AddToAll(command, iconAssembly, iconResource);
		}

		public bool Contains(string name)
		{
			return commands.Any(c => c.Name == name);
		}

		public void RemoveByName(string name)
		{
			commands.RemoveAll(c => c.Name == name);
		}

		public IEnumerator<Command> GetEnumerator() { return commands.ToList().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
