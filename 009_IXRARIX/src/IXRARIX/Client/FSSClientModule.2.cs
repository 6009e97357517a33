/*
 * Wires FSS data into the client. RegisterModels places an IES.FSS_FILE entry under an import
 * root. RegisterProcesses declares the process names for IES.FSS_FILE and IES.FSS_SLUCH,
 * OnCommandsRequest offers the matching commands, and OnServerExecuteProcess dispatches on the
 * process name and does the work here. The strings "OpenFss", "CloseFss" and "SetFss" link these
 * methods, so a command only reaches its branch if its name appears in the registration list and
 * in the dispatch chain. Opening a new file imports an XML file from disk through
 * ImportOuterInfoProcess.LoadFss, and opening a case lets the user bind it to a SCHET_SLUCH.
 */
namespace IXRARIX.Client
{
  using GEst;
  using GEst.Expression;
  using GEst.Types;
  using RaldaVia.Common;
  using IXRARIX.Entities;
  using GEst.Commands;
  using GEst.Types.Map;
  using RaldaVia.Client;
  using GEst.Client;
  using System.Windows.Forms;
  using System.IO;
  using GEst.Data;
  using GEst.Client.DataAccess;
  using GEst.Client.ClientModules;
  using GEst.Client.IFaces;
  using GEst.ClientServer;
  using System.Collections;
  using System.Collections.Generic;
  using GEst.Client.Commands;
  using GEst.Client.Configuration;
  using IXRARIX.Client.Properties;
  using GEst.Client.UI;
  using GEst.Client.UI.Find;
  using GEst.Commands.Filter;
  using GEst.Commands.Group;
  using GEst.Datasource;
  using GEst.Expression.Context;
  using GEst.Lookup;
  using GEst.Types.Constraint;
  using IES.Expressions;
  using IXRARIX.Processes;
  using RaldaVia.Commands;
  using RaldaVia.Commands.Filter;
  using RaldaVia.Commands.Filter.Predefined;
  using RaldaVia.Datasource;
  using RaldaVia.Expressions;
  using RaldaVia.Expressions.Functions;
  using RaldaVia.Processes;
  using GEst.Client.Configuration.CommandPlacement;
  using RaldaVia.Entities;
  using GEst.Client.UI.Controls.UserControls;
  using GEst.Client.UI.Controls.Toolstrip;
  using GEst.Commands.Edit;
  using GEst.Client.ClientServerExchange;
  using GEst.Client.UI.Controls;
  using GEst.Client.UI.Controls.Lookup;
  using GEst.Client.Messaging;
  using GEst.Client.ClientCommands;
  using GEst.Client.Macro;
  using GEst.Indy.Messaging;
  
  
  class FSSClientModule : ClientModuleBase, IClientModule
  {
    
    /// <summary>
    /// Looks up the root command collection by its caption and adds a form-opening command built
    /// from the FSS_FILE model; IsRoot is false here, unlike the job and policy-task entries, which
    /// are added with IsRoot true.
    /// </summary>
    public override void RegisterModels(CommandCollection commands, System.Collections.Hashtable features)
    {
      CommandCollection commandsCi = commands.GeRootCommand("Импорт");
      BranchCommandBuilder model100 = new BranchCommandBuilder();
      model100.Caption = "Данные от ФСС";
      model100.Type = "IES.FSS_FILE";
      model100.Context = Context;
      model100.EntityReferencePrototypeCaption = "COLOR_TYPE";
      model100.IsRoot = false;
      model100.OpenTabInNewWindow = false;
      commandsCi.Add(WeltelinClientModule.OpenFormCommand(CommandFactory.CreateFromModel(model100)));
    }
    
    public override System.Collections.Generic.List<ProcessTypeRegistration> RegisterProcesses()
    {
      // Starts from the base registrations and appends to them; each entry pairs a process name
      // with an entity type, and COMMAND_OPEN_FORM is registered for both FSS types, so the open
      // branch below can receive either.
      List<ProcessTypeRegistration> result = base.RegisterProcesses();
      result.Add(new ProcessTypeRegistration("COMMAND_OPEN_FORM", "IES.FSS_FILE"));
      result.Add(new ProcessTypeRegistration("COMMAND_OPEN_FORM", "IES.FSS_SLUCH"));
      result.Add(new ProcessTypeRegistration("OpenFss", "IES.FSS_FILE"));
      result.Add(new ProcessTypeRegistration("CloseFss", "IES.FSS_FILE"));
      result.Add(new ProcessTypeRegistration("SetFss", "IES.FSS_SLUCH"));
      return result;
    }
    
