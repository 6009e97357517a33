// Stand-in for the framework's named client command (RaldaVia.Client.UI.Command): a menu entry that,
// run, sends the process of its name (with its parameter as the process's object) or opens the list
// its open-form command describes.
using RaldaVia.Common;

namespace RaldaVia.Client.UI
{
    public partial class Command : RaldaVia.Commands.Command
    {
        public string Name { get; private set; }

        public object Parameter { get; private set; }

        public string DisplayName
        {
            get { return Text; }
        }

        /// <summary>A command that runs the process of the name (on the selected objects when in an object menu).</summary>
        public static Command Create(string text, string name)
        {
            return new Command { Text = text, Name = name };
        }

        /// <summary>A command that runs the process of the name from a menu or a toolbar.</summary>
        public static Command CreateProcess(string text, string name)
        {
            return Create(text, name);
        }

        public static Command CreateWithParameter(string text, string name, object parameter)
        {
            return new Command { Text = text, Name = name, Parameter = parameter };
        }

        public static Command CreateOpenForm(CommandReestrOpenForm form)
        {
            return CreateWithParameter(form.DisplayName, "COMMAND_OPEN_FORM", form);
        }

        /// <summary>The command's name: the process it runs.</summary>
        public string GetIName()
        {
            return Name;
        }

        public override void Execute()
        {
            var form = Parameter as CommandReestrOpenForm;
            if (form != null)
                form.Execute();
            else
                new Process(Name, Parameter).Run();
        }
    }

    /// <summary>How a toolbar shows a command.</summary>
    public enum CommandDisplayMode
    {
        Text,
        Image,
        ImageAndText
    }
}
