// Stand-in for the framework's PeriodicProcessTracker: the base of a client component that follows a
// user's long processes (its key: user and command). Plain stand-in: no caller uses its members.
namespace RaldaVia.Entities
{
    public partial class PeriodicProcessTracker
    {
    }
}
