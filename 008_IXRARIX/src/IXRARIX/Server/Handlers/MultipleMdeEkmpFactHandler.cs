using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Processes.MultipleMdeEkmpFact;
using RaldaVia.Common;
using RaldaVia.Extensions;

namespace IXRARIX.Server.Handlers;

/// <summary>
/// Shared base for setting and clearing expert-review facts on request items or subitems;
/// subclasses decide whether a missing fact is created and what Handle does.
/// </summary>
abstract internal class MultipleMdeEkmpFactHandler : BaseHandler
{
    sealed public override void Prepare(Process process, ProcessOutput processOutput)
    {
        // Only kernel id arrays are expanded; the first kernel's entity is assumed for all of
        // them, so a mixed array is queried by the first entity only.
        if (process.Object is KernelId[] kernels)
        {
            //по идее, список сущностей в kernels уникален (хотя мэш может вернуть дубликаты, но тут все в порядке)
            //поэтому для всех идентификаторов выберем сущность

            var currentExpert = (F042_TREKMP)process.GetParameterValue(MultipleMdeEkmpFactProcess.P_CurrentExpert)!;
            var firstKernel   = kernels.First();

            // Attribute paths start at the item; for subitems they first step through to the
            // parent item.
            Lexem firstStepInEntity = firstKernel.Entity == "IES.MEDICAL_REQUEST_SUBITEM"
                                          ? MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem
                                          : Step.CurrentObject;

            // Ids that are not Guids are dropped silently and never reach the query.
            var ids = kernels.Select(kernel => kernel.ObjectId).OfType<Guid>().ToArray();

            var entityDescription = BaseObject.GetObjectDescription(firstKernel.Entity);

            Query query = new()
                          {
                              EntityName = firstKernel.Entity,
                              Condition = new Criterion(new Path(new StepString(entityDescription.PrimaryKey.Name)), new ConstOperand(ids), CriterionOperator.In),
                              ReturnAttributes = GetRequiredAttributes(firstKernel.Entity, firstStepInEntity)
                          };

            var queryResult  = query.Run();
            var exceptional = new List<KernelId>();//записи с ошибкой

            foreach (BaseObject result in queryResult)
            {
                SCHET_SLUCH? schetSluch              = null;
                MEDICAL_REQUEST_ITEM? medicalRequestItem = null;

                //записи могут быть двух типов: по субэлемента или по элементу с выбранной "главной" записью и созданными для НЕ "главных" записями
                if (result is MEDICAL_REQUEST_SUBITEM subitem)
                {
                    // A subitem with an explicit false main flag is returned to the client as an
                    // exception; a null flag is treated as main.
                    if (!subitem.MainSubItem.IsNull && !subitem.MainSubItem.Value)
                    {
                        //это ни разу не главная запись...запоминаем ее id в исключениях, оно будет отдано клиенту
                        exceptional.Add(subitem.KernelId);

                        continue;
                    }

                    schetSluch = subitem.SchetSluch;
                    medicalRequestItem = subitem.MedicalRequestItem;
                }
                else if (result is MEDICAL_REQUEST_ITEM item)
                {
                    medicalRequestItem = item;
                    // For an item, the case is taken from its main subitem when one exists.
                    schetSluch = item.MedicalReqestSubitems.OfType<MEDICAL_REQUEST_SUBITEM>().Where(si => !si.MainSubItem.IsNull && si.MainSubItem.Value).Select(si => si.SchetSluch).FirstOrDefault();
                }

                //может быть, мы уже снорм получили заполненный случай в subitems? как бы не заметить, что второе условие не нужно в этом случае
                if (schetSluch is null && medicalRequestItem!.SchetSluchAccomplished.SchetSluchs.Count == 1)
                    schetSluch = medicalRequestItem!.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;

                var currentRequestExpert = medicalRequestItem!.MedicalRequest.MedicalRequestExperts.OfType<MEDICAL_REQUEST_EXPERT>().FirstOrDefault(expert => BaseObject.Equals(expert.F042Trekmp, currentExpert));

                //не нашли ни случай, ни эксперта в заявке ...в обработчик - проблемная запись
                var factToHandle = medicalRequestItem.MDEKMPFacts.OfType<MEDICAL_REQUEST_ITEM_FACT>()
                                                     .FirstOrDefault(fact => BaseObject.Equals(fact.MedicalRequestExpert, currentRequestExpert)
                                                                             &&
                                                                             BaseObject.Equals(fact.SchetSluch, schetSluch));
                    
                // Both the case and the current expert must be known on the request; otherwise the
                // record is returned to the client.
                if (schetSluch is null || currentRequestExpert is null)
                {
                    exceptional.Add(result.KernelId);
                    continue;
                }

                // A fact is created only by handlers that allow it; the others receive null in
                // Handle.
                if (factToHandle is null && CreateFactIfNotExist)
                {
                    factToHandle = medicalRequestItem.MDEKMPFacts.AddNewChild() as MEDICAL_REQUEST_ITEM_FACT;

                    factToHandle!.SchetSluch           = schetSluch;
                    factToHandle!.MedicalRequestExpert = currentRequestExpert;
                }

                Handle(process, factToHandle, exceptional);
            }

            //выставим записи из списка исключений клиенту, он узнает об этом из параметра процесса
            processOutput[process] = exceptional.ToArray();
        }

        base.Prepare(process, processOutput);
    }

