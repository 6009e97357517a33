/*
 * Assigns a chosen main deny reason, plus any extra selected reasons, to a batch of medical
 * request items or subitems. SetDenyReasonProcess declares its parameters and the two tables it
 * updates. Execute resolves the reasons, builds a DiagramContext of attributes and paths to load
 * with the rows, and loads the rows for update. It then processes each item: it clears the item's
 * errors and costs, checks its expertise type and applies the reasons. The nested classes supply
 * the delegates used by the LINQ calls: DenyReasonSelectors holds no per-call data, while
 * DenyReasonFilter and ErrorFilter carry the main reason and the current item that their
 * predicates compare against.
 */
namespace DenyReasons.Processes
{
   public partial class SetDenyReasonProcess : ProcessBase
   {
      /// <summary>
      /// Takes the registry's parameter list and adds one binding named after this process whose
      /// value is null.
      /// </summary>
      public override System.Collections.Generic.List<ProcessBinding> GetRequiredParameters()
      {
         System.Collections.Generic.List<ProcessBinding> bindings = MedicalServices.HandlerRegistry.GetRequiredParameters(this);
         bindings.Add(new ProcessBinding("SetDenyReasonProcess", (string)null));
         return bindings;
      }

      /// <summary>
      /// Adds to the registry's targets KERNEL_UPDATE bindings for the item and subitem tables.
      /// These are the two tables Execute can load with ForUpdate set, depending on the kind of the
      /// first input object.
      /// </summary>
      public override System.Collections.Generic.List<ProcessBinding> GetUpdateTargets()
      {
         System.Collections.Generic.List<ProcessBinding> bindings = MedicalServices.HandlerRegistry.GetUpdateTargets(this);
         bindings.Add(new ProcessBinding("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
         bindings.Add(new ProcessBinding("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));
         return bindings;
      }

      public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
      {
         // Base execution runs first for every process. The deny-reason work below runs only when
         // the process name equals SetDenyReasonProcess; otherwise the method ends after the base
         // step.
         MedicalServices.ProcessExecution.ExecuteBase(this, process, output);
         SetDenyReasonProcess.DenyReasonFilter filter;
         ProcessResultObject[] items;
         IXRARIX.Entities.F014_DENY_REASON[] denyReasons;
         IXRARIX.Entities.MEDICAL_REQUEST_EXPERT expert;
         string caption;
         System.Collections.Generic.List<IXRARIX.Entities.F014_DENY_REASON> reasons;
         DiagramContext itemDiagram, subitemDiagram;
         // Stays null unless the deny-type diagram build reports a problem through its ref
         // parameter. A non-null value stops the run before any rows are loaded.
         string error = default;
         ChangeContext context;
         System.Collections.Generic.IEnumerable<System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>> pairs;
         System.Collections.Generic.IEnumerator<System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>> pairEnumerator;
         SetDenyReasonProcess.ErrorFilter errorFilter;
         IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM subitem;
         System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM> pair;
         IXRARIX.Entities.ExpertiseHelper.ExpertiseType expertiseType;
         // mainError and otherError are declared outside the per-item loop and passed by ref to
         // TrySetReason. Whatever one call leaves in them is what the next call receives,
         // including the call for the next item.
         IXRARIX.Entities.MEDICAL_ERROR existingError, mainError = default;
         object controlType;
         System.Nullable<int> requestControlType, expertiseControlType;
         System.Collections.Generic.IEnumerator<IXRARIX.Entities.F014_DENY_REASON> reasonEnumerator;
         IXRARIX.Entities.F014_DENY_REASON otherReason;
         IXRARIX.Entities.MEDICAL_ERROR otherError = default;
         if (MedicalServices.Strings.AreEqual(MedicalServices.ProcessNames.GetName(process), "SetDenyReasonProcess"))
         {
            filter = new SetDenyReasonProcess.DenyReasonFilter();
            // items must be non-empty and all of one kind. items[0] decides between the item and
            // subitem branches, and Enumerable.Cast throws InvalidCastException on the first
            // element of the other type.
            items = process.GetParameterValue<ProcessResultObject[]>("MEDICAL_REQUEST_ITEMS");
            denyReasons = process.GetParameterValue<IXRARIX.Entities.F014_DENY_REASON[]>("F014_DENY_REASONS");
            expert = process.GetParameterValue<IXRARIX.Entities.MEDICAL_REQUEST_EXPERT>("MEDICAL_REQUEST_EXPERT");
            // The main reason is the first passed reason for which
            // DenyReasonSelection.IsNotSelected returns true. When none matches, FirstOrDefault
            // yields null and the check below stops the process with an information message.
            filter.MainReason = System.Linq.Enumerable.FirstOrDefault<IXRARIX.Entities.F014_DENY_REASON>((System.Collections.Generic.IEnumerable<IXRARIX.Entities.F014_DENY_REASON>)denyReasons, SetDenyReasonProcess.DenyReasonSelectors.IsNotSelectedSelector ??
            (SetDenyReasonProcess.DenyReasonSelectors.IsNotSelectedSelector = new System.Func<IXRARIX.Entities.F014_DENY_REASON, bool>(SetDenyReasonProcess.DenyReasonSelectors.Instance.IsNotSelected)));
            caption = "Выставление причины отказа";
            if ((object)filter.MainReason == null)
            {
               throw new RaldaVia.Exceptions.ClientInformationException("Не выбрано основное нарушение", caption, ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
            }

            // Replaces the passed instance with the entry of the same id from the current
            // F014DenyReasonHolder table, so later comparisons and TrySetReason work with the
            // holder's object. The id is converted with ToInt because the table is keyed by int.
            filter.MainReason =
            ((DiagramTable<int, IXRARIX.Entities.F014_DENY_REASON>)IXRARIX.Entities.F014DenyReasonHolder.CurrentHolder).GetById(MedicalServices.Values.ToInt(MedicalServices.DenyReasonIds.GetId(filter.MainReason)));
            // Builds the working list with the main reason first and every other passed reason
            // after it, each also resolved through the holder. For passed [A, B, C] with B as
            // main, the list is [B, A, C]. A reason other than the main one that is passed twice
            // appears twice.
            reasons = new System.Collections.Generic.List<IXRARIX.Entities.F014_DENY_REASON>();
            reasons.Add(filter.MainReason);
            IXRARIX.Entities.F014_DENY_REASON[] selectedReasons = denyReasons;
            foreach (IXRARIX.Entities.F014_DENY_REASON selectedReason in selectedReasons)
            {
               // The passed element is compared with the holder's copy of the main reason, so
               // skipping it relies on EntityComparer.AreEqual matching the two instances.
               if (!MedicalServices.EntityComparer.AreEqual(filter.MainReason, selectedReason))
               {
                  reasons.Add(((DiagramTable<int, IXRARIX.Entities.F014_DENY_REASON>)IXRARIX.Entities.F014DenyReasonHolder.CurrentHolder).GetById(MedicalServices.Values.ToInt(MedicalServices.DenyReasonIds.GetId(selectedReason))));
               }
            }

            // itemDiagram lists what is fetched together with each item. subitemDiagram starts
            // empty and gets itemDiagram attached beneath its parent-item link only in the subitem
            // branch.
            itemDiagram = new DiagramContext();
            subitemDiagram = new DiagramContext();
            // These are the three expertise flags checked in the switch below and the three cost
            // fields the loop resets to zero.
            MedicalServices.DiagramAttributes.Add(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEK);
            MedicalServices.DiagramAttributes.Add(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEE);
            MedicalServices.DiagramAttributes.Add(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsEKMP);
            MedicalServices.DiagramAttributes.Add(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost);
            MedicalServices.DiagramAttributes.Add(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost);
            MedicalServices.DiagramAttributes.Add(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost);
            // The request date and act date are loaded with the item's request.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
               IXRARIX.Entities.MEDICAL_REQUEST.siaDate
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
               IXRARIX.Entities.MEDICAL_REQUEST.siaDateActs
            }));
            // The request's own control type and, below, the expertise's control type are the same
            // two paths the loop reads when no ControlType parameter is given.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
               IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType,
               IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
               IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise,
               IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType,
               IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
            }));
            // Fields of the accomplished case, including IDCASE, which is used in the
            // duplicate-denial message. The paths below also load the case's medical errors with
            // the fields the check against other items reads, down to the request number.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaTARIF
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.siaIsMainError
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sichSanctionType
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sipMedicalRequestItem
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
               IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sipMedicalRequest,
               IXRARIX.Entities.MEDICAL_REQUEST.siaNumber
            }));
            // Cost fields of the items reachable from the item's MEE act through each of its three
            // item collections.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
               IXRARIX.Entities.MEDICAL_ACT.sicMedicalRequestItemsMEK,
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
               IXRARIX.Entities.MEDICAL_ACT.sicMedicalRequestItemsMEE,
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
               IXRARIX.Entities.MEDICAL_ACT.sicMedicalRequestItemsEKMP,
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost
            }));
            // EKMP facts, counted by the EKMP check when the item's EKMP flag is not set.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path((FactsPath)IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMDEKMPFacts));
            // Fields of the item's own medical errors, the collection the loop resets before any
            // reason is applied.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.siaIsMainError
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.siaSupposedSankPerc
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.siaSupposedSankSum
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.siaSupposedStrafePerc
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.siaSupposedStrafeSum
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sichSanctionType
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sipSchetSluch
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sipMedicalRequestExpert
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
               IXRARIX.Entities.MEDICAL_ERROR.sipDenyReason,
               IXRARIX.Entities.F014_DENY_REASON.siaOsn
            }));
            // Subitems with their case and main-subitem flag. PairItemWithSubitem uses this data
            // when it takes the subitem at index 0.
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
               IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.sipSchetSluch
            }));
            MedicalServices.DiagramPaths.Add(itemDiagram, new GEst.Expression.Path(new PathElement[]
            {
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
               IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.siaMainSubItem
            }));
            // Collects the deny types of every reason in the list and attaches the diagram built
            // from them under the accomplished-case node, so whatever those types need is loaded
            // with the case. Problems are written into error instead of thrown.
            MedicalServices.DiagramNodes.Attach(MedicalServices.DiagramRelations.GetNode(itemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished)
            , MedicalServices.DenyTypeDiagrams.Build(System.Linq.Enumerable.SelectMany<IXRARIX.Entities.F014_DENY_REASON, IXRARIX.Entities.F014_DENY_TYPE>((System.Collections.Generic.IEnumerable<IXRARIX.Entities.F014_DENY_REASON>)reasons, SetDenyReasonProcess.DenyReasonSelectors.GetDenyTypesSelector ??
            (SetDenyReasonProcess.DenyReasonSelectors.GetDenyTypesSelector = new System.Func<IXRARIX.Entities.F014_DENY_REASON, System.Collections.Generic.IEnumerable<IXRARIX.Entities.F014_DENY_TYPE>>(SetDenyReasonProcess.DenyReasonSelectors.Instance.GetDenyTypes))), ref error));
            // For subitem input, the item diagram is hung under each subitem's parent item, so
            // loading subitems also loads the parent items with everything listed above.
            if ((object)items[0] is IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)
            {
               MedicalServices.DiagramNodes.Attach(MedicalServices.DiagramRelations.GetNode(subitemDiagram, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem), itemDiagram);
            }

            // Checked after both attachments but before any rows are loaded.
            if (error != null)
            {
               throw new RaldaVia.Exceptions.ClientInformationException(error, "Сбор атрибутов с лексем удержания", ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
            }

            context = new ChangeContext();
            new Session();
            // Both branches restrict the loaded table to the ids of the input objects, set the
            // matching diagram, mark the load for update and project each loaded row to an (item,
            // subitem) pair. In the item branch the subitem is null when the item has none.
            if ((object)items[0] is IXRARIX.Entities.MEDICAL_REQUEST_ITEM)
            {
               MedicalServices.ChangeContextTables.SetTable(context, "IES.MEDICAL_REQUEST_ITEM");
               ((ItemTarget)context).Filter = MedicalServices.Filters.In(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID, new IdFilter((object)
               System.Linq.Enumerable.ToArray<System.Guid>(System.Linq.Enumerable.Select<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, System.Guid>(System.Linq.Enumerable.Cast<IXRARIX.Entities.MEDICAL_REQUEST_ITEM>((System.Collections.IEnumerable)items), SetDenyReasonProcess.DenyReasonSelectors.GetItemIdSelector ?? (SetDenyReasonProcess.DenyReasonSelectors.GetItemIdSelector = new System.Func<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, System.Guid>(SetDenyReasonProcess.DenyReasonSelectors.Instance.GetItemId))))
               ));
               MedicalServices.ChangeContextDiagrams.SetDiagram(context, itemDiagram);
               context.ForUpdate = true;
               // Load runs here, but the Select projection is deferred and runs only as the loop
               // below moves through the loaded rows.
               pairs = System.Linq.Enumerable.Select<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>>(System.Linq.Enumerable.Cast<IXRARIX.Entities.MEDICAL_REQUEST_ITEM>((System.Collections.IEnumerable)MedicalServices.ChangeContextLoader.Load(context)), SetDenyReasonProcess.DenyReasonSelectors.PairItemWithSubitemSelector ??
               (SetDenyReasonProcess.DenyReasonSelectors.PairItemWithSubitemSelector = new System.Func<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>>(SetDenyReasonProcess.DenyReasonSelectors.Instance.PairItemWithSubitem)));
            }
            else
            {
               MedicalServices.ChangeContextTables.SetTable(context, "IES.MEDICAL_REQUEST_SUBITEM");
               ((ItemTarget)context).Filter = MedicalServices.Filters.In(IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.siaMedicalReqestSubitemID, new IdFilter((object)
               System.Linq.Enumerable.ToArray<System.Guid>(System.Linq.Enumerable.Select<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM, System.Guid>(System.Linq.Enumerable.Cast<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>((System.Collections.IEnumerable)items), SetDenyReasonProcess.DenyReasonSelectors.GetSubitemIdSelector ?? (SetDenyReasonProcess.DenyReasonSelectors.GetSubitemIdSelector = new System.Func<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM, System.Guid>(SetDenyReasonProcess.DenyReasonSelectors.Instance.GetSubitemId))))
               ));
               MedicalServices.ChangeContextDiagrams.SetDiagram(context, subitemDiagram);
               context.ForUpdate = true;
               pairs = System.Linq.Enumerable.Select<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM, System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>>(System.Linq.Enumerable.Cast<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>((System.Collections.IEnumerable)MedicalServices.ChangeContextLoader.Load(context)), SetDenyReasonProcess.DenyReasonSelectors.PairSubitemWithItemSelector ??
               (SetDenyReasonProcess.DenyReasonSelectors.PairSubitemWithItemSelector = new System.Func<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM, System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>>(SetDenyReasonProcess.DenyReasonSelectors.Instance.PairSubitemWithItem)));
            }

            // The enumerator is disposed in the finally block even when a check throws partway
            // through the batch. An exception ends the whole batch, and items handled earlier have
            // already been changed and added to the output.
            pairEnumerator = pairs.GetEnumerator();
            try
            {
               while (MedicalServices.Enumerators.MoveNext(pairEnumerator))
               {
                  // A fresh ErrorFilter per pair holds the current item, which
                  // IsMainUnexpertisedError compares errors against.
                  errorFilter = new SetDenyReasonProcess.ErrorFilter();
                  pair = pairEnumerator.Current;
                  errorFilter.Item = pair.Item1;
                  subitem = pair.Item2;
                  // The item's errors and its three costs are cleared before any check, so the
                  // reasons applied below start from an empty state. These resets happen even for
                  // an item that a later check rejects.
                  MedicalServices.Collections.Reset(MedicalServices.ItemCollections.GetMedicalErrors(errorFilter.Item));
                  MedicalServices.Amounts.SetValue(MedicalServices.ItemCosts.GetMekCost(errorFilter.Item), decimal.Zero);
                  MedicalServices.Amounts.SetValue(MedicalServices.ItemCosts.GetMeeCost(errorFilter.Item), decimal.Zero);
                  MedicalServices.Amounts.SetValue(MedicalServices.ItemCosts.GetEkmpCost(errorFilter.Item), decimal.Zero);
                  // An ExpertiseType passed as ControlType sets the type for every item. Any other
                  // value, including null, falls back to reading the control type from the item's
                  // request.
                  controlType = MedicalServices.ProcessParameters.GetValue(process, "ControlType");
                  if (controlType is IXRARIX.Entities.ExpertiseHelper.ExpertiseType)
                  {
                     expertiseType = (IXRARIX.Entities.ExpertiseHelper.ExpertiseType)controlType;
                  }
                  else
                  {
                     // The request's own control type wins. The expertise's control type is read
                     // only when the request's is null, and the process stops when both are null.
                     // The int is then cast directly to ExpertiseType.
                     requestControlType = MedicalServices.PathValues.GetValue(errorFilter.Item, new GEst.Expression.Path(new PathElement[]
                     {
                        IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType,
                        IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
                     })) as System.Nullable<int>;
                     int controlTypeValue;
                     if (!requestControlType.HasValue)
                     {
                        expertiseControlType = MedicalServices.PathValues.GetValue(errorFilter.Item, new GEst.Expression.Path(new PathElement[]
                        {
                           IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                           IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise,
                           IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType,
                           IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
                        })) as System.Nullable<int>;
                        if (!expertiseControlType.HasValue)
                        {
                           throw new RaldaVia.Exceptions.ClientInformationException("Не удалось определить тип экспертизы", caption, ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
                        }

                        controlTypeValue = expertiseControlType.GetValueOrDefault();
                     }
                     else
                     {
                        controlTypeValue = requestControlType.GetValueOrDefault();
                     }

                     expertiseType = (IXRARIX.Entities.ExpertiseHelper.ExpertiseType)controlTypeValue;
                  }

                  // Looks among the errors of the item's accomplished case for one that is marked
                  // main, has sanction type 0 and belongs to a different request item. If one is
                  // found, the process stops with a message giving the case's IDCASE and that
                  // error's request number.
                  existingError = System.Linq.Enumerable.FirstOrDefault<IXRARIX.Entities.MEDICAL_ERROR>(System.Linq.Enumerable.Where<IXRARIX.Entities.MEDICAL_ERROR>(System.Linq.Enumerable.Cast<IXRARIX.Entities.MEDICAL_ERROR>((System.Collections.IEnumerable)MedicalServices.CaseCollections.GetMedicalErrors(MedicalServices.ItemCases.GetAccomplishedCase(errorFilter.Item))), new System.Func<IXRARIX.Entities.MEDICAL_ERROR, bool>(errorFilter.IsMainUnexpertisedError)));
                  if ((object)existingError != null)
                  {
                     throw new RaldaVia.Exceptions.ClientInformationException(MedicalServices.Formatting.Format("По случаю {0} уже был проставлен отказ МЭК. См. заявку номер {1}", MedicalServices.AttributeValues.GetValue(MedicalServices.ItemCases.GetAccomplishedCase(errorFilter.Item), IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE), (object)
                     MedicalServices.Values.ToInt(MedicalServices.Requests.GetNumber(MedicalServices.MedicalErrors.GetMedicalRequest(existingError)))), caption, ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
                  }

                  // Each expertise type requires proof on the item that the expertise took place.
                  // Values other than the three listed pass without a check.
                  switch (expertiseType)
                  {
                     case IXRARIX.Entities.ExpertiseHelper.ExpertiseType.MEK:
                        if (!MedicalServices.Flags.IsTrue(MedicalServices.ItemFlags.GetIsMek(errorFilter.Item)))
                        {
                           throw new RaldaVia.Exceptions.ClientInformationException("На записи отсутствует факт проведения МЭК", caption, ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
                        }

                        break;
                     case IXRARIX.Entities.ExpertiseHelper.ExpertiseType.MEE:
                        if (!MedicalServices.Flags.IsTrue(MedicalServices.ItemFlags.GetIsMee(errorFilter.Item)))
                        {
                           throw new RaldaVia.Exceptions.ClientInformationException("На записи отсутствует факт проведения МЭЭ", caption, ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
                        }

                        break;
                     case IXRARIX.Entities.ExpertiseHelper.ExpertiseType.EKMP:
                        // EKMP is accepted when either the flag is set or at least one EKMP fact
                        // exists. It fails only when the flag is false and the fact count is 0.
                        if (!MedicalServices.Flags.IsTrue(MedicalServices.ItemFlags.GetIsEkmp(errorFilter.Item)) && MedicalServices.Counts.GetCount(MedicalServices.ItemCollections.GetEkmpFacts(errorFilter.Item)) == 0)
                        {
                           throw new RaldaVia.Exceptions.ClientInformationException("На записи отсутствует факт проведения ЭКМП", caption, ErrorKind.Information, (System.Exception)null, (RaldaVia.Common.Process)null);
                        }

                        break;
                  }

                  _ = 
                  ((DiagramTable<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder
                  ).GetAll()[0];
                  // The main reason is applied with true as the fifth argument, along with the
                  // subitem's case when there is a subitem. The other reasons are applied only
                  // when this call returns true.
                  if (MedicalServices.DenyReasonApplier.TrySetReason(errorFilter.Item, filter.MainReason, expertiseType, (object)subitem != null ? MedicalServices.SubitemCases.GetCase(subitem) : null, true, ref mainError, expert))
                  {
                     // When the error left in mainError carries the main reason, sanctions for the
                     // expertise type are applied to the item. Otherwise that error's main flag is
                     // cleared and it is updated with the current values.
                     if (MedicalServices.EntityComparer.AreEqual(MedicalServices.MedicalErrorReasons.GetDenyReason(mainError), filter.MainReason))
                     {
                        MedicalServices.ErrorSanctions.Apply(errorFilter.Item, mainError, expertiseType);
                     }
                     else
                     {
                        MedicalServices.FlagFields.SetValue(MedicalServices.MedicalErrorFields.GetIsMainError(mainError), false);
                        MedicalServices.MedicalErrorUpdates.Update(mainError, MedicalServices.CurrentValues.Get());
                     }

                     // Applies every remaining reason in list order with false as the fifth
                     // argument, sharing otherError across the calls. Their return values are
                     // ignored.
                     reasonEnumerator = System.Linq.Enumerable.Where<IXRARIX.Entities.F014_DENY_REASON>((System.Collections.Generic.IEnumerable<IXRARIX.Entities.F014_DENY_REASON>)reasons, filter.IsOtherReasonPredicate ??
                     (filter.IsOtherReasonPredicate = new System.Func<IXRARIX.Entities.F014_DENY_REASON, bool>(filter.IsOtherReason))).GetEnumerator();
                     try
                     {
                        while (MedicalServices.Enumerators.MoveNext(reasonEnumerator))
                        {
                           otherReason = reasonEnumerator.Current;
                           MedicalServices.DenyReasonApplier.TrySetReason(errorFilter.Item, otherReason, expertiseType, (object)subitem != null ? MedicalServices.SubitemCases.GetCase(subitem) : null, false, ref otherError, expert);
                        }
                     }
                     finally
                     {
                        if (reasonEnumerator != null)
                        {
                           MedicalServices.Disposables.Dispose(reasonEnumerator);
                        }
                     }
                  }

                  // Only items that report changes are added to the process output.
                  if (MedicalServices.ItemChanges.HasChanges(errorFilter.Item, true))
                  {
                     MedicalServices.ProcessOutputs.AddObject(process, MedicalServices.ResultObjects.FromItem(errorFilter.Item));
                  }
               }
            }
            finally
            {
               if (pairEnumerator != null)
               {
                  MedicalServices.Disposables.Dispose(pairEnumerator);
               }
            }
         }
      }

      [System.Serializable]
      private sealed partial class DenyReasonSelectors
      {
         /// <summary>
         /// Creates the single shared Instance whose methods serve as the delegates used by
         /// Execute.
         /// </summary>
         static DenyReasonSelectors()
         {
            Instance = new SetDenyReasonProcess.DenyReasonSelectors();
         }

         public DenyReasonSelectors()
         {
         }

         /// <summary>
         /// Predicate that picks the main reason in Execute; it forwards to DenyReasonSelection.
         /// </summary>
         internal bool IsNotSelected(IXRARIX.Entities.F014_DENY_REASON reason)
         {
            return MedicalServices.DenyReasonSelection.IsNotSelected(reason);
         }

         /// <summary>
         /// SelectMany flattens these results over the reason list to gather every deny type for
         /// the diagram build.
         /// </summary>
         internal System.Collections.Generic.IEnumerable<IXRARIX.Entities.F014_DENY_TYPE> GetDenyTypes(IXRARIX.Entities.F014_DENY_REASON reason)
         {
            return System.Linq.Enumerable.Cast<IXRARIX.Entities.F014_DENY_TYPE>((System.Collections.IEnumerable)MedicalServices.DenyReasonTypes.GetTypes(reason));
         }

         /// <summary>
         /// Gives the Guid value of the item id for the IN filter that limits the load.
         /// </summary>
         internal System.Guid GetItemId(IXRARIX.Entities.MEDICAL_REQUEST_ITEM item)
         {
            return MedicalServices.Guids.GetValue(MedicalServices.ItemIds.GetId(item));
         }

         /// <summary>
         /// Pairs a loaded item with its first subitem, or with null when it has none. For an item
         /// with three subitems, only the subitem at index 0 is used.
         /// </summary>
         internal System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM> PairItemWithSubitem(IXRARIX.Entities.MEDICAL_REQUEST_ITEM item)
         {
            return new System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>(item, MedicalServices.Counts.GetCount(MedicalServices.ItemCollections.GetSubitems(item)) > 0 ? (IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)(object)MedicalServices.Lists.GetAt(MedicalServices.ItemCollections.GetSubitems(item), 0) : null);
         }

         internal System.Guid GetSubitemId(IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM subitem)
         {
            return MedicalServices.Guids.GetValue(MedicalServices.SubitemIds.GetId(subitem));
         }

         /// <summary>
         /// Pairs a loaded subitem with its parent item, so both branches feed the loop the same
         /// tuple shape.
         /// </summary>
         internal System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM> PairSubitemWithItem(IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM subitem)
         {
            return new System.ValueTuple<IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>(MedicalServices.SubitemItems.GetItem(subitem), subitem);
         }
      }

      private sealed partial class DenyReasonFilter
      {
         public DenyReasonFilter()
         {
         }

         /// <summary>
         /// Excludes the main reason from the list, so it is not applied a second time as an extra
         /// reason.
         /// </summary>
         internal bool IsOtherReason(IXRARIX.Entities.F014_DENY_REASON reason)
         {
            return !MedicalServices.EntityComparer.AreEqual(reason, MainReason);
         }
      }

      private sealed partial class ErrorFilter
      {
         public ErrorFilter()
         {
         }

         /// <summary>
         /// True for a main error whose sanction type converts to 0 and whose request item differs
         /// from the current Item. An error of the same kind tied to the current item returns false
         /// and does not block it.
         /// </summary>
         internal bool IsMainUnexpertisedError(IXRARIX.Entities.MEDICAL_ERROR error)
         {
            return MedicalServices.Flags.IsTrue(MedicalServices.MedicalErrorFields.GetIsMainError(error)) && MedicalServices.Enums.ToInt(MedicalServices.MedicalErrorSanctions.GetSanctionType(error)) == 0 && !MedicalServices.EntityComparer.AreEqual(MedicalServices.MedicalErrorItems.GetMedicalRequestItem(error), Item);
         }
      }
   }
}
