/*
 * Builds the client-side menus and command handlers for records whose class derives from
 * INSURED_RIGTH_PROTECT: complaints, consultations, propositions, gratitudes and statements, plus
 * their lookup and attachment records. DefineContextClasses builds a command tree. It has a
 * current group, an archive group and a group filtered on the INSURED_RIGTH_PROTECT_FILE variable.
 * GetProcessObjectTypes registers the process names handled here. DefineCommands decides which of
 * those names appear on a record. ProcessFromClient carries each one out on the client, and every
 * branch clears SendOnServer. The Close branch keeps the chosen date in its head process, so that
 * a later pass through the same process reuses the date instead of asking again.
 */
namespace IXRARIX.Client
{
  using GEst.Expression;
  using GEst.Utility;
  using IXRARIX.Entities;
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using RaldaVia.Client;
  using RaldaVia.Common;

  internal class InsuredRightsClientModule : ClientModuleBase, RaldaVia.Client.ICommandsDefiner
  {
    #region Properties
    /// <summary>
    /// Static, so other modules and this class can check it without an instance; the pair passed is
    /// the module name and this class name.
    /// </summary>
    public static bool IsLoaded
    {
      // This is true when the IXRARIX module with this class name has been loaded by the client
      // module processor.
      get { return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new System.Tuple<string, string>("IXRARIX", "InsuredRightsClientModule")); }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Fills the command collection once with a loader action and a group of context views, each
    /// view pairing a display name with an entity class, a context string and a filter expression.
    /// </summary>
    public override void DefineContextClasses(RaldaVia.Common.CommandCollection commands, Hashtable features)
    {
      // True whenever the features table has any non-null value under this key, so even a stored
      // false turns it on.
      ShowExpertiseResultsTab = features["ShowExpertiseResultsTab"] != null;

      // The action name ManualLoadIrp must match the process registered in GetProcessObjectTypes
      // and the case in ProcessFromClient, or the menu entry does nothing.
      commands.AddManagementCommand("Модуль реэкспертизы/Сервис/Загрузка").Add(new RaldaVia.Common.ManagementCommandAction("Загрузить файл обращений и жалоб граждан", "ManualLoadIrp"));
      var cg = commands.AddCommandGroup("Защита прав застрахованных");
      // The five top-level views share one compound filter: IsArchive equal to false, and the
      // protect-file path compared with the INSURED_RIGTH_PROTECT_FILE variable with a last
      // argument of false. Only this complaints view sets a preview control.
      cg.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Жалобы",
        ContextClass = IXRARIX.Entities.COMPLAINT.OClassName,
        Context = this.Context,
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        PreviewControlType = typeof(ComplaintIPreviewForm),
        Filter = new RaldaVia.Common.CompoundExpressionItem()
        {
          new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(false)),
          new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false)
        },
      });
      cg.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Консультации",
        ContextClass = IXRARIX.Entities.HANDLING.OClassName,
        Context = this.Context,
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.CompoundExpressionItem()
        {
          new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(false)),
          new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false)
        },
      });
      cg.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Предложения",
        ContextClass = IXRARIX.Entities.PROPOSITION.OClassName,
        Context = this.Context,
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.CompoundExpressionItem()
        {
          new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(false)),
          new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false)
        },
      });
      cg.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Благодарности",
        ContextClass = IXRARIX.Entities.GRATITUDE.OClassName,
        Context = this.Context,
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.CompoundExpressionItem()
        {
          new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(false)),
          new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false)
        },
      });
      cg.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Заявления",
        ContextClass = IXRARIX.Entities.STATEMENT.OClassName,
        Context = this.Context,
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.CompoundExpressionItem()
        {
          new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(false)),
          new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false)
        },
      });
      // The archive views use the fixed context "operator_archive" and filter only on IsArchive
      // being true. This group has four views; gratitudes have no archive view here.
      var cga = cg.AddCommandGroup("Архив");
      cga.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Жалобы",
        ContextClass = IXRARIX.Entities.COMPLAINT.OClassName,
        Context = "operator_archive",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(true))
      });
      cga.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Консультации",
        ContextClass = IXRARIX.Entities.HANDLING.OClassName,
        Context = "operator_archive",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(true))
      });
      cga.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Предложения",
        ContextClass = IXRARIX.Entities.PROPOSITION.OClassName,
        Context = "operator_archive",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(true))
      });
      cga.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Заявления",
        ContextClass = IXRARIX.Entities.STATEMENT.OClassName,
        Context = "operator_archive",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive, new RVal(true))
      });
      // The views in this group drop the archive condition, so they show archived and current
      // records alike. They keep only the file-variable condition, with its last argument set to
      // true instead of false.
      var cgsm = cg.AddCommandGroup("СМО");
      cgsm.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Жалобы",
        ContextClass = IXRARIX.Entities.COMPLAINT.OClassName,
        Context = "operator_smo",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true)
      });
      cgsm.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Консультации",
        ContextClass = IXRARIX.Entities.HANDLING.OClassName,
        Context = "operator_smo",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true)
      });
      cgsm.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Предложения",
        ContextClass = IXRARIX.Entities.PROPOSITION.OClassName,
        Context = "operator_smo",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true)
      });
      cgsm.Add(new RaldaVia.Common.ManagementCommandContext()
      {
        Name = "Заявления",
        ContextClass = IXRARIX.Entities.STATEMENT.OClassName,
        Context = "operator_smo",
        HideEmptyTables = true,
        ColorField = "COLOR_TYPE",
        Filter = new RaldaVia.Common.ConditionExpressionItem(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new RaldaVia.Expressions.ExpressionVariable("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true)
      });
    }

    /// <summary>
    /// Extends the base list with (process name, object class) pairs. Each name added here needs a
    /// matching case in ProcessFromClient, and the Open, Close and archive names also need to be
    /// offered by DefineCommands.
    /// </summary>
    public override System.Collections.Generic.List<ProcessDescription> GetProcessObjectTypes()
    {
      var resultList = base.GetProcessObjectTypes();
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.INSURED_RIGTH_PROTECT"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_ITEM"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_ORGANIZATION"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.IRP_WAY"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.STATEMENT_REASON"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.HANDLING_REASON"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_REASON"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_INITIATOR"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.IRP_ORIGIN_ORGANIZATION"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.IRP_ATTACHMENT_DOC"));
      resultList.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IXRARIX.TREATMENT_TYPE"));

      resultList.Add(new ProcessDescription("DoArchive", "IXRARIX.INSURED_RIGTH_PROTECT"));
      resultList.Add(new ProcessDescription("UndoArchive", "IXRARIX.INSURED_RIGTH_PROTECT"));
      resultList.Add(new ProcessDescription("Open", "IXRARIX.INSURED_RIGTH_PROTECT"));
      resultList.Add(new ProcessDescription("Close", "IXRARIX.INSURED_RIGTH_PROTECT"));
      // A null class, because loading a file works without any selected record.
      resultList.Add(new ProcessDescription("ManualLoadIrp", null));
      return resultList;
    }

    /// <summary>
    /// Dispatches on the process name. Every handled case clears SendOnServer, so none of these
    /// processes goes on to the server from here. A name with no case leaves the process untouched.
    /// </summary>
    public override void ProcessFromClient(Process process, ProcessOutput processOutput)
    {
      switch (process.Name)
      {
        case "COMMAND_OPEN_FORM":
          {
            process.GetParameter("Context");
            // A direct cast, so an object that is not a BusinessObject throws InvalidCastException
            // before any form is chosen.
            var bo = (RaldaVia.Entities.BusinessObject)(process.Object);
            GEst.UI.Common.IForm form = null;
            // Chooses a form by the object's class name. A class with no case leaves form null, so
            // nothing opens, yet SendOnServer is still cleared below.
            switch (bo.Description.Name)
            {
              case COMPLAINT_ITEM.OClassName:
                form = new ComplaintItemForm();
                break;
              case COMPLAINT_ORGANIZATION.OClassName:
                form = new ComplaintOrganizationForm();
                break;
              case HANDLING.OClassName:
                form = new HandlingForm();
                break;
              case OTHER.OClassName:
                form = new OtherForm();
                break;
              case STATEMENT.OClassName:
                form = new StatementForm();
                break;
              case COMPLAINT.OClassName:
                form = new ComplaintForm();
                break;
              case PROPOSITION.OClassName:
                form = new PropositionForm();
                break;
              case GRATITUDE.OClassName:
                form = new GratitudeForm();
                break;

              case IRP_WAY.OClassName:
              case IRP_ORIGIN_ORGANIZATION.OClassName:
              case STATEMENT_REASON.OClassName:
              case HANDLING_REASON.OClassName:
              case COMPLAINT_REASON.OClassName:
              case COMPLAINT_INITIATOR.OClassName:
              case TREATMENT_TYPE.OClassName:
                form = new RaldaVia.Client.AutoDataForm();
                break;
              // Attachments open no form. The branch replaces the request so that only the Base64
              // content and the file name load from the server. It then decodes the content and
              // hands the bytes to the client file opener. A content value that is not valid
              // Base64 makes FromBase64String throw FormatException.
              case IXRARIX.Entities.IRP_ATTACHMENT_DOC.OClassName:
                // При нажатии на строку с вложением, открывать файл вложения

                bo.SetRequest(new RaldaVia.Entities.ObjectRequest());

                var doc = bo as IXRARIX.Entities.IRP_ATTACHMENT_DOC;
                doc.GetRequest().AddProperty(IXRARIX.Entities.IRP_ATTACHMENT_DOC.siaContentB64);
                doc.GetRequest().AddProperty(IXRARIX.Entities.IRP_ATTACHMENT_DOC.siaName);
                doc.LoadFromServer(false);

                byte[] bytes = System.Convert.FromBase64String(doc.ContentB64.Get());

                GEst.Client.ClientFile.OpenFileSimple(doc.Name.Get(), bytes);
                break;
            }

            // The chosen form travels as a nested COMMAND_OPEN_FORM process with the record as its
            // data and this module as its schema component.
            if (form != null)
            {
              form.Data = bo;
              form.SchemaComponent = this;
              process.Add(new Process("COMMAND_OPEN_FORM", form));
            }
            process.SendOnServer = false;
            break;
          }

        // Loads only the work status path before refreshing, then sets the archive flag. The
        // record is only marked as modified; nothing is saved in this branch.
        case "DoArchive":
          {
            // Unlike Open and Close, which skip other types, this direct cast throws for an object
            // that is not an INSURED_RIGTH_PROTECT.
            var irp = (IXRARIX.Entities.INSURED_RIGTH_PROTECT)process.Object;
            irp.SetRequest(new RaldaVia.Entities.ObjectRequest());
            irp.GetRequest().AddPath(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sichWorkStatus));
            irp.Refresh();
            irp.IsArchive.Set(true);
            irp.SetModified();
            process.SendOnServer = false;
            break;
          }
        // The mirror of DoArchive: it follows the same refresh steps and only clears the archive
        // flag.
        case "UndoArchive":
          {
            var irp = (IXRARIX.Entities.INSURED_RIGTH_PROTECT)process.Object;
            irp.SetRequest(new RaldaVia.Entities.ObjectRequest());
            irp.GetRequest().AddPath(new GEst.Expression.Path(IXRARIX.Entities.INSURED_RIGTH_PROTECT.sichWorkStatus));
            irp.Refresh();
            irp.IsArchive.Set(false);
            irp.SetModified();
            process.SendOnServer = false;
            break;
          }

        // Reopens a record. It locks the user closing date against editing and sets the work
        // status to id 0. The closing user is fetched from the server when a current user is
        // configured and cleared otherwise, and the modified flag is then refreshed.
        case "Open":
          {
            var irp = process.Object as IXRARIX.Entities.INSURED_RIGTH_PROTECT;
            if (irp != null)
            {
              irp.UserClosingDate.SetReadOnlyMode(true);
              irp.WorkStatus.SetValueById(0);
              if (IXRARIX.Entities.LocalConfiguration.CurrentUser != null)
              {
                irp.ClosingUser = RaldaVia.Client.ClientsClientsProcessor.GetObjectWithServer<IXRARIX.Entities.USERS>(IXRARIX.Entities.LocalConfiguration.CurrentUser, null);
              }
              else
              {
                irp.ClosingUser = null;
              }
              RaldaVia.Client.ClientUtils.UpdateModifiedFlag(irp);
            }
            process.SendOnServer = false;
            break;
          }
        // Closes a record in up to two passes that share one head process. On the first pass no
        // CloseDate parameter exists, so a dialog asks for the date and the result is stored in
        // the head process. A later pass finds the stored date and skips the dialog.
        case "Close":
          {
            var irp = process.Object as IXRARIX.Entities.INSURED_RIGTH_PROTECT; //Запись прав граждан
            if (irp != null)
            {
              if (IXRARIX.Entities.LocalConfiguration.CurrentUser != null)
              {
                //Если в параметрах задействован CloseDate, значит
                //обработка этой команды была прервана, и теперь продолжается
                //После путешествия пользователя по серверу
                DateTime? closeDate = process.GetHeadProcess().GetParameterValue("CloseDate") as DateTime?;
                // The date is missing either on a first pass or after an earlier cancelled dialog,
                // because a cancel stores null.
                if (!closeDate.HasValue)
                {
                  ChangeCloseDateForm form = new ChangeCloseDateForm();
                  if (form.ShowDialog() == DialogResult.OK)
                  {
                    closeDate = form.Date;
                  }
                  else
                  {
                    // On cancel the null is stored as well, and the closing fields below are left
                    // untouched.
                    closeDate = null;
                  }
                  process.GetHeadProcess().SetParameterValue("CloseDate", closeDate); //Сохраняем в процессе время закрытия для последующей обработки после путешествия пользователя на сервер
                }

                // With a date of, for example, the 5th chosen, the record gets that closing date,
                // the current user fetched from the server as closer, and work status id 1, the
                // counterpart of the id 0 set by Open.
                if (closeDate.HasValue)
                {
                  irp.UserClosingDate.Set(closeDate.Value);
                  irp.ClosingUser = RaldaVia.Client.ClientsClientsProcessor.GetObjectWithServer<IXRARIX.Entities.USERS>(IXRARIX.Entities.LocalConfiguration.CurrentUser, null);
                  irp.WorkStatus.SetValueById(1);
                  RaldaVia.Client.ClientUtils.UpdateModifiedFlag(irp);
                }
              }
              else
              {
                // With no current user configured, the record is left unchanged and only an error
                // box is shown.
                MessageBox.Show("Сбой в настройках системы, не установлен пользователь", "Ошибка");
              }
            }
            process.SendOnServer = false;
            break;
          }
        // Opens a file chooser limited to ZIP files and passes the selection to the shared loader.
        // The numeric and boolean arguments are passed through as they stand.
        case "ManualLoadIrp":
          {
            Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip", 0, 7, false, false, "Загрузка обращений и жалоб граждан", null);
            process.SendOnServer = false;
            break;
          }
      }
    }

    /// <summary>
    /// Adds commands only for INSURED_RIGTH_PROTECT records; any other object gets nothing from
    /// this method. Open-form is always added, and remove-from-schema only when the administration
    /// module is not loaded.
    /// </summary>
    public void DefineCommands(RaldaVia.Common.CommandCollection collection, RaldaVia.Entities.BusinessObject bo, string context, RaldaVia.Common.Process.RequestType requestType)
    {
      if (bo is IXRARIX.Entities.INSURED_RIGTH_PROTECT)
      {
        collection.Add(RaldaVia.Entities.BusinessObject.CommandOpenForm);

        if (!AdministrationClientModule.IsLoaded())
        {
          collection.Add(RaldaVia.Entities.BusinessObject.CommandRemoveFromSchema);
        }

        // With RequestType.NO, no record state is read, so the archive choice depends only on the
        // context name. Both Open and Close are offered.
        if (requestType == RaldaVia.Common.Process.RequestType.NO)
        {
          // For example, the context "operator_archive" set by the archive views contains
          // "archive" and yields UndoArchive; "operator_smo" yields DoArchive.
          if ((context != null) && context.Contains("archive"))
          {
            collection.AddRegular(new RaldaVia.Common.RegularCommand("Вернуть из архива", "UndoArchive"));
          }
          else
          {
            collection.AddRegular(new RaldaVia.Common.RegularCommand("В архив", "DoArchive"));
          }
          collection.AddRegular(new RaldaVia.Common.RegularCommand("Открыть", "Open"));
          // The label ends with a no-break space; the process name it triggers is still Close.
          collection.AddRegular(new RaldaVia.Common.RegularCommand("Закрыть\u00A0", "Close"));
        }
        else
        {
          // Here the record's own state decides. The archive flag chooses between UndoArchive and
          // DoArchive. A filled closing date offers Open only when the local admin module is
          // loaded; an empty one offers Close. A closed record without that module therefore gets
          // neither command.
          IXRARIX.Entities.INSURED_RIGTH_PROTECT irp = (IXRARIX.Entities.INSURED_RIGTH_PROTECT)bo;
          if (irp.IsArchive.Get())
          {
            collection.AddRegular(new RaldaVia.Common.RegularCommand("Вернуть из архива", "UndoArchive"));
          }
          else
          {
            collection.AddRegular(new RaldaVia.Common.RegularCommand("В архив", "DoArchive"));
          }

          if (irp.UserClosingDate.IsFull() && LocalAdminClientModule.IsLoaded)
          {
            collection.AddRegular(new RaldaVia.Common.RegularCommand("Открыть", "Open"));
          }
          else if (!irp.UserClosingDate.IsFull())
          {
            collection.AddRegular(new RaldaVia.Common.RegularCommand("Закрыть\u00A0", "Close"));
          }
        }
      }
    }
    #endregion Public Methods
  }
}