    virtual protected bool CreateFactIfNotExist => false;

    abstract protected void Handle(Process process, MEDICAL_REQUEST_ITEM_FACT? fact, List<KernelId> exceptional);

    /// <summary>
    /// Loads everything Prepare reads up front: cases, facts with their expert and case, request
    /// experts, and the main subitem data for the given entity.
    /// </summary>
    virtual protected PathsCollection GetRequiredAttributes(string dataname, ILexem firstStep)
    {
        PathsCollection ret = new()
                              {
                                  new Path(firstStep, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs),
                                  new Path(firstStep, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,  MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert),
                                  new Path(firstStep, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipSchetSluch),
                                  new Path(firstStep, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalRequestExperts, MEDICAL_REQUEST_EXPERT.sipF042Trekmp)
                              };
        //доп условия в зависимости от типа сущности запроса
        if (dataname == "IES.MEDICAL_REQUEST_SUBITEM")
        {
            ret.Add(MEDICAL_REQUEST_SUBITEM.siaMainSubItem);
            ret.Add(MEDICAL_REQUEST_SUBITEM.sipSchetSluch);
        }
        else if (dataname == "IES.MEDICAL_REQUEST_ITEM")
        {
            ret.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.siaMainSubItem));
            ret.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
        }

        return ret;
    }
}

internal class SetMultipleMdeEkmpFactHandler : MultipleMdeEkmpFactHandler
{
    public static ComponentKey Key = new(nameof(IES), nameof(SetMultipleMdeEkmpFactHandler));

    override protected bool CreateFactIfNotExist => true;

    public override List<ProcessKey> GetProcessKeys()
    {
        var keys = base.GetProcessKeys();

        keys.Add(new ProcessKey(SetMultipleMdeEkmpFactProcess.Key));

        return keys;
    }

    override protected void Handle(Process process, MEDICAL_REQUEST_ITEM_FACT? fact, List<KernelId> exceptional)
    {
        if (fact is null)
        {
            // Cannot happen while CreateFactIfNotExist is true and the checks in Prepare pass, but
            // it guards the contract.
            throw new InvalidOperationException("В процессе установки факта проведения МД ЭКМП, не был определен факт проведения MEDICAL_REQUEST_ITEM_FACT");
        }

        string? comment = process.GetParameterValue(SetMultipleMdeEkmpFactProcess.P_Comment) as string;

        //комментарии могут быть рразными, даже null
        fact.Comment.Value = comment;

        //лучше save, т.к. факт может быть уже и сохранен, и его свойства нужно будет обновить
        process.Add(SaveProcess.Create(fact));
    }
}

internal class UnsetMultipleMdeEkmpFactHandler : MultipleMdeEkmpFactHandler
{
    public static ComponentKey Key = new(nameof(IES), nameof(UnsetMultipleMdeEkmpFactHandler));

    public override List<ProcessKey> GetProcessKeys()
    {
        var keys = base.GetProcessKeys();

        keys.Add(new ProcessKey(UnsetMultipleMdeEkmpFactProcess.Key));

        return keys;
    }

    override protected void Handle(Process process, MEDICAL_REQUEST_ITEM_FACT? fact, List<KernelId> exceptional)
    {
        if (fact is not null)
        {
            //для удаления дефектов надо загрузить их сразу со связкой к эксперта, ибо в случае.
            //по каким-то причинам обновление факта (сохранение) уже было произведено с предыдущим комментарием,
            //а связь с дефектом, полученная в запросе, не будет равна. В итоге дефект не удалится.

            MEDICAL_REQUEST_EXPERT? expert = fact.MedicalRequestExpert;

            // Only defects created by this fact's expert on its case are deleted, and they are
            // queued before the fact itself.
            foreach (var defect in fact.SchetSluch.MedicalErrors.OfType<MEDICAL_ERROR>().Where(me => BaseObject.Equals(me.MedicalRequestExpert, expert)))
            {
                process.Add(DeleteProcess.Create(defect));
            }

            process.Add(DeleteProcess.Create(fact));
        }
    }

    override protected PathsCollection GetRequiredAttributes(string entity, ILexem firstStep)
    {
        var ret = base.GetRequiredAttributes(entity, firstStep);

        //так как при снятии факта проведения мы хотим удалить все дефекты, созданные на этот факт, подгрузим их сразу при обработке запросов
        ret.Add(new Path(firstStep, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipSchetSluch, SCHET_SLUCH.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestExpert));

        return ret;
    }
}
