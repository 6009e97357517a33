/*
 * Adds a GetBDVersion command that returns the database version as a string, advertised alongside
 * the inherited commands; any other command goes to inherited handling.
 */
using System.Collections.Generic;
using RaldaVia.Common;

//----------------------------------------
// BdVersionCommand - Работа с Базой данных   
//----------------------------------------
namespace Commands.BluRay
{
				public class BdVersionCommand : CommandHandlerBase
				{
					public override List<CommandInfo> GetSupportedCommands()
					{
						// Starting from the inherited list keeps the base commands advertised next
						// to the new one.
						var r = AppServices.CommandListing.GetInheritedCommands(this);
						r.Add(new CommandInfo("GetBDVersion", null));
						return r;
					}
	
					public override void ExecuteProcess(Process process, ProcessOutput ret)
					{
						if (AppServices.Strings.AreEqual(AppServices.Processes.GetCommandName(process), "GetBDVersion"))
						{
							System.Version BDVersion = AppServices.Database.GetVersion();
							AppServices.Output.SetResult(ret, process, AppServices.Converters.VersionToString(BDVersion));
							return;
						}
						// Reached for every command except GetBDVersion.
						AppServices.CommandDispatch.ExecuteInherited(this, process, ret);
					}
				}
}
