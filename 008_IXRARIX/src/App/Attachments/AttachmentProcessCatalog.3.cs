/*
 * Returns the attachment process definitions inherited from the base catalog, extended with nine
 * more entries named by strings, each built with a null second argument.
 */
using System.Collections.Generic;
using RaldaVia.Server;
using RaldaVia.SDProcessing;


namespace App.Attachments
{
	using RaldaVia.Common.ServerAPI;
	using RaldaVia.Tools;
	using RaldaVia.Entities;
	using RaldaVia.Expressions;
	
	using System.ServiceModel;
 	using FOMS_commons;
	using IXRARIX.Entities;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	
	using System.IO.Compression;

 	using BusinessDiagramModel;
	sealed class AttachmentProcessCatalog : ProcessCatalogBase {
		public override List<ProcessDefinition> GetAttachmentProcesses() {
			// The base list is taken first and appended to, so inherited definitions come before
			// the added ones.
			var sigs = base.GetAttachmentProcesses();
			
			sigs.Add(new ProcessDefinition("ProcessAttachmentProcessJson",null));
			sigs.Add(new ProcessDefinition("ProcessAttachmentProcessXml",null));
			sigs.Add(new ProcessDefinition("CreateMisAttachment",null));
			sigs.Add(new ProcessDefinition("ProcessSendMisInsureds",null));
			sigs.Add(new ProcessDefinition("LoadAttachmentsFilesProcess",null));
			sigs.Add(new ProcessDefinition("LoadRespCsAttachmentsFilesProcess",null));
			sigs.Add(new ProcessDefinition("ExportAttachmentsFiles_M1_Process",null));
			sigs.Add(new ProcessDefinition("ExportAttachmentsFiles_M2_Process",null));
			sigs.Add(new ProcessDefinition("ExportAttachmentsFiles_G_Process",null));
 			// The result holds the base entries followed by these nine, in the order they were
 			// added.
 			return sigs;
		}
	
	
	
}
}
