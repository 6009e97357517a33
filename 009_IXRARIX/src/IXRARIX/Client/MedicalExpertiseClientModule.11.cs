/*
 * Adds five command nodes to the entity command list inherited from the base module, each pairing
 * a command name with the entity key it is registered under.
 */
using System.Collections.Generic;
using IXRARIX.Client.Medicals;
using IXRARIX.Client.Forms.MedicalRequests;
using IXRARIX.Client.CommandConditions;
using IXRARIX.Client.DataModels.AdditionalObjects;
using IXRARIX.Client.DataTableModels;
using IXRARIX.Client.DataTableModels.EntityDataTableModels;
using IXRARIX.Client.EntityWrappers;
using IXRARIX.Client.Medicals.ReExpertise;
using IXRARIX.Entities.Medicals;
using RaldaVia.Entities.Interfaces;
using RaldaVia.Client.Infrastructure;
using RaldaVia.Expressions.Schemes;
using RaldaVia.WinForms.Controls;
using WinForms = System.Windows.Forms;
using RaldaVia.Entities;
using GEst.Client.ClientModules;
using GEst.Client.Commands;
using GEst.Client.Environment;
using GEst.Client.Forms;
using RaldaVia.Client;
using RaldaVia.Client.Data;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
	internal class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule
	{
		public override List<MetadataNode> GetEntityCommands()
		{
			// Starting from the base list keeps inherited commands registered; the new nodes are
			// appended after them, so base entries come first in the returned list.
			List<MetadataNode> entityNodes = base.GetEntityCommands();
			// The add and drop re-expertise commands share one entity key, so that entity gets two
			// nodes here.
			entityNodes.Add(new MetadataNode("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			entityNodes.Add(new MetadataNode("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			entityNodes.Add(new MetadataNode("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
			entityNodes.Add(new MetadataNode("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
			entityNodes.Add(new MetadataNode("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
			return entityNodes;
		}
	}
}
