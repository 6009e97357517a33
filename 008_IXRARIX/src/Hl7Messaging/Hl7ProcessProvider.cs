/*
 * Builds the list of HL7 message process descriptors by taking this provider's catalog entries and
 * appending a fixed set of FOMS_HL7 process names, some paired with an IES string as the second
 * argument.
 */
using System.Collections.Generic;
using WELTELIN.Server;
using RaldaVia;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.Server;

namespace Hl7Messaging
{
	/// <summary>
	/// поставщик процессов обработки сообщений HL7
	/// </summary>
	internal sealed class Hl7ProcessProvider : ProcessProviderBase
	{
		public override List<DescriptorInfo> GetProcessDefinitions()
		{
			// Catalog entries come first and the fixed entries are appended after them in the
			// order written.
			var toRet = ProcessCatalog.GetProcessDefinitions(this);
			toRet.Add(new DescriptorInfo("FOMS_HL7_Process", null));
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZP1_Process", null));
			// A name may repeat with a different second argument, as ZP1 does here with null and
			// IES.POLICY_PACK; nothing checks for duplicates.
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZP2_Process", null));
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZP4_Process", null));
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZP6_Process", null));
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZP9_Process", null));
			toRet.Add(new DescriptorInfo("FOMS_HL7_ZPR_Process", null));

			toRet.Add(new DescriptorInfo("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));

			// A08 is added three times: with two IES strings and once with null.
			toRet.Add(new DescriptorInfo("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));

			toRet.Add(new DescriptorInfo("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));

			toRet.Add(new DescriptorInfo("FOMS_HL7_A08_Process", null));

			toRet.Add(new DescriptorInfo("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return toRet;
		}
	}
}
