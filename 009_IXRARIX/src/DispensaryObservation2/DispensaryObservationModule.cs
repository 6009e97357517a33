/*
 * Builds the dispensary observation menu when the module initializes. A shared OR filter accepts
 * records matching either of two conditions tied to the CURRENT_INSURANCE parameter. An "all"
 * entry uses that filter, and each distinct program found in the data gets one entry plus four
 * year-of-care entries. An unidentified entry uses only the first condition. Commands come from
 * the operation registry, and HandleEvent does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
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
using System.Diagnostics;
using System.Windows.Threading;
using STUTablet.TabletServices;
using RaldaVia.Client.Commands;
using ParameterFactory;
using OperationModels;


namespace DispensaryObservation2
 {
  internal class DispensaryObservationModule : ClientModuleBase, IClientModule2
   {
    public static bool IsModuleAvailable()	{ return AppServices.ModuleLicensing.IsAllowed(new ModuleKey("IES", "DispDirectClientModule"));	}

    public override void InitializeModule(MenuNode directory, Hashtable settings)
     {
      // With Or, a record passes if either ffolder or comp2 matches.
      FilterGroup	dispfolder	= new FilterGroup(FilterOperation.Or);	
      FilterGroup	ffolder	= new FilterGroup();	
      SubQuery rel3 = new SubQuery();
      rel3.MaxRows = 1;
      rel3.EntityName = "IES.COMPANY";
      rel3.Field = new AccessList(edu_COMPANY.ChappId);
      // The subquery yields the id of at most one company whose insurance code equals the
      // CURRENT_INSURANCE parameter, linked below to an IES.F001_TFOMS query.
      rel3.Condition = new Criterion(new AccessList(edu_COMPANY.F_INSURANCE_CODE), new ParameterValue(new ObjectReference("CURRENT_INSURANCE")));	
      ffolder.Add(new Criterion(rel3, new EntityQuery("IES.F001_TFOMS", null, null), true));	
      dispfolder.Add(ffolder);	

      FilterGroup comp2 = new FilterGroup();
      SubQuery rel5 = new SubQuery();
      rel5.MaxRows = 1;
      rel5.EntityName = "IES.COMPANY";
      // The path runs from the company to its TFOMS object and then to that object's code.
      rel5.Field = new AccessList(new AccessRightItem[] { edu_COMPANY.F_TFOMS_OBJ, edu_TFOMS.F_CODE });
      rel5.Condition = new Criterion(new AccessList(edu_COMPANY.F_INSURANCE_CODE), new ParameterValue(new ObjectReference("CURRENT_INSURANCE")));
      // Matches records whose path from insured to policy to TFOMS code equals the current
      // insurance company's TFOMS code.
      comp2.Add(new Criterion(new AccessList(new AccessRightItem[] { edu_DISP_DIRECT.F_INSURED_OBJ, InsuredContact.F_POLICY_OBJ, edu_POLICY.F_TFOMS_OBJ, edu_TFOMS.F_CODE }), rel5));	
      dispfolder.Add(comp2);	

      MenuNode program_directory = directory.ChildOfName("Диспансерное наблюдение");	

      MenuEntry launch_folder = new MenuEntry();	
      launch_folder.Name = "Все";	
      launch_folder.EntityCode = "IES.DISP_DIRECT";
      launch_folder.Role = "operator";
      launch_folder.IsActive = true;	
      launch_folder.Filter = dispfolder;
      program_directory.Add(AccessManager.Secure(MenuItemFactory.Create(launch_folder)));

      // Grouping by program gives one row per distinct program, and row element 0 holds the
      // program value.
      SubQuery sel_query4 =  new SubQuery();
      sel_query4.EntityName = "IES.DISP_DIRECT";
      sel_query4.Field = new AccessList(edu_DISP_DIRECT.F_PROGRAM_OBJ);
      sel_query4.AddGroupBy(new AccessList(edu_DISP_DIRECT.F_PROGRAM_OBJ));

      foreach (object[] s in DispObject.GetListOfDispDirect(sel_query4))
       {
	// Rows with no program are skipped, so those records are reachable only through the "all"
	// entry or the unidentified entry.
	if (s[0] != null)
	 {
	  MenuEntry	fitem14=new	MenuEntry();	
	  fitem14.Name = DispObject.GetDescriptionByUid(s[0]);
	  fitem14.EntityCode = "IES.DISP_DIRECT";
	  fitem14.Role = "operator";
	  fitem14.IsActive = true;	
	  FilterGroup	fig=new	FilterGroup();	
	  // ItemFilter narrows the entry to this program and to records whose insured matches
	  // IES.INSURED, while Filter keeps the shared insurance condition.
	  fig.Add(new Criterion(new AccessList(edu_DISP_DIRECT.F_PROGRAM_OBJ), new BoolValue(s[0])));
	  fig.Add(new Criterion(new AccessList(edu_DISP_DIRECT.F_INSURED_OBJ), new EntityQuery("IES.INSURED", null, null), true));
	  fitem14.ItemFilter = fig;
	  fitem14.Filter = dispfolder;

	  program_directory.Add(AccessManager.Secure(MenuItemFactory.Create(fitem14)));
  	  // The bounds are inclusive, so each program gets four entries, for years 1, 2, 3 and 4.
  	  for (int i = 1; i <= 4; i++)
	   {
    	    // The path joins the top folder name to the program description, which is the same
    	    // text used as the name of the entry added above.
    	    MenuNode cj = directory.ChildOfName("Диспансерное наблюдение/"	+ DispObject.GetDescriptionByUid(s[0]));

	    MenuEntry	fitem5=new	MenuEntry();	
	    // The entry name is just the year number, for example "3" when i is 3.
	    fitem5.Name = i.ToString() + "";	
	    fitem5.EntityCode = "IES.DISP_DIRECT";
	    fitem5.Role = "operator";
	    fitem5.IsActive = true;	
	    FilterGroup	fig1=new	FilterGroup();	
	    fig1.Add(new Criterion(new AccessList(edu_DISP_DIRECT.F_PROGRAM_OBJ), new BoolValue(s[0])));
	    // Adds the year to the program filter, so the entry for i = 2 keeps only records with year
	    // of care 2.
	    fig1.Add(new Criterion(new AccessList(edu_DISP_DIRECT.F_YEAR_OF_CARE), new BoolValue((object)i)));
	    fig1.Add(new Criterion(new AccessList(edu_DISP_DIRECT.F_INSURED_OBJ), new EntityQuery("IES.INSURED", null, null), true));
	    fitem5.ItemFilter = fig1;
	    fitem5.Filter = dispfolder;
	    cj.Add(AccessManager.Secure(MenuItemFactory.Create(fitem5)));
 	   }
        }
      }

      // The group has a single member, so it repeats only the first insurance condition and omits
      // the TFOMS code comparison.
      FilterGroup	unid_folder	= new FilterGroup(FilterOperation.Or);
      FilterGroup	unid_group	= new FilterGroup();
      SubQuery relc	= new SubQuery();
      relc.MaxRows = 1;
      relc.EntityName = "IES.COMPANY";
      relc.Field = new AccessList(edu_COMPANY.ChappId);
      relc.Condition = new Criterion(new AccessList(edu_COMPANY.F_INSURANCE_CODE), new ParameterValue(new ObjectReference("CURRENT_INSURANCE")));	
      unid_group.Add(new Criterion(relc, new EntityQuery("IES.F001_TFOMS", null, null), true));	
      unid_folder.Add(unid_group);
      MenuEntry fitem4 = new MenuEntry();	
      fitem4.Name = "Не идентифицированные";	
      fitem4.EntityCode = "IES.DISP_DIRECT";
      fitem4.Role = "operator";
      fitem4.IsActive = true;	
      // With no ItemFilter, this entry is not limited to any program or to matched insured
      // records.
      fitem4.Filter	= unid_folder;		
      program_directory.Add(AccessManager.Secure(MenuItemFactory.Create(fitem4)));    

     }
    public override List<CommandBinding> GetItemDescriptors()	
     { return AppServices.OperationRegistry.GetCommands(this);	}
    public override void OnFormAction(Process e, ProcessOutput request)
     {
      e.DefinedVariableValue("Context");	
     }
    #region Help methods
    public void HandleEvent(MenuNode directory, BusinessObject item, string category, ActionContext prms)
     {
     }
    #endregion
   }
 }
