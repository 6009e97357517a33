// Stand-in for the framework's menu command tree (RaldaVia.Commands): a client module adds its
// commands under slash-separated menu paths; the main window shows them as menus.
using System.Collections;
using System.Collections.Generic;

namespace RaldaVia.Commands
{
    /// <summary>A menu entry; Execute runs it.</summary>
    public abstract partial class Command
    {
        public string Text { get; protected set; }

        public virtual void Execute()
        {
        }
    }

    /// <summary>A submenu: a command holding other commands.</summary>
    public partial class Commands : Command, IEnumerable
    {
        readonly List<Command> items = new List<Command>();

        public Commands(string text)
        {
            Text = text;
        }

        /// <summary>Finds or adds the submenu at a slash-separated path, e.g. "Справочники/ФИАС".</summary>
        public Commands AddCommand(string path)
        {
            Commands current = this;
            foreach (string part in path.Split('/'))
            {
                Commands next = current.items.Find(c => c is Commands && c.Text == part) as Commands;
                if (next == null)
                    current.items.Add(next = new Commands(part));
                current = next;
            }
            return current;
        }

        public void Add(Command command)
        {
            items.Add(command);
        }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
