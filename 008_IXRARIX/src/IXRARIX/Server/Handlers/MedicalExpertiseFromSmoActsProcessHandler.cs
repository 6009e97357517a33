/*
 * Builds a new re-expertise selection (a MEDICAL_EXPERTISE) from SMO acts in two steps.
 * "NewSelectionMain" turns a list of main-act IDs into the IDs of the acts that reference them,
 * then adds a child process carrying those act IDs. "NewSelection" takes act IDs and checks the
 * chosen folder and the error record coded "426". It loads the acts not yet tied to an expertise
 * and groups every act item under one expertise schet per SCHET and one expertise item per
 * accomplished case. It attaches one error per act item, then queues a save and replaces the
 * output with an information message box. Initialize must run first, because Prepare reads the
 * folder holder it captures.
 */
using GEst;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Processes;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions.Lexem;

namespace IXRARIX.Server.Handlers
{
  class MedicalExpertiseFromSmoActsProcessHandler : BaseHandler
  {
    /// <summary>
    /// Component info for the folder holder, resolved in Initialize and read in Prepare to reload
    /// the chosen folder.
    /// </summary>
    private ComponentInfo _medicalExpertiseFolderHolder;

    public override void Initialize(ComponentInfo info)
    {
      base.Initialize(info);

      _medicalExpertiseFolderHolder = info.Provider.GetComponentInfo(MedicalExpertiseFolderHolder.Key);
    }

