/*
 * Extends the base client module's list of independent actions with five more, each built from an
 * action name and a second string, and returns the combined list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using IXRARIX.Entities;
using RaldaVia.Client.Actions;
using RaldaVia.Client.EntityEditors;
using RaldaVia.Client.ReportBuilders;
using RaldaVia.Common.Entities;
using RaldaVia.Common.Expressions;
using RaldaVia.Entities;
using RaldaVia.Entities.Search;
using RaldaVia.Entities.Validation;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.SDProcessing.Identification;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms.Utility;
using GEst.Client.ClientObjects;
using GEst.Client.ClientObjects.Wrappers;

using Button = System.Windows.Forms.Button;
using GEst.Client.ClientModules;

namespace IXRARIX.Client
{
    class MedicalExpertiseClientModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule, GEst.Client.ClientModules.IClientModule, IIndependentActionsProvider
    {
        public override List<IndependentAction> GetIndependentActions()
        {
            // Starting from the base list keeps the inherited actions in the result, with the new
            // ones appended after them.
            List<IndependentAction> actions = base.GetIndependentActions();
            
            // Both re-expertise actions take the same second argument.
            actions.Add(new IndependentAction("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new IndependentAction("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Each of the three Delete actions takes its own second argument.
            actions.Add(new IndependentAction("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            actions.Add(new IndependentAction("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));          
            actions.Add(new IndependentAction("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            // The list is returned in order: the base actions first, then these five as added.
            return actions;
        }
    }
}
