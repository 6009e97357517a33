/*
 * A settings type with an empty body; every member and default it has comes from SettingsBase.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using WELTELIN.Entities;
using RaldaVia.Server;

namespace Defaults
{
    public class ProcessDefaults : SettingsBase
    {
    }
}