    public override void OnServerExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
    {
      process.GetParameter("Context");
      // context stays null when the process object is not an entity; only the COMMAND_OPEN_FORM
      // branch tests it for null.
      GEst.Entities.Entity context = null;
      if ((process.Object is GEst.Entities.Entity))
      {
        context = ((GEst.Entities.Entity)(process.Object));
      }
      string s = process.Name;
      if ((s == "COMMAND_OPEN_FORM"))
      {
        // form is assigned only for an existing FSS_FILE; it stays null for new files and for
        // FSS_SLUCH, so the nested form-opening process at the end of this branch is added in that
        // one case only.
        GEst.UI.Common.IForm form = null;
        if ((context != null))
        {
          string t = context.EntityType().Type;
          if ((t == "IES.FSS_FILE"))
          {
            // When IsNew is true no form is opened; instead the user picks a file from disk, and
            // that file is imported.
            if (((IXRARIX.Entities.FSS_FILE)(context)).IsNew())
            {
              OpenFileDialog dialog = new OpenFileDialog();
              dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
              // On cancel nothing is imported, and since form is still null, no form opens either.
              if ((dialog.ShowDialog() == DialogResult.OK))
              {
                // The import works on a freshly created FSS_FILE, not on context; Content holds
                // the raw file bytes and Name holds only the file name, e.g. picking C:\in\a.xml
                // stores "a.xml".
                IXRARIX.Entities.FSS_FILE f = ((IXRARIX.Entities.FSS_FILE)(GEst.Entities.Entity.EntityByType("IES.FSS_FILE", true)));
                f.Content.Value = File.ReadAllBytes(dialog.FileName);
                f.Name.Value = Path.GetFileName(dialog.FileName);
                IXRARIX.Processes.ImportOuterInfoProcess.LoadFss(f);
              }
            }
            else
            {
              form = new FssFileForm();
            }
          }
          else
          {
            if ((t == "IES.FSS_SLUCH"))
            {
              IXRARIX.Entities.FSS_SLUCH fs = ((IXRARIX.Entities.FSS_SLUCH)(context));
              // The potential-case collection and the SchetSluch → SchetZap → Schet path are named
              // with Load before Reload, so FssPotentialSluchs.Count and SchetSluch below are read
              // after the reload.
              fs.Load(IXRARIX.Entities.FSS_SLUCH.sicFssPotentialSluchs);
              fs.Load(new GEst.Expression.Path(IXRARIX.Entities.FSS_SLUCH.sipSchetSluch, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
              fs.Reload();
              // chosen records whether the picker was shown; when it was, the later Yes/No prompt
              // about opening the linked case is skipped.
              bool chosen = false;
              if ((fs.FssPotentialSluchs.Count > 0))
              {
                // With no linked case the picker opens at once; with one already linked the user
                // must answer Yes first, and the short-circuit || shows the message box only when
                // SchetSluch is set.
                if (((fs.SchetSluch == null) 
                      || (MessageBox.Show("У этой записи есть точно определенный случай лечения, хотите изменить его?", 
                        "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)))
                {
                  chosen = true;
                  BranchCommandBuilder request12 = new BranchCommandBuilder();
                  request12.Type = "IES.FSS_POTENTIAL_SLUCH";
                  request12.ReturnMultiChoice = true;
                  request12.Caption = "Наиболее вероятные случаи";
                  // The picker lists only FSS_POTENTIAL_SLUCH rows whose FssSluch equals this fs.
                  GEst.Types.Map.LookupExpression.LookupConstraint constraint = new GEst.Types.Map.LookupExpression.LookupConstraint(
                      new GEst.Expression.Path(IXRARIX.Entities.FSS_POTENTIAL_SLUCH.sipFssSluch), new GEst.Types.Map.EntityConstantExpression(fs, null));
                  request12.ConstraintSearchOptions = constraint;
                  IXRARIX.Entities.FSS_POTENTIAL_SLUCH potSluch = ((IXRARIX.Entities.FSS_POTENTIAL_SLUCH)(CommandExecutor.ExecuteCommand(request12)));
                  // A null result leaves fs unchanged.
                  if ((potSluch != null))
                  {
                    // Loading SchetSluch and its SchetZap → Policy path before Reload lets both
                    // the case and its policy be read from the candidate; fs then takes clones of
                    // both and is flagged with SetDirty.
                    potSluch.Load(IXRARIX.Entities.FSS_POTENTIAL_SLUCH.sipSchetSluch);
                    potSluch.Load(new GEst.Expression.Path(IXRARIX.Entities.FSS_POTENTIAL_SLUCH.sipSchetSluch, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipPolicy));
                    potSluch.Reload();
                    fs.SchetSluch = ((IXRARIX.Entities.SCHET_SLUCH)(potSluch.SchetSluch.Clone()));
                    fs.InsuredPolicy = ((IXRARIX.Entities.INSURED_POLICY)(potSluch.SchetSluch.SchetZap.Policy.Clone()));
                    fs.SetDirty();
                  }
                }
              }
              // Runs when the picker was not shown (no candidates, or the user declined) and a
              // case is linked; on Yes, a request to open a clone of that case is added to the
              // process.
              if ((!chosen 
                    && (fs.SchetSluch != null) 
                    && (MessageBox.Show("Открыть счет в котором находится этот случай?", "Информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)))
              {
                process.Add(CommandExecuteRequest.Create(fs.SchetSluch.Clone()));
              }
            }
          }
        }
        // Only the existing-FSS_FILE path sets form; the form gets context as its data and is
        // returned as a nested COMMAND_OPEN_FORM process.
        if ((form != null))
        {
          form.Data = context;
          process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
        }
        // Every path through the open branch ends here with SendOnServer set to false.
        process.SendOnServer = false;
        return;
      }
      if ((s == "OpenFss"))
      {
        // OpenFss and CloseFss both store a clone of the current user and today's date (time of
        // day dropped) in CloseDate; they differ in the status they set, and only CloseFss also
        // clears SendOnServer.
        IXRARIX.Entities.FSS_FILE f = ((IXRARIX.Entities.FSS_FILE)(context));
        f.Users = ((IXRARIX.Entities.USERS)(IXRARIX.Entities.LocalConfiguration.CurrentUser.Clone()));
        f.CloseDate.Value = IXRARIX.Entities.LocalConfiguration.GetDateTime().Date;
        f.Status.Value = FssStatus.Open;
        f.SetDirty();
        return;
      }
      if ((s == "CloseFss"))
      {
        IXRARIX.Entities.FSS_FILE f = ((IXRARIX.Entities.FSS_FILE)(context));
        f.Users = ((IXRARIX.Entities.USERS)(IXRARIX.Entities.LocalConfiguration.CurrentUser.Clone()));
        f.CloseDate.Value = IXRARIX.Entities.LocalConfiguration.GetDateTime().Date;
        f.Status.Value = FssStatus.Close;
        f.SetDirty();
        process.SendOnServer = false;
        return;
      }
      if ((s == "SetFss"))
      {
        IXRARIX.Entities.FSS_SLUCH fs = ((IXRARIX.Entities.FSS_SLUCH)(context));
        fs.Load(IXRARIX.Entities.FSS_SLUCH.sicFssPotentialSluchs);
        fs.Load(new GEst.Expression.Path(IXRARIX.Entities.FSS_SLUCH.sipSchetSluch, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
        fs.Reload();
        // The user picks a SCHET_SLUCH from a search limited by DATE_2; if one is returned, a
        // clone becomes fs.SchetSluch and fs is flagged dirty, otherwise fs is left as it was.
        BranchCommandBuilder request = new BranchCommandBuilder();
        request.Type = "IES.SCHET_SLUCH";
        request.ReturnMultiChoice = true;
        request.Caption = "Укажите случай лечения";
        // The cutoff is the current date minus 30 days, compared with GreaterOrEqual: a case whose
        // DATE_2 is exactly 30 days back is listed, one 31 days back is not. It is set as
        // SearchConstraint, while the potential-case picker uses ConstraintSearchOptions.
        GEst.Types.Map.LookupExpression.LookupConstraint constraint = new GEst.Types.Map.LookupExpression.LookupConstraint(new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.siaDATE_2), 
            new GEst.Types.Map.ConstantExpression(IXRARIX.Entities.LocalConfiguration.GetDateTime().Date.AddDays(-30)), GEst.Types.Map.BinaryOperator.GreaterOrEqual);
        request.SearchConstraint = constraint;
        IXRARIX.Entities.SCHET_SLUCH schetSluch = ((IXRARIX.Entities.SCHET_SLUCH)(CommandExecutor.ExecuteCommand(request)));
        if ((schetSluch != null))
        {
          fs.SchetSluch = ((IXRARIX.Entities.SCHET_SLUCH)(schetSluch.Clone()));
          fs.SetDirty();
        }
        process.SendOnServer = false;
        return;
      }
    }
    
    /// <summary>
    /// Model requests get both Open and Close commands, requests for a concrete FSS_FILE get only
    /// one of them, chosen by Status, and FSS_SLUCH gets the manual-case command with no icon.
    /// </summary>
    public void OnCommandsRequest(CommandCollection collection, GEst.Entities.Entity bo, string context, GEst.Client.ClientModules.RequestType requestType)
    {
      if ((bo is IXRARIX.Entities.FSS_FILE))
      {
        if ((requestType == GEst.Client.ClientModules.RequestType.Model))
        {
          collection.AddCommand(CommandFactory.Create("Открыть", "OpenFss"), "IES.Client", "IES.Client.Resources.unlock.ico");
          collection.AddCommand(CommandFactory.Create("Закрыть ФСС", "CloseFss"), "IES.Client", "IES.Client.Resources.lock.ico");
        }
        else
        {
          // A Status value of 0 offers only CloseFss; any other value offers only OpenFss.
          if ((((IXRARIX.Entities.FSS_FILE)(bo)).Status.GetValue() == 0))
          {
            collection.AddCommand(CommandFactory.Create("Закрыть ФСС", "CloseFss"), "IES.Client", "IES.Client.Resources.lock.ico");
          }
          else
          {
            collection.AddCommand(CommandFactory.Create("Открыть", "OpenFss"), "IES.Client", "IES.Client.Resources.unlock.ico");
          }
        }
      }
      else
      {
        if ((bo is IXRARIX.Entities.FSS_SLUCH))
        {
          collection.AddCommand(CommandFactory.Create("Указать случай вручную", "SetFss"), null, null);
        }
      }
    }
  }
}
