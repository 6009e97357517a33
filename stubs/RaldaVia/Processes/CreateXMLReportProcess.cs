// Stands in for the framework's XML report process (RaldaVia.Processes.CreateXMLReportProcess): the process, sent
// by its name with the XML report, whose handler answers the report files under "data".
namespace RaldaVia.Processes
{
    public static partial class CreateXMLReportProcess
    {
        public const string Name = nameof(CreateXMLReportProcess);
    }
}
