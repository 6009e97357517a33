/*
 * Decides whether a request item already has any medical act, taking the ExpertizeWithoutCheck
 * switch into account.
 */
using System.Windows.Forms;
using System.Windows;
using RaldaVia.Common;
using RaldaVia.Expressions;
using GEst.Client;
using IXRARIX.Entities;
using Draw = System.Drawing;
using GEst.Expression;
using System.Windows.Media;
using RaldaVia.Client;
using GEst.Client.ClientModules;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule
    {        
         /// <summary>
         /// True only when at least one of the MEE, EKMP or MEK acts is set and
         /// ExpertizeWithoutCheck is false. For example, an item with only a MEK act gives false
         /// while ExpertizeWithoutCheck is true.
         /// </summary>
         bool IsExistAnyMedicalAct(MEDICAL_REQUEST_ITEM mri)
        {
            return (mri.MedicalActMEE != null ||
                    mri.MedicalActEKMP != null ||
                    mri.MedicalActMEK != null) &&
                !ExpertizeWithoutCheck;
        }
    }
}
