/*
 * Answers a GetBDVersion command with the current database version, and passes every other command
 * to the base plugin.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace BdVersion {
public class BdVersionPlugin : ProcessPlugin {

   public override  List<CommandEntry>  GetCommands()
   {
       List<CommandEntry> c = base.GetCommands();
       // Appended to the base list, so the inherited commands are still offered.
       c.Add(new CommandEntry("GetBDVersion",null));
       return c;
   }

   public override void ProcessRequest( Process a ,  ProcessOutput c ) {
      // string.Equals uses ordinal comparison, so the command name must match exactly, including
      // case.
      if(string.Equals(a.Command,"GetBDVersion")) {
          Version  version = DatabaseVersion.GetCurrent();
          ProcessOutputHelper.WriteResult ( c, a , ProcessOutputHelper.ToResult ( version )  );
          // Returning here stops the base class from also handling this command.
          return ;
      }
      base.ProcessRequest ( a , c );
   }

}
}
