/*
 * Supplies a fixed catalog of process descriptors by overriding the base class's GetProcesses,
 * each descriptor pairing a process name with a dotted second name.
 */
using System.IO.Compression;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
namespace ProcessCatalog
{
	internal class ProcessListProvider : ProcessBase
	{
		public override List<ProcessDescriptor> GetProcesses()
		{
			// A new list is built on each call, and both values repeat across entries, such as the
			// three sharing "IES.MTR_SCHET_OUT", so neither value alone is unique.
			return new List<ProcessDescriptor>
			{
				new ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
				new ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),
				new ProcessDescriptor("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),
				new ProcessDescriptor("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),
				new ProcessDescriptor("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),
				new ProcessDescriptor("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")
			};
		}
	}
}