    /// <summary>
    /// Adds the two process names that Prepare handles to the base keys.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
      var result = base.GetProcessKeys();
      result.Add(new ProcessKey("NewSelection"));
      result.Add(new ProcessKey("NewSelectionMain"));
      return result;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
      if (process.Name == "NewSelectionMain" && process.Object is List<Guid> actIDs)
      {
        // Selects the IDs of acts whose main-act link is in the given list, so each row holds a
        // single act ID.
        var query = new QueryValue(SMO_ACT._Entity, (SMO_ACT.sipMainSmoAct).In(new ConstOperand(actIDs.ToArray()))) { Value = new Path(SMO_ACT.siaSmoActID) };

        var result = query.Run();

        // Non-Guid values in the first column are dropped, so an empty match passes an empty list
        // on.
        var schetZapIDs = result.Select(r => r[0]).OfType<Guid>().ToList();

        process.Add(MedicalExpertiseFromSmoActsProcess.Create(schetZapIDs, null, null));

      }
      else if (process.Name == "NewSelection" && process.Object is List<Guid> schetZapIDs2)
      {
        const string processName = "Создание отбора на экспертизу из Акта СМО";

        var folder = (MEDICAL_EXPERTISE_FOLDER)process.GetParameter("MedicalExpertiseFolderParam")
          ?? throw new ClientInformationException("Не выбрана папка экспертизы", processName);

        var holder = _medicalExpertiseFolderHolder.Get<MedicalExpertiseFolderHolder>();

        // The folder is reloaded through the holder with these two attributes, because the
        // parameter object may not carry current values for them.
        var deepPaths = new PathsCollection(MEDICAL_EXPERTISE_FOLDER.siaIsActive, MEDICAL_EXPERTISE_FOLDER.sichFolderType);
        // An ID that is unknown to the holder yields null, which the next check rejects together
        // with an inactive folder.
        var f = holder[folder.MedExpFolderId.Value]?.GetTheSame(deepPaths);

        if (f == null || !f.IsActive.Value)
        {
          throw new ClientInformationException("Выбрана неактивная папка экспертизы", processName);
        }
        // Folders whose type is 0 are refused, so only folders with a non-zero type take
        // re-expertise selections.
        if (f.FolderType.Value == 0)
        {
          throw new ClientInformationException("Выбранная папка экспертизы не является папкой для реэкспертизы", processName);
        }

        var e426 = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError("426")
          ?? throw new ClientInformationException("Не найдена ошибка экспертизы (EXPERTISE_ERROR) с кодом 426. Отбор не создан.", processName);

        Criteria criteria = new Criteria();
        criteria.Add(SMO_ACT.siaSmoActID.In(new ConstOperand(schetZapIDs2)));
        // Only acts with no linked expertise are loaded, so acts already in a selection are
        // skipped.
        criteria.Add(SMO_ACT.sipMedicalExpertise.Equality(new ConstOperand(null)));

        // These paths reach each item's SCHET through an OMS case or an accomplished case, plus
        // the accomplished case's case list, all of which the loop below walks.
        var p = new PathsCollection
        {
          new Path(SMO_ACT.sicSmoActItems, SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
          new Path(SMO_ACT.sicSmoActItems, SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet),
          new Path(SMO_ACT.sicSmoActItems, SMO_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs),
          new Path(SMO_ACT.sicSmoActItems, SMO_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet)
        };

        var query = new Query(SMO_ACT._Entity, criteria) { ReturnAttributes = p };

        var r = query.Run();

        if(r.Count == 0)
        {
          throw new ClientInformationException("Не найдены акты СМО для которых не создан отбор. Новые отборы не созданы!", processName);
        }

        // The fallback uses the first row's apartment, which is safe only because the empty result
        // was rejected above.
        var me = process.GetParameter("MedicalExpertiseObjectParam") as MEDICAL_EXPERTISE
          ?? MEDICAL_EXPERTISE.GetInstance(true, r.First().Apartment);

        if(!me.IsNew)
        {
          throw new ClientInformationException("Объект экспертизы, переданный для сохранения должен быть новым", processName);
        }
        
        me.GeneratedBy.Value = 2;
        me.MedicalExpertiseFolder = f;
        me.IsReexpertise.Value = true;

        // Keyed by the SCHET primary key string, so items from different acts that share a SCHET
        // go under one expertise schet.
        var dictPkSchetMES = new Dictionary<string, MEDICAL_EXPERTISE_SCHET>();

        foreach (SMO_ACT act in r)
        {
          me.SmoActs.AddChild(act);

          foreach (var o in act.SmoActItems)
          {
            var item = (SMO_ACT_ITEM)o;
            MEDICAL_EXPERTISE_ITEM mei;

            // A direct accomplished-case link takes precedence. Otherwise the accomplished case
            // and SCHET are reached through the item's OMS case.
            if (item.SchetSluchAccomplished != null)
            {
              mei = GetMedicalExpertiseItem(dictPkSchetMES, item.SchetSluchAccomplished, item.SchetSluchAccomplished.SchetZap.Schet, me);
            }
            else
            {
              mei = GetMedicalExpertiseItem(dictPkSchetMES, item.OmsSchetSluch.SchetSluchAccomplished, item.OmsSchetSluch.SchetZap.Schet, me);
            }

            mei.MedicalExpertise = me;
            mei.SmoActItem = item.GetTheSame();

            // Each act item adds exactly one error, even when several items share one expertise
            // item.
            var medItemError = (MEDICAL_EXPERTISE_ERROR)mei.MedicalExpertiseErrors.AddNewChild();

            // The error's case comes from the OMS case if there is one, else the first case of the
            // accomplished case. If neither exists, it stays unset.
            if (item.OmsSchetSluch != null)
            {
              medItemError.SchetSluch = item.OmsSchetSluch;
            }
            else if (mei.SchetSluchAccomplished.SchetSluchs.Count > 0)
            {
              medItemError.SchetSluch = (SCHET_SLUCH)mei.SchetSluchAccomplished.SchetSluchs[0];
            }

            medItemError.MedicalExpertise = me;
            medItemError.IsTaking.Value = true;
            medItemError.Descr.Value = "ReExpertise";
            medItemError.ExpertiseError = e426;
          }
        }

        // The save runs as a child process, and the output for this process becomes the client
        // message box.
        process.Add(SaveProcess.Create(me));
        processOutput[process] = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo { Buttons = MessageBoxButtons.OK, Caption = processName, Icon = MessageBoxIcon.Information, Text = "Новые отборы созданы" });

      }
    }

    /// <summary>
    /// Finds or creates the expertise schet for the SCHET, then the item for the accomplished case
    /// inside it. For example, two act items on the same accomplished case and SCHET return the
    /// same item, so it collects two errors.
    /// </summary>
    private MEDICAL_EXPERTISE_ITEM GetMedicalExpertiseItem(Dictionary<string, MEDICAL_EXPERTISE_SCHET> dictPkSchetMES, SCHET_SLUCH_ACCOMPLISHED ssa, SCHET schet, MEDICAL_EXPERTISE me)
    {
      MEDICAL_EXPERTISE_ITEM result;
      if (!dictPkSchetMES.TryGetValue(schet.PrimaryKeyAsString, out var mes))
      {
        mes = (MEDICAL_EXPERTISE_SCHET)me.MedicalExpertiseSchets.AddNewChild();
        mes.Schet = schet;
        dictPkSchetMES.Add(schet.PrimaryKeyAsString, mes);
      }
      
      if(mes.MedicalExpertiseItems.GetSuchObject(ssa, new Path(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished)) is MEDICAL_EXPERTISE_ITEM res1)
      {
        result = res1;
      }
      else
      {
        result = (MEDICAL_EXPERTISE_ITEM)mes.MedicalExpertiseItems.AddNewChild();
        result.SchetSluchAccomplished = ssa;
      }

      return result;
    }
  }
}
