/*
 * Resolves a generic business object into an IMedicalRequestItem for the client module. A
 * MedicalRequest is given a PropertyFilter and has CreateActionRequestSetup cleared, then goes
 * through ConvertToRequestItem. An object that already implements IMedicalRequestItem is returned
 * unchanged, and anything else, null included, yields null. The second method follows the same
 * path, but its filter names more properties and it requests lazy loading of many members of the
 * request's MedicalRequestItem before converting.
 */
using GEst.Client.ClientModules;
using RaldaVia.Client;

using an = IXRARIX.Admin;
using et = IXRARIX.Entities;
using ADM = IXRARIX.Admin.Access;
using SML = IXRARIX.Simulation;
using EI = IXRARIX.Entities.Interfaces;
using GEst.Client.UserInterface;
using RaldaVia.Entities.Projection;
using Prism.Regions;
using IXRARIX.Client.Views;
using IXRARIX.Client.Services;
using RaldaVia.Client.ApplicationRequests;
using RaldaVia.Entities;
using RaldaVia.Client.UserInterface;
using RaldaVia.Client.Commands;
using RaldaVia.Entities.Web;
using IXRARIX.Client.Modules;
using System.Windows.Forms;
using RaldaVia.Entities.Projection.Client;

namespace IXRARIX.Client
{
	partial class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule
	{
		/// <summary>
		/// Null input fails both type tests and returns null. The MedicalRequest test comes first,
		/// so an object that is both a MedicalRequest and an IMedicalRequestItem is converted, not
		/// returned as is.
		/// </summary>
		IMedicalRequestItem GetMedicalRequestItem(IBusinessObject bo)
		{
			var q = bo as MedicalRequest;
			if (q != null)
			{
				q.Filter(new PropertyFilter(nameof(MedicalRequest.DocumentNumbers)));
				// Set on the caller's own request object before ConvertToRequestItem runs, so the
				// conversion sees the flag off and the object keeps it false afterwards.
				q.CreateActionRequestSetup = false;
				return q.ConvertToRequestItem();
			}

            var r = bo as IMedicalRequestItem;
            if (r != null)
            {
                return r;
            }

            return null;
		}
        IMedicalRequestItem GetMedicalRequestItem_PAST(IBusinessObject bo)
        {
            var q = bo as MedicalRequest;
            if (q != null)
            {
                // Three names are passed: DocumentNumbers, Items, and a dotted path built from two
                // nameof values, which gives the string
                // "MedicalRequestItemPersonGuaranteeRelationshipType.Name".
                q.Filter(new PropertyFilter(nameof(MedicalRequest.DocumentNumbers),
                    nameof(MedicalRequestItem.Items), 
                    nameof(MedicalRequestItem.MedicalRequestItemPersonGuaranteeRelationshipType) + "." + nameof(MedicalRequestItemPersonGuaranteeRelationshipType.Name)));
                // Each LazyLoad call names one member of the request's MedicalRequestItem: people,
                // association lists, the oxygen type and phases. All run before conversion, so
                // q.MedicalRequestItem must be non-null here.
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.PersonMedicalDoctor));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.PersonMedicalSecondaryDoctor));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.PersonNurseMainResponsible));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.PersonNurseAssistant));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.PersonNurseMedicalDevice));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.PersonAdministrativeProcessesCoordinator));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.MedicalRequestItemSpecialHealthCareItemAssociations));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.MedicalRequestItemEvaluationRequirementServiceTemplateAssociations));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.MedicalRequestItemAssistantNecessityAssociations));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.MedicalRequestItemPhysicalTherapyServiceTemplateAssociations));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.MedicalRequestItemPhysicalTherapyMaterialAssociations));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.MedicalRequestItemLogisticalSupportServiceTemplateAssociations));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.OxygenType));
                q.MedicalRequestItem.LazyLoad(nameof(IMedicalRequestItem.Phases));
                q.CreateActionRequestSetup = false;
                return q.ConvertToRequestItem();
            }

            // Same pass-through and null fallback as in GetMedicalRequestItem.
            var r = bo as IMedicalRequestItem;
            if (r != null)
            {
                return r;
            }

            return null;
        }
    }
}
