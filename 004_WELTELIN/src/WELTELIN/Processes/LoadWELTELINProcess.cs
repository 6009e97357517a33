/*
 * Starts the loading job: RunLoadFiles builds a Process named by Name, stores zipPath under the
 * ParamZip parameter, sets its indication mode and runs it at once.
 */
using RaldaVia.Common;

namespace WELTELIN.Processes
{
  public static class LoadWELTELINProcess
  {
    public const string Name = "LoadWELTELINFiles";
    public const string ParamZip = "ParamZip";

    public static void RunLoadFiles(string zipPath)
    {
      СreateLoadResult(zipPath).Run();
    }

    private static Process СreateLoadResult(string zipPath)
    {
      var process = new Process(Name);
      process.SetParameterValue(ParamZip, zipPath);
      process.SetIndicationMode(true, false, true, "Загрузка:");
      return process;
    }
  }
}
