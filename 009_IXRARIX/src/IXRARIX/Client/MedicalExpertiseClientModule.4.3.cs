/*
 * Resolves the medical request item behind a business object, whether that object is the item
 * itself or a subitem linked to it. GetMedicalRequestItem_PAST registers one Select and many
 * SelectChildren paths on the object, then turns lazy loading off before returning the item. This
 * preloads the error, act, case and request fields that later checks read. ExistsErr reads each
 * error's main flag and sanction type, and both of these are among the paths that method selects.
 * The remaining members add the two re-expertise comparison buttons to a menu and report module
 * access and whether the module is loaded.
 */
using PriteTra;
using PriteTra.Client;
using PriteTra.Client.ClientModules;
using PriteTra.Expression;
using PriteTra.Client.BusinessObjectBrowser;
using PriteTra.DataAccess;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using Path = PriteTra.Expression.Path;

namespace IXRARIX.Client {
  internal class MedicalExpertiseClientModule : ClientModuleBase, AssemblyClientModules.APRuntimeAssemblyClientModule, AssemblyClientModules.VALuntimeAssemblyClientModule, AssemblyClientModules.VSRuntimeAssemblyClientModule
  {
    /// <summary>
    /// True when at least one of the MEE, EKMP or MEK act references is set; false only when all
    /// three are null.
    /// </summary>
    private bool IsExistAnyMedicalAct(MEDICAL_REQUEST_ITEM mri)
    {
      return mri.MedicalActMEE != null || mri.MedicalActEKMP != null || mri.MedicalActMEK != null;
    }

    /// <summary>
    /// Returns the request item behind a subitem, the item itself, or null for any other business
    /// object type.
    /// </summary>
    private MEDICAL_REQUEST_ITEM GetMedicalRequestItem(BusinessObject bo)
    {
      if (bo is MEDICAL_REQUEST_SUBITEM)
      {
        // Selecting the item path before reading the property asks the data layer to fetch the
        // linked item along with the subitem; lazy loading is then switched off on the object.
        bo.Select(new SelectItem(new Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem)));
        bo.LazyLoad = false;
        return ((MEDICAL_REQUEST_SUBITEM)bo).MedicalRequestItem;
      }
      if (bo is MEDICAL_REQUEST_ITEM)
      {
        return (MEDICAL_REQUEST_ITEM)bo;
      }
      return null;
    }

