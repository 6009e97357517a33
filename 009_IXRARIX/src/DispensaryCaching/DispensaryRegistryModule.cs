/*
 * Sets a static flag that IsEnabled reports on any initialization, and, only when the region code
 * reached from the first handler through its module and owner equals a fixed code, swaps two
 * entries between reference-book menu folders. Each folder is cleaned using its own found entry's
 * record id, and then each entry is added to the other folder. HandleEvent does nothing.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Common.Constants;
using RaldaVia.Entities.Logic;
using RaldaVia.Expressions;
using RaldaVia.Entities.ObjectModel;
using RaldaVia.Entities.Behaviors;
using IXRARIX.Entities;
using RaldaVia.Interfaces.Client;
using IXRARIX.Common;
using System.Windows;
using System.Windows.Threading;
using STUTablet.TabletServices;
using RaldaVia.Client.Commands;


namespace DispensaryCaching
 {
  internal class DispensaryRegistryModule : ClientModuleBase, IClientModule2
   {
    /// <summary>
    /// Static, so every instance shares it; it is set to true even when the region check fails, and
    /// no shown code resets it.
    /// </summary>
    static bool isEnabled  = false;

    public override void	InitializeModule(MenuNode	directory,	Hashtable	settings)
     {
      isEnabled = true;
      if	(AppServices.DataValueComparer.AreEqual(AppServices.RegionInfo.GetCode(AppServices.OwnerInfo.GetRegion(AppServices.ModuleInfo.GetOwner(AppServices.HandlerInfo.GetModule(FolderIndex.Handlers.GetValues()[0])))), "50"))	
       {
	MenuNode spr = directory.ChildOfName("Справочники");	
	MenuNode nsi = spr.ChildOfName("Нормативные справочники");	
	MenuNode nsi_local = spr.ChildOfName("Региональные справочники").ChildOfName("НСИ");	
	IMenuEntry kv1 = DispObject.GetChildByName(nsi, "");	
	IMenuEntry kv2 = DispObject.GetChildByName(nsi_local, "");	
	// The swap happens only when both entries are found; if either is missing, neither folder
	// changes.
	if (kv1 != null && kv2 != null)
	 {
	  DispObject.CleanFolder(nsi, kv1.RecordId);
	  DispObject.CleanFolder(nsi_local, kv2.RecordId);
	  // Cross-adding happens after both cleanups, so each folder receives the entry found in the
	  // other.
	  nsi.Add(kv2);
	  nsi_local.Add(kv1);
	 }	
       }
     }

    public static bool IsEnabled() { return isEnabled; }

    public void HandleEvent(MenuNode directory, BusinessObject cr, string form_type, ActionContext param)
     {
     }
    }
 }
