/*
 * Abstract record of a process's state: a finished flag, a user-finished flag and an integer
 * progress percentage.
 */
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class BaseProcessInfo
    {
        public bool IsFinished { get; set; }


        public bool IsUserFinished { get; set; }


        public int WorkingPercent { get; set; }
    }
}
