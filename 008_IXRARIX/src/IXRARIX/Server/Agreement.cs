/*
 * Turns one tariff agreement into in-memory rule trees and uses them to answer, for a given
 * object, which base tariff, which additional tariffs and which coefficients apply. The
 * constructor parses each group, tariff and coefficient condition once. It builds priority-ordered
 * group nodes with tariff children, and records per entity id the paths those conditions read.
 * Per-entity path lists are passed to Key.GetKey to build cache keys, and allpaths is handed out
 * through CollectRequiredAttributes. Lookups walk the groups in ascending priority, matching on
 * the object's own or root entity and on the group and tariff conditions. Base tariffs and
 * coefficients are memoised only when the company setting allows it, while additional tariffs are
 * always cached, each cache under its own ReaderWriterLockSlim.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using IXRARIX.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// Договор.
    /// </summary>
    public class Agreement : IDisposable
    {
        /// <summary>
        /// Source entity for every group, tariff, coefficient and section condition read here; also
        /// exposed unchanged through TariffAgreement.
        /// </summary>
        private TARIFF_AGREEMENT agreement;

        /// <summary>
        /// Base-tariff (type 0) paths keyed by entity id. Each list is the union of paths read by
        /// every base group of that entity and by its tariffs. GetPaths looks it up by the object's
        /// root entity index to build the cache key.
        /// </summary>
        private Dictionary<Int32, PathsList> tariffpathss;
        /// <summary>
        /// Дополнительные тарифы по объектам.
        /// </summary>
        private Dictionary<Int32, PathsList> doptariffpaths;
        /// <summary>
        /// Коэффициенты по объектам.
        /// </summary>
        private Dictionary<Int32, PathsList> coeffspaths;
        /// <summary>
        /// Все пути из договора.
        /// </summary>
        private PathsCollection allpaths;
        /// <summary>
        /// Дерево тарифов.
        /// </summary>
        private List<IXRARIX.Common.Node<AgreementData<BaseObject>>> groupss;
        /// <summary>
        /// Дерево доп. тарифов.
        /// </summary>
        private List<IXRARIX.Common.Node<AgreementData<BaseObject>>> dopgroups;
        /// <summary>
        /// Коэффиценты.
        /// </summary>
        private List<AgreementData<AGREEMENT_COEFFICIENT>> coeffs;

        /// <summary>
        /// Дополнительные условия рассчета тарифа
        /// будем выполнять если начилсение относится
        /// к группе разделов условия раздела выполняется.
        /// </summary>
        private ILexem SectionLexem = null;

        /// <summary>
        /// Дополнительные условия выборки реестра.
        /// </summary>
        public PathsCollection sectionConditions = new PathsCollection();
        #region Поля для хранения расчитанных данных.
        /// <summary>
        /// One lock per cache below, so base-tariff, additional-tariff and coefficient lookups do
        /// not block each other.
        /// </summary>
        private ReaderWriterLockSlim rwl_tar = new ReaderWriterLockSlim();
        private ReaderWriterLockSlim rwl_doptar = new ReaderWriterLockSlim();
        private ReaderWriterLockSlim rwl_coeff = new ReaderWriterLockSlim();
        /// <summary>
        /// Расчитанные тарифы.
        /// </summary>
        private SortedList<Key, TariffInfo> tariff_hash = new SortedList<Key, TariffInfo>();
        /// <summary>
        /// Расчитанные доп. тарифы.
        /// </summary>
        private SortedList<Key, List<TariffInfo>> doptariff_hash = new SortedList<Key, List<TariffInfo>>();
        /// <summary>
        /// Расчитанные коэффициенты
        /// </summary>
        private SortedList<Key, List<CoefficentInfo>> coeffs_hash = new SortedList<Key, List<CoefficentInfo>>();

        /// <summary>
        /// Wait limit for the write-lock attempts made when a base tariff is stored in tariff_hash.
        /// </summary>
        protected static readonly TimeSpan lockTimeout = TimeSpan.FromSeconds(60);
        private static object lock_obj = new object();
        /// <summary>
        /// Filled lazily by UseHash; null means the company setting has not been read yet.
        /// </summary>
        private bool? useHash = null;

        #endregion

        /// <summary>
        /// Созадает объект
        /// </summary>
        /// <param name="agreement">
        /// Договор
        /// </param>
        public Agreement(TARIFF_AGREEMENT agreement)
        {
            this.agreement = agreement;

            allpaths = new PathsCollection();
            tariffpathss = new Dictionary<Int32, PathsList>();
            doptariffpaths = new Dictionary<Int32, PathsList>();
            coeffspaths = new Dictionary<Int32, PathsList>();

            // Capacity is only a hint: groups with no tariff of the requested type are skipped, so
            // either list may end up shorter.
            groupss = new List<IXRARIX.Common.Node<AgreementData<BaseObject>>>(this.agreement.TariffGroups.Count);
            dopgroups = new List<IXRARIX.Common.Node<AgreementData<BaseObject>>>(this.agreement.TariffGroups.Count);

            // Base tariffs (type 0) and additional tariffs (type 1) come from the same groups,
            // split by each tariff's TariffType, so one group can appear in both trees with
            // different children.
            LoadTariffs(groupss, tariffpathss, 0);
            LoadTariffs(dopgroups, doptariffpaths, 1);

            // Also appends to allpaths and fills coeffspaths, which GetCoefficientsWithHash needs
            // before it can build a key.
            LoadCoefficients();

            // The section condition's paths go to the public sectionConditions, not to allpaths.
            InitSection();
        }

        /// <summary>
        /// Иницирует коллекцию путей.
        /// </summary>
        private void InitSection()
        {
            var l = default(ILexem);
            // With an empty condition SectionLexem stays null and IsNeeded accepts every account.
            if (!agreement.TariffSection.Condition.IsEmpty)
            {
                l = XmlHRSerializer.ReadString(agreement.TariffSection.Condition.Value);
                // Paths read by the section condition are gathered for callers into the public
                // sectionConditions collection.
                Utilities.CollectRequiredAttributes(l, sectionConditions);
                SectionLexem = l;
            }
        }

        /// <summary>
        /// Выполняется условие договора.
        /// </summary>
        /// <param name="schet">
        /// Счет
        /// </param>
        /// <returns>
        /// Ложь, если не выполняется.
        /// </returns>
        public Boolean IsNeeded(SCHET schet)
        {
            // No section condition: every account qualifies.
            if (SectionLexem == null)
                return true;
            // The condition must evaluate to a Boolean; any other result, null included, makes the
            // unboxing cast throw.
            return ((Boolean)SectionLexem.Evaluate(schet));
        }
        /// <summary>
        /// Собирает необходимые пути.
        /// </summary>
        /// <param name="pc">
        /// Коллекция путей, необходимых для договора.
        /// </param>
        public void CollectRequiredAttributes(PathsCollection pc)
        {
            // Hands over every path gathered from tariff groups and coefficients, with EntPath
            // prefixes already applied where a group or coefficient sets one.
            if (allpaths != null)
            {
                pc.Add(allpaths);
            }
        }

        /// <summary>
        /// Загружает коэффициенты.
        /// </summary>
        private void LoadCoefficients()
        {
            // Each coefficient becomes an AgreementData filtered by its linked condition and its
            // custom condition. Its paths go unprefixed into coeffspaths under its entity id, and,
            // prefixed by EntPath when set, into allpaths.
            coeffs = new List<AgreementData<AGREEMENT_COEFFICIENT>>(agreement.AgreementCoefficients.Count);

            foreach (AGREEMENT_COEFFICIENT coeff in agreement.AgreementCoefficients)
            {
                PathsCollection pc = new PathsCollection();
                // Priority drives the final Sort. A missing CoefficientLexem yields an empty
                // string, which AgreementData turns into no filter.
                AgreementData<AGREEMENT_COEFFICIENT> ag = new AgreementData<AGREEMENT_COEFFICIENT>(coeff.Priority.Value, coeff, coeff.CoefficientLexem == null ? String.Empty : coeff.CoefficientLexem.Condition.Value, coeff.CustomCondition.Value);

                #region Добавляем условие к коэффициенту ЛПУ , если есть код ЛПУ
                // When Lpu is set, the coefficient is limited to objects whose account, reached
                // from SCHET_SLUCH through sipSchetZap and sipSchet and taken as OMS_SCHET, has
                // CODE_MO equal to Lpu. AddAdditionalConditionForAll only ANDs this into filters
                // that already exist, so a coefficient with neither condition gets no Lpu
                // restriction.
                if (coeff.Lpu != null)
                {
                    ag.AddAdditionalConditionForAll(
                       new Criterion(
                                    new Path(
                                                new ILexem[]{
                                    SCHET_SLUCH.sipSchetZap,
                                    SCHET_ZAP.sipSchet,                        
                                    new StepAs("IES.OMS_SCHET"),                            
                                    OMS_SCHET.sipCODE_MO
                                      }
                                           ),
                                  new BaseObjectOperand(coeff.Lpu)
                                   )); 
                }
                #endregion

                // Collected after the Lpu criterion is added, so that criterion's path is part of
                // the key paths.
                ag.CollectRequiredAttributes(pc);

                // Paths read by the calculation expression are included, since GetCoefficient
                // later evaluates it against the same object and a key without them could group
                // objects with different calculated values.
                if (!coeff.CalcCoefficient.IsEmpty)
                {
                    Utilities.CollectRequiredAttributes(LexemProcessor.ParseXml(coeff.CalcCoefficient.Value), pc);
                }

                coeffs.Add(ag);

                PathsList plCoeff;
                // One path list per entity id, shared by every coefficient of that entity.
                if (!coeffspaths.TryGetValue(coeff.Entities.EntityID.Value, out plCoeff))
                {
                    plCoeff = new PathsList();
                    coeffspaths.Add(coeff.Entities.EntityID.Value, plCoeff);
                }

                // Merging the entity's existing paths into pc before clearing and refilling the
                // list makes it accumulate across coefficients. For example, coefficient A reading
                // p1 and B reading p2, both for entity 5, leave coeffspaths[5] holding p1 and p2.
                pc.Add(plCoeff);
                plCoeff.Clear();

                PathsList pl = pc.ToPathsList();
                foreach (Path p in pl)
                {
                    plCoeff.Add(p);
                }

                // Without EntPath the paths go to allpaths as collected. Otherwise every path of
                // the entity list is prefixed by EntPath, parsed relative to SCHET_SLUCH.
                PathsCollection tpc = new PathsCollection(pc);
                if (coeff.EntPath.IsEmpty)
                {
                    tpc.Add(pc);
                }
                else
                {
                    tpc = new PathsCollection();

                    // The prefixed form only goes to allpaths; coeffspaths keeps the unprefixed
                    // paths that Key.GetKey receives.
                    Path np = LexemProcessor.ParseToPath(BaseObject.GetObjectDescription("IES.SCHET_SLUCH"), coeff.EntPath.Value);
                    foreach (Path p in plCoeff)
                    {
                        tpc.Add(np.Add(true, p));
                    }
                }

                PathsList temppl = tpc.ToPathsList();

                allpaths.Add(temppl);
            }

            // Ascending Priority through AgreementData.CompareTo; this fixes the order of every
            // returned coefficient list.
            coeffs.Sort();
        }

        /// <summary>
        /// Загружает тарифы.
        /// </summary>
        private void LoadTariffs(List<IXRARIX.Common.Node<AgreementData<BaseObject>>> groups, Dictionary<Int32, PathsList> tariffpaths, Int32 type)
        {
            // Sorts the agreement's own TariffGroups in place by Priority. Both passes therefore
            // build groups in ascending priority, and lookups meet the lowest-priority matching
            // group first.
            agreement.TariffGroups.Sort(new PathsList(new Path(TARIFF_GROUP.siaPriority)));
            foreach (TARIFF_GROUP group in agreement.TariffGroups)
            {               
                List<AgreementData<BaseObject>> agreementTariffs = new List<AgreementData<BaseObject>>(group.AgreementTariffs.Count);
                PathsCollection pc = new PathsCollection();
                //разбираем тарифы
                foreach (AGREEMENT_TARIFF tariff in group.AgreementTariffs)
                {
                    // Only tariffs of the requested kind enter this tree: 0 for base, 1 for
                    // additional.
                    if (tariff.TariffType.Value == type)
                    {
                        // Empty CoefficientLexem or CustomLexem means no filter; with both missing
                        // the tariff passes Evaluate for any object.
                        AgreementData<BaseObject> agreementTariff = new AgreementData<BaseObject>(tariff.Priority.Value, tariff, tariff.CoefficientLexem == null ? String.Empty : tariff.CoefficientLexem.Condition.Value, tariff.CustomLexem.IsEmpty ? String.Empty : tariff.CustomLexem.Value);
                        agreementTariff.CollectRequiredAttributes(pc);

                        if (!tariff.TariffLexem.IsEmpty)
                        {
                            Utilities.CollectRequiredAttributes(LexemProcessor.ParseXml(tariff.TariffLexem.Value), pc);
                        }

                        agreementTariffs.Add(agreementTariff);
                    }
                }

                // Groups without tariffs of this type are left out entirely, so their conditions
                // add no paths.
                if (agreementTariffs.Count == 0)
                {
                    continue;
                }

                // Children in ascending priority; the base lookup takes the first child whose
                // filter passes.
                agreementTariffs.Sort();


                // The group node filters only on the group's own Condition; tariff conditions stay
                // on the children.
                IXRARIX.Common.Node<AgreementData<BaseObject>> agreementGroup = new IXRARIX.Common.Node<AgreementData<BaseObject>>(new AgreementData<BaseObject>(group.Priority.Value, group, group.Condition.Value, null));
                agreementGroup.Data.CollectRequiredAttributes(pc);

                PathsList pathes;
                // Same accumulation as for coefficients: the entity's list becomes the union of
                // paths over all its groups of this type.
                if (!tariffpaths.TryGetValue(group.Entities.EntityID.Value, out pathes))
                {
                    pathes = new PathsList();
                    tariffpaths.Add(group.Entities.EntityID.Value, pathes);
                }

                pc.Add(pathes);
                pathes.Clear();

                PathsList pl = pc.ToPathsList();
                foreach (Path p in pl)
                {
                    pathes.Add(p);
                }


                PathsCollection tpc = new PathsCollection(pc);
                // The loop below runs over the whole entity list, so paths contributed by earlier
                // groups of the same entity are also prefixed with this group's EntPath.
                if (group.EntPath.IsEmpty)
                {
                    tpc.Add(pc);
                }
                else
                {
                    tpc = new PathsCollection();

                    Path np = LexemProcessor.ParseToPath(BaseObject.GetObjectDescription("IES.SCHET_SLUCH"), group.EntPath.Value);
                    foreach (Path p in pathes)
                    {
                        tpc.Add(np.Add(true, p));
                    }
                }

                PathsList temppl = tpc.ToPathsList();
                #region Подключаем тарифы!!!!
                // Children are attached only after path collection, in the sorted order from
                // above.
                foreach (AgreementData<BaseObject> childTariff in agreementTariffs)
                {
                    agreementGroup.Children.Add(new IXRARIX.Common.Node<AgreementData<BaseObject>>(childTariff));
                }
                #endregion
                groups.Add(agreementGroup);

                // allpaths gathers the results of both tariff passes and of LoadCoefficients.
                allpaths.Add(temppl);
            }
        }

        /// <summary>
        /// Reads the company setting CalculateWithOutHash once per instance and keeps its negation.
        /// True, meaning the setting is off, selects the cached lookups for base tariffs and
        /// coefficients.
        /// </summary>
        private bool UseHash
        {
            get
            {
                if (!useHash.HasValue)
                {
                    useHash = !CompanySettingsProcess.GetBoolParamValue("CalculateWithOutHash");
                }

                return useHash.Value;
            }
        }
        /// <summary>
        /// Returns the base (type 0) or additional (any other type) path list for the object's root
        /// entity. The result is null when no group of that kind targets the root entity.
        /// </summary>
        private PathsList GetPaths(BaseObject item, Int32 type)
        {
            PathsList pl = null;
            if (type == 0)
            {
                tariffpathss.TryGetValue(item.Description.RootDescription.Index, out pl);
            }
            else
            {
                doptariffpaths.TryGetValue(item.Description.RootDescription.Index, out pl);
            }

            return pl;
        }

        /// <summary>
        /// Получает первый подходящий базовый тариф.
        /// </summary>
        /// <param name="item">
        /// Объект
        /// </param>
        /// <returns>
        /// Тариф.
        /// </returns>
        public TariffInfo GetBaseTariff(BaseObject item)
        {
            if (UseHash)
            {
                return GetBaseTariffWithHash(item);
            }
            else
                return GetBaseTariffSimple(item);
        }

        /// <summary>
        /// Cached form of GetBaseTariffSimple. The search is the same, but the result, found or
        /// not, is stored under a key built from the object and its root entity's path list.
        /// </summary>
        private TariffInfo GetBaseTariffWithHash(BaseObject item)
        {
            // Default result with IsFind false and a zero tariff. It is returned as is when the
            // root entity has no base groups.
            TariffInfo ti = new TariffInfo()
            {
                TarifAgrementName = agreement.Name.Value
            };

            Key key;
            try
            {
                PathsList pl = GetPaths(item, 0);
                if (pl == null)
                    return ti;

                // Key-building failures are rethrown wrapped, with the original as inner
                // exception.
                key = Key.GetKey(item, pl);
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка формирования ключа", ex);
            }

            // Upgradeable read mode admits one thread at a time, so lookups on this cache run one
            // after another. It also lets the writes below take the write lock without releasing
            // it.
            rwl_tar.EnterUpgradeableReadLock();
            try
            {
                // A hit returns the stored result, including a cached not-found result.
                if (!tariff_hash.TryGetValue(key, out ti))
                {
                    ti = new TariffInfo()
                    {
                        TarifAgrementName = agreement.Name.Value
                    };
                    // groupss is in ascending group priority and children in ascending tariff
                    // priority, so the first passing tariff in the first passing group wins and
                    // later groups are not examined.
                    foreach (IXRARIX.Common.Node<AgreementData<BaseObject>> tariffGroup in groupss)
                    {
                        TARIFF_GROUP bas_tariffGroup = (TARIFF_GROUP)tariffGroup.Data.Value;
                        // stage tells the wrapped exception where the failure happened: 1 while
                        // checking the group, 2 while checking its tariffs.
                        int stage = 0;
                        try
                        {
                            stage = 1;
                            // A group applies when its entity id equals either the object's own
                            // description index or its root description index, and its condition
                            // passes.
                            if ((bas_tariffGroup.Entities.EntityID.Value == item.Description.Index ||
                                bas_tariffGroup.Entities.EntityID.Value == item.Description.RootDescription.Index) &&
                                tariffGroup.Data.Evaluate(item))
                            {
                                stage = 2;
                                foreach (IXRARIX.Common.Node<AgreementData<BaseObject>> tariff in tariffGroup.Children)
                                {
                                    if (tariff.Data.Evaluate(item))
                                    {
                                        AGREEMENT_TARIFF tr = (AGREEMENT_TARIFF)tariff.Data.Value;
                                        // A null Tariff is stored as -1 with the lexem flag set,
                                        // so TariffInfo.Tariff computes the amount from
                                        // TariffLexem instead. TariffType is 0 for base tariffs.
                                        ti = new TariffInfo(tr.Tariff.IsNull ? decimal.MinusOne : tr.Tariff.Value,
                                            tr.IsDays.Value,
                                            tr.Name.Value,
                                            0, tr.IsNotCoefficients.Value,
                                            tr.Tariff.IsNull,
                                            tr.TariffLexem.IsEmpty ? null : LexemProcessor.ParseXml(tr.TariffLexem.Value),
                                            agreement.Name.Value,
                                            tr.Comment.Value);

                                        ti.IsFind = true;
                                        // Taken while still inside the upgradeable read lock. The
                                        // return below still passes through the outer finally that
                                        // releases that lock.
                                        rwl_tar.TryEnterWriteLock(lockTimeout);
                                        try
                                        {
                                            tariff_hash[key] = ti;
                                        }
                                        finally
                                        {
                                            rwl_tar.ExitWriteLock();
                                        }
                                        return ti;

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Базовая ошибка, стадия:" + stage, ex);
                        }
                    }

                    // No tariff matched: the default result is cached too, so the same key does
                    // not repeat the search.
                    rwl_tar.TryEnterWriteLock(lockTimeout);
                    try
                    {
                        tariff_hash[key] = ti;
                    }
                    finally
                    {
                        rwl_tar.ExitWriteLock();
                    }
                }
            }
            finally
            {
                rwl_tar.ExitUpgradeableReadLock();
            }
            return ti;
        }

        /// <summary>
        /// Uncached search used when hashing is off. Returns the first passing tariff of the first
        /// passing group, or the default result with IsFind false.
        /// </summary>
        private TariffInfo GetBaseTariffSimple(BaseObject item)
        {
            TariffInfo ti = new TariffInfo()
            {
                TarifAgrementName = agreement.Name.Value
            };

            foreach (IXRARIX.Common.Node<AgreementData<BaseObject>> tariffGroup in groupss)
            {
                TARIFF_GROUP bas_tariffGroup = (TARIFF_GROUP)tariffGroup.Data.Value;
                int stage = 0;
                try
                {
                    stage = 1;
                    if ((bas_tariffGroup.Entities.EntityID.Value == item.Description.Index ||
                        bas_tariffGroup.Entities.EntityID.Value == item.Description.RootDescription.Index) &&
                        tariffGroup.Data.Evaluate(item))
                    {
                        stage = 2;
                        foreach (IXRARIX.Common.Node<AgreementData<BaseObject>> tariff in tariffGroup.Children)
                        {
                            if (tariff.Data.Evaluate(item))
                            {
                                AGREEMENT_TARIFF tr = (AGREEMENT_TARIFF)tariff.Data.Value;
                                ti = new TariffInfo(tr.Tariff.IsNull ? decimal.MinusOne : tr.Tariff.Value,
                           tr.IsDays.Value,
                           tr.Name.Value,
                           0, tr.IsNotCoefficients.Value,
                           tr.Tariff.IsNull,
                           tr.TariffLexem.IsEmpty ? null : LexemProcessor.ParseXml(tr.TariffLexem.Value),
                           agreement.Name.Value,
                           tr.Comment.Value);
                                ti.IsFind = true;
                                return ti;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Базовая ошибка, стадия:" + stage, ex);
                }
            }

            return ti;
        }
        /// <summary>
        /// Получает все доп. тарифы.
        /// </summary>
        /// <param name="item">
        /// Объект
        /// </param>
        /// <returns>
        /// Коллекция тарифов
        /// </returns>
        public List<TariffInfo> GetBaseTariffDop(BaseObject item)
        {
            // Unlike the base lookup, returns null rather than an empty list when the root entity
            // has no additional groups. An empty list means groups exist but none matched.
            List<TariffInfo> items = null;
            Key key;
            try
            {
                PathsList pl = GetPaths(item, 1);
                if (pl == null)
                    return items;
                key = Key.GetKey(item, pl);
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка формирования ключа", ex);
            }

            rwl_doptar.EnterUpgradeableReadLock();
            try
            {
                // Additional tariffs are cached whatever UseHash says. Every caller with the same
                // key receives the same list instance.
                if (!doptariff_hash.TryGetValue(key, out items))
                {
                    items = new List<TariffInfo>();

                    // Every passing tariff of every passing group is collected, in group priority
                    // and then tariff priority order, not only the first one.
                    foreach (IXRARIX.Common.Node<AgreementData<BaseObject>> tariffGroup in dopgroups)
                    {
                        TARIFF_GROUP dopBas_tariffGroup = (TARIFF_GROUP)tariffGroup.Data.Value;
                        try
                        {
                            if ((dopBas_tariffGroup.Entities.EntityID.Value == item.Description.Index ||
                            dopBas_tariffGroup.Entities.EntityID.Value == item.Description.RootDescription.Index) &&
                            tariffGroup.Data.Evaluate(item))
                            {
                                foreach (IXRARIX.Common.Node<AgreementData<BaseObject>> tariffs in tariffGroup.Children)
                                {
                                    if (tariffs.Data.Evaluate(item))
                                    {
                                        AGREEMENT_TARIFF tr = (AGREEMENT_TARIFF)tariffs.Data.Value;
                                        // TariffType carries the linked SchetTariffType id, or 0
                                        // when none is linked.
                                        TariffInfo ti = new TariffInfo(tr.Tariff.IsNull ? decimal.MinusOne : tr.Tariff.Value,
                                            tr.IsDays.Value,
                                            tr.Name.Value,
                                            tr.SchetTariffType == null ? 0 : tr.SchetTariffType.SchetTariffTypeID.Value,
                                            tr.IsNotCoefficients.Value,
                                            tr.Tariff.IsNull,
                                            tr.TariffLexem.IsEmpty ? null : LexemProcessor.ParseXml(tr.TariffLexem.Value),
                                            agreement.Name.Value,
                                            tr.Comment.Value)
                                        {
                                            IsFind = true
                                        };
                                        items.Add(ti);
                                    }
                                }


                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Базовая ошибка", ex);
                        }
                    }

                    // Unlike the base-tariff store, this write lock is awaited without a timeout.
                    rwl_doptar.EnterWriteLock();
                    try
                    {
                        doptariff_hash[key] = items;
                    }
                    finally
                    {
                        rwl_doptar.ExitWriteLock();
                    }
                }
            }
            finally
            {
                rwl_doptar.ExitUpgradeableReadLock();
            }

            return items;
        }

        /// <summary>
        /// Получает коэффициенты.
        /// </summary>
        /// <param name="item">
        /// Объект
        /// </param>
        /// <returns>
        /// Коллекция коэффициентов.
        /// </returns>
        public List<CoefficentInfo> GetCoefficients(BaseObject item)
        {
            if (UseHash)
            {
                return GetCoefficientsWithHash(item);
            }
            else
                return GetCoefficientsSimple(item);
        }

        /// <summary>
        /// The cache holds the matched coefficients before calculation, and each call then runs
        /// GetCoefficient on them for this object. Calculated values are therefore never shared
        /// between objects with the same key.
        /// </summary>
        private List<CoefficentInfo> GetCoefficientsWithHash(BaseObject item)
        {
            // The agreement has no coefficients at all.
            if (coeffspaths.Count == 0)
            {
                return new List<CoefficentInfo>();
            }
            List<CoefficentInfo> infos;

            PathsList pl;
            // When coefficients exist but none is for this object's root entity, an empty list
            // is returned.
            if (!coeffspaths.TryGetValue(item.Description.RootDescription.Index, out pl))
                return new List<CoefficentInfo>();

            // The code allows for a null key: the search then runs, but its result is not stored.
            var key = Key.GetKey(item, pl);

            rwl_coeff.EnterUpgradeableReadLock();
            try
            {
                if (key == null || !coeffs_hash.TryGetValue(key, out infos))
                {
                    infos = new List<CoefficentInfo>();

                    // Entity match uses either description index, as in
                    // GetCoefficientsSimple.
                    foreach (AgreementData<AGREEMENT_COEFFICIENT> ag in coeffs)
                    {
                        if ((ag.Value.Entities.EntityID.Value == item.Description.Index ||
                            ag.Value.Entities.EntityID.Value == item.Description.RootDescription.Index) &&
                            ag.Evaluate(item))
                        {
                            // A null Coefficient becomes 1 with the calculation flag set. A null
                            // IsRound counts as false and a null Decimals as 0.
                            infos.Add(new CoefficentInfo(ag.Value.Coefficient.IsNull ? decimal.One : ag.Value.Coefficient.Value,
                                                         ag.Value.IsRdop.Value,
                                                         ag.Value.IsRvreat.Value,
                                                         ag.Value.IsMTR.Value,
                                                         ag.Value.Name.Value,
                                                         !ag.Value.IsRound.IsNull && ag.Value.IsRound.Value,
                                                         ag.Value.Decimals.IsNull ? 0 : ag.Value.Decimals.Value,
                                                         ag.Value.Coefficient.IsNull,
                                                         ag.Value.CalcCoefficient.IsEmpty ? null : LexemProcessor.ParseXml(ag.Value.CalcCoefficient.Value),
                                                         ag.Value.SysDescription.IsEmpty ? null : ag.Value.SysDescription.Value,
                                                         ag.Value.GroupName.Value,
                                                         false,
                                                         ag.Value.Comment.Value,
                                                         ag.Value.IsKslp.Value,
                                                         ag.Value.IsCalculateAndNotMultiply.Value,
                                                         ag.Value.IsSum.Value,
                                                         ag.Value.Priority.Value,
                                                         this.agreement.Name.Value,
                                                         ag.Value.CoefficientType.IsEmpty ? null : ag.Value.CoefficientType.Value));
                        }
                    }
                    rwl_coeff.EnterWriteLock();
                    try
                    {
                        if (key != null)
                        {
                            coeffs_hash[key] = infos;
                        }
                    }
                    finally
                    {
                        rwl_coeff.ExitWriteLock();
                    }
                }
            }
            finally
            {
                rwl_coeff.ExitUpgradeableReadLock();
            }

            // Calculated coefficients are evaluated here against this object; fixed ones come back
            // unchanged.
            List<CoefficentInfo> temp = infos.Select(x => x.GetCoefficient(item)).ToList();

            return temp;
        }

        /// <summary>
        /// Uncached search used when hashing is off. Unlike the cached one, it does not first
        /// require coeffspaths to contain the object's root entity.
        /// </summary>
        private List<CoefficentInfo> GetCoefficientsSimple(BaseObject item)
        {
            List<CoefficentInfo> infos = new List<CoefficentInfo>();

            foreach (AgreementData<AGREEMENT_COEFFICIENT> ag in coeffs)
            {
                if ((ag.Value.Entities.EntityID.Value == item.Description.Index ||
                    ag.Value.Entities.EntityID.Value == item.Description.RootDescription.Index) &&
                    ag.Evaluate(item))
                {
                    infos.Add(new CoefficentInfo(ag.Value.Coefficient.IsNull ? decimal.One : ag.Value.Coefficient.Value,
                                                 ag.Value.IsRdop.Value,
                                                 ag.Value.IsRvreat.Value,
                                                 ag.Value.IsMTR.Value,
                                                 ag.Value.Name.Value,
                                                 !ag.Value.IsRound.IsNull && ag.Value.IsRound.Value,
                                                 ag.Value.Decimals.IsNull ? 0 : ag.Value.Decimals.Value,
                                                 ag.Value.Coefficient.IsNull,
                                                 ag.Value.CalcCoefficient.IsEmpty ? null : LexemProcessor.ParseXml(ag.Value.CalcCoefficient.Value),
                                                 ag.Value.SysDescription.IsEmpty ? null : ag.Value.SysDescription.Value,
                                                ag.Value.GroupName.Value,
                                                false,
                                                ag.Value.Comment.Value,
                                                ag.Value.IsKslp.Value,
                                                ag.Value.IsCalculateAndNotMultiply.Value,
                                                ag.Value.IsSum.Value,
                                                ag.Value.Priority.Value,
                                                agreement.Name.Value,
                                                ag.Value.CoefficientType.IsEmpty ? null : ag.Value.CoefficientType.Value));
                }
            }

            List<CoefficentInfo> result = infos.Select(x => x.GetCoefficient(item)).ToList();

            return result;
        }


        public TARIFF_AGREEMENT TariffAgreement { get { return this.agreement; } }

        #region IDisposable Members

        /// <summary>
        /// Очищает память.
        /// </summary>
        public void Dispose()
        {
            // Empties the rule trees, path maps and the three caches; afterwards lookups find no
            // match and return their default results.
            tariffpathss.Clear();
            doptariffpaths.Clear();

            groupss.Clear();
            dopgroups.Clear();
            coeffs.Clear();

            tariff_hash.Clear();
            doptariff_hash.Clear();
            coeffs_hash.Clear();
        }

        #endregion
    }
}
