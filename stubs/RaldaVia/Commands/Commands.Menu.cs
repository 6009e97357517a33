// Stand-in for the framework's menu command tree (RaldaVia.Commands), the members the IES client
// modules call: a submenu found or added by its path, a command found by text, a command moved.
namespace RaldaVia.Commands
{
    public partial class Commands
    {
        /// <summary>The submenu at a slash-separated path, added when missing.</summary>
        public Commands this[string path]
        {
            get { return AddCommand(path); }
        }

        /// <summary>The command of this submenu with the text, or null.</summary>
        public Command FindCommand(string text)
        {
            return items.Find(c => c.Text == text);
        }

        public void RemoveByName(string text)
        {
            items.RemoveAll(c => c.Text == text);
        }
    }
}
