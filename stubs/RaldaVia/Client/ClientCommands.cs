// Stand-in for the framework's client menu commands (RaldaVia.Client): CustomCommand runs a named
// process, OpenFormCommand asks for the form of an entity.
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public partial class CustomCommand : RaldaVia.Commands.Command
    {
        public string ProcessName { get; private set; }

        public CustomCommand(string text, string processName)
        {
            Text = text;
            ProcessName = processName;
        }

        public override void Execute()
        {
            new Process(ProcessName).Run();
        }
    }

    public partial class OpenFormCommand : RaldaVia.Commands.Command
    {
        public string Entity { get; private set; }

        public OpenFormCommand(string text, string entity)
        {
            Text = text;
            Entity = entity;
        }

        public override void Execute()
        {
            new Process("COMMAND_OPEN_FORM", new DatabaseObjectInfo(Entity)).Run();
        }
    }
}

namespace RaldaVia.Client
{
    /// <summary>Opens the form of a new object of an entity (the menu entry for a module's open-form process).</summary>
    public partial class NewObjectFormCommand : RaldaVia.Commands.Command
    {
        public string Entity { get; private set; }

        public NewObjectFormCommand(string entity)
        {
            Entity = entity;
            Text = GEst.Common.BaseObject.GetObjectDescription(entity)?.Caption ?? entity;   // an entity no package registered keeps its name
        }

        public override void Execute()
        {
            new Process("COMMAND_OPEN_FORM", GEst.Common.BaseObject.GetInstance(Entity, true)).Run();
        }
    }
}