    /// <summary>
    /// Follows the same dispatch as GetMedicalRequestItem. First it registers paths for the item's
    /// errors (sanction type, main flag, expert), the confirmations of its three acts, the
    /// accomplished case sum and dates, and the parent request's flags and dates. It also registers
    /// the expertise folder's re-expertise flag, the EKMP facts with their experts, and the
    /// re-expertise compare result.
    /// </summary>
    private MEDICAL_REQUEST_ITEM GetMedicalRequestItem_PAST(BusinessObject bo)
    {
      if (bo is MEDICAL_REQUEST_SUBITEM)
      {
        // The first path goes through Select and every later one through SelectChildren with
        // false; each path here starts at the subitem, so the request item step repeats at the
        // head of every entry.
        bo.Select(new SelectItem(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.siaIsMEE
        })));
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sicMedicalErrors,
          MEDICAL_ERROR.sichSanctionType
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sicMedicalErrors,
          MEDICAL_ERROR.siaIsMainError
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sicMedicalErrors,
          MEDICAL_ERROR.sipMedicalRequestExpert
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.siaIsEKMP
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.siaIsMEK
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipWorker
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.siaSmoStrafOsn
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalActMEK,
          MEDICAL_ACT.siaIsConfirm
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
          MEDICAL_ACT.siaIsConfirm
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalActEKMP,
          MEDICAL_ACT.siaIsConfirm
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          SCHET_SLUCH_ACCOMPLISHED.siaSUMP
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaIsMultiEKMP
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,
          MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert
        }), false);
        // These paths are rooted at the subitem's own SCHET_SLUCH instead of at the request item.
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipSchetSluch,
          SCHET_SLUCH.siaDATE_1
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipSchetSluch,
          SCHET_SLUCH.siaDATE_2
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipSchetSluch,
          SCHET_SLUCH.sicMedicalErrors
        }), false);
        // This is the deepest path: subitem, item, request, expertise, folder, ending at the
        // folder's re-expertise flag.
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.sipMedicalExpertise,
          MEDICAL_EXPERTISE.sipMedicalExpertiseFolder,
          MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaDate
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaExpertiseStop
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaDateActs
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
          MEDICAL_REQUEST_ITEM.sichReExpCompareResult
        }), false);
        // Lazy loading is switched off only after all paths are registered, matching the item
        // branch and GetMedicalRequestItem.
        bo.LazyLoad = false;
        return ((MEDICAL_REQUEST_SUBITEM)bo).MedicalRequestItem;
      }
      if (bo is MEDICAL_REQUEST_ITEM)
      {
        // The item branch loads the same data without the subitem prefix, apart from the
        // subitem's own case dates and errors.
        bo.Select(new SelectItem(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sicMedicalErrors,
          MEDICAL_ERROR.sichSanctionType
        })));
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          SCHET_SLUCH_ACCOMPLISHED.siaSUMP
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sicMedicalErrors,
          MEDICAL_ERROR.siaIsMainError
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sicMedicalErrors,
          MEDICAL_ERROR.sipMedicalRequestExpert
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaIsMultiEKMP
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,
          MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalActMEK,
          MEDICAL_ACT.siaIsConfirm
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
          MEDICAL_ACT.siaIsConfirm
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalActEKMP,
          MEDICAL_ACT.siaIsConfirm
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.sipMedicalExpertise,
          MEDICAL_EXPERTISE.sipMedicalExpertiseFolder,
          MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaDate
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaExpertiseStop
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipMedicalRequest,
          MEDICAL_REQUEST.siaDateActs
        }), false);
        // Fields that sit directly on the item need only a one-element path.
        bo.SelectChildren(new Path(MEDICAL_REQUEST_ITEM.sichReExpCompareResult), false);
        bo.SelectChildren(new Path(MEDICAL_REQUEST_ITEM.siaIsMEE), false);
        bo.SelectChildren(new Path(MEDICAL_REQUEST_ITEM.siaIsEKMP), false);
        bo.SelectChildren(new Path(MEDICAL_REQUEST_ITEM.siaIsMEK), false);
        bo.SelectChildren(new Path(MEDICAL_REQUEST_ITEM.sipWorker), false);
        bo.SelectChildren(new Path(MEDICAL_REQUEST_ITEM.siaSmoStrafOsn), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1
        }), false);
        bo.SelectChildren(new Path(new PathItem[]
        {
          MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2
        }), false);
        bo.LazyLoad = false;
        return (MEDICAL_REQUEST_ITEM)bo;
      }
      // Any other business object gets no selection at all and yields null.
      return null;
    }

    /// <summary>
    /// Returns true as soon as one main error fits the mode. With isMek true, that is a main error
    /// whose sanction type ID is 0. With isMek false, it is a main error with any other sanction
    /// type ID. Errors not flagged as main never count. An empty error list, or an object of
    /// neither type, gives false.
    /// </summary>
    private bool ExistsErr(BusinessObject bo, bool isMek)
    {
      if (bo is MEDICAL_REQUEST_SUBITEM)
      {
        MEDICAL_REQUEST_SUBITEM mri = (MEDICAL_REQUEST_SUBITEM)bo;

        foreach (MEDICAL_ERROR er in mri.MedicalRequestItem.MedicalErrors)
        {
          // Example: a main error with sanction type ID 0 returns true when isMek is true and is
          // passed over when isMek is false; a main error with ID 5 does the opposite.
          if (er.SanctionType.ID == 0)
          {
            // The double negation reduces to IsMainError && isMek.
            if (!(!er.IsMainError.Value || !isMek))
            {
              return true;
            }
          }
          else
          {
            // A non-zero sanction type counts only outside MEK mode.
            if (er.IsMainError.Value && !isMek)
            {
              return true;
            }
          }
        }
      }
      else if (bo is MEDICAL_REQUEST_ITEM)
      {
        // Same loop as the subitem branch, reading the errors straight off the item instead of
        // going through MedicalRequestItem.
        MEDICAL_REQUEST_ITEM mri = (MEDICAL_REQUEST_ITEM)bo;

        foreach (MEDICAL_ERROR er in mri.MedicalErrors)
        {
          if (er.SanctionType.ID == 0)
          {
            if (!(!er.IsMainError.Value || !isMek))
            {
              return true;
            }
          }
          else
          {
            if (er.IsMainError.Value && !isMek)
            {
              return true;
            }
          }
        }
      }
      
      return false;
    }

    /// <summary>
    /// Adds two buttons, labelled as matched and not matched. Each button is bound by name to a
    /// process, ReExpMatch or ReExpMismatch, and both are added in that order.
    /// </summary>
    private static void GetReExpCompareResultCommands(MenuBuilder builder, IXRARIX.Entities.MEDICAL_REQUEST_ITEM mri)
    {
      Process matchProcess = new Process("ReExpMatch");
      builder.Add(ButtonDef.Create("Совпало", matchProcess), null, null);
      Process mismatchProcess = new Process("ReExpMismatch");
      builder.Add(ButtonDef.Create("Не cовпало", mismatchProcess), null, null);
    }

    /// <summary>
    /// The access decision rests entirely on Utils.TryClientModuleAccess; this method adds no
    /// checks of its own.
    /// </summary>
    public bool CheckModuleAccess()
    {
      return Utils.TryClientModuleAccess();
    }

    /// <summary>
    /// Asks ClientModulesProcessor whether a module keyed by the pair IXRARIX and
    /// MedicalExpertiseClientModule is loaded; being static, it can be called without an instance
    /// of this module.
    /// </summary>
    public static bool IsLoaded()
    {
      return ClientModulesProcessor.IsModuleLoaded(new ClientModuleKey("IXRARIX", "MedicalExpertiseClientModule"));
    }
  }
}
