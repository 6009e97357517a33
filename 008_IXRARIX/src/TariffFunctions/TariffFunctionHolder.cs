using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace TariffFunctions
{
    internal partial class TariffFunctionHolder : d3100d5f5f56426fb29078b1a2f9d349.HolderBase
    {
        public TariffFunctionHolder()
        {
            Services2.dob.ea26b47ae1264dada7747f8bd492a0ea(this, @"Холдер функций тарифа");
            // instance refers to the most recently constructed holder.
            instance = this;
        }

        public override System.Collections.Generic.IList<__n941caabadd16db0ddcda5f70.HandlerKey> GetFunctionItems()
        {
            System.Collections.Generic.IList<__n941caabadd16db0ddcda5f70.HandlerKey> functionDescriptors = Services2.drr.c3efa0bc517f4ded86ba6892c41118e1(this);

            functionDescriptors.Add(__nc6f37e2d41096581a4dcb328.ProcessFunctions.d8b98145f51d4038b44e3bbfa4bac793);

            return functionDescriptors;
        }


        protected override void SaveState(Dictionary<string, object> config)
        {
            Services2.doh.rli(this, config);

            // Инициализация кэша соответствий договоров и схем тарифов
            ConcurrentDictionary<cr.AgreementKey, cy.AgreementValue> agreementSchemeMatching =
                new ConcurrentDictionary<cr.AgreementKey, cy.AgreementValue>();

            // Only agreements whose configuration type equals 1 enter the cache;
            // ExecuteAgreementAction applies the same "== 1" rule when it records AGREEMENT_ID.
            FilterModel.FilterCondition condition = new FilterModel.FilterCondition(IXRARIX.Entities.TARIFF_AGREEMENT.sichConfigurationType, new ValueModel.ConstantValue(1));
            QueryModel.EntityQuery query =
                new QueryModel.EntityQuery("IES.TARIFF_AGREEMENT", condition);

            QueryModel.EntityQuery q = query;
            a407dd9bf20f41339904d9ff5f2a29b2.AttributeList filter = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();

            Services2.amj.jlo(filter, IXRARIX.Entities.TARIFF_AGREEMENT.siaDateBegin);
            Services2.amj.jlo(filter, IXRARIX.Entities.TARIFF_AGREEMENT.sipTariffSection);

            Services2.ahr.isc(q, filter);

            // Заполняем кэш
            Services2.aid.itb(query, IXRARIX.Entities.TARIFF_AGREEMENT.siaDateBegin, true);
            // Entries go through the indexer, so when two agreements give an equal key, the one
            // enumerated last overwrites the earlier value.
            IEnumerator<Evaluation.EntityItem> agreements = Services2.aie.a6db4d72e8194dd393872a65e1ee92e9(Services2.ahu.isi(query));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(agreements))
                {
                    IXRARIX.Entities.TARIFF_AGREEMENT agreement = (IXRARIX.Entities.TARIFF_AGREEMENT)(object)agreements.Current;
                    cr.AgreementKey agreementKey =
                        new cr.AgreementKey(Services2.StringFormatter.itw(Services2.axw.lfw(agreement)), Services2.aia.isv(Services2.dvc.a500cb15edc44322b5eed8facc9de560(Services2.ayn.d910d7893fbf492bb2b268d91cbc74a8(agreement))));
                    agreementSchemeMatching[agreementKey] =
                        new cy.AgreementValue(agreementKey, Services2.aia.isv(Services2.ebb.spe(agreement)));
                }
            }
            finally
            {
                // The enumerator is released even when reading or casting an entry throws, so a
                // failed start does not leave it open.
                if (agreements != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(agreements);
                }
            }

            // RestoreState reads this exact key back; renaming it on one side makes the dictionary
            // indexer throw KeyNotFoundException there.
            config[@"inner"] = agreementSchemeMatching;
        }

        protected override void ResetState()
        {
            Services2.awg.kyw(this);

            // While the cache is null, GetCachedValues throws and the afterEvaluation updates are
            // skipped through "?.".
            agreementCache = null;
        }

        protected override void RestoreState(Dictionary<string, object> config)
        {
            agreementCache = (System.Collections.Concurrent.ConcurrentDictionary<cr.AgreementKey, cy.AgreementValue>)config[@"inner"];
            Services2.doh.e4d9ef3e66074546a6fa17990210daa4(this, config);
        }

        public override List<ProcessModel.ProcessDescriptor> GetSecuredOperations()
        {
            //* Кэширование *
            List<ProcessModel.ProcessDescriptor> trackingsOptions = Services2.dod.dbd37160d6564969b6bf375441aab4d2(this);

            // These Save/Delete entries must stay in step with the function names and entity types
            // handled in ExecuteAgreementAction; otherwise changes to agreements or value groups
            // no longer reach the cache.
            trackingsOptions.Add(new ProcessModel.ProcessDescriptor("Save", @"IES.TARIFF_AGREEMENT"));
            trackingsOptions.Add(new ProcessModel.ProcessDescriptor("Save", @"IES.TARIFF_VALUE_GROUP"));
            trackingsOptions.Add(new ProcessModel.ProcessDescriptor("Delete", @"IES.TARIFF_AGREEMENT"));
            trackingsOptions.Add(new ProcessModel.ProcessDescriptor("Delete", @"IES.TARIFF_VALUE_GROUP"));

            return trackingsOptions;
        }

        public override void ExecuteAgreementAction(__n3f2337b405eacb9a8fe3b66a.ProcessEvent stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            string id = default(string);

            RaldaVia.Common.Process localProcess = Services2.baz.lpo(process);

            switch (stage)
            {
                //* Кэширование *
                case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.init:
                    {
                        // Init only records AGREEMENT_KEY and, when needed, AGREEMENT_ID on the
                        // local process. The cache itself changes in afterEvaluation, which reads
                        // them back.
                        string processFunctionName = Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process);

                        if (Services2.xd.hlt(processFunctionName, @"Save") ||
                            Services2.xd.hlt(processFunctionName, @"Delete"))
                        {
                            a407dd9bf20f41339904d9ff5f2a29b2.AttributeList filter = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();

                            Services2.amj.jlo(filter, IXRARIX.Entities.TARIFF_AGREEMENT.siaDateBegin);
                            Services2.amj.jlo(filter, IXRARIX.Entities.TARIFF_AGREEMENT.sipTariffSection);
                            Services2.amj.jlo(filter, IXRARIX.Entities.TARIFF_AGREEMENT.sichConfigurationType);

                            switch (Services2.baj.lnu(process))
                            {
                                case IXRARIX.Entities.TARIFF_AGREEMENT agreement:
                                    {
                                        Services2.AttributeBinder.klv(agreement, filter);
                                        Services2.btv.njv(agreement, false, true);

                                        Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(localProcess, @"AGREEMENT_KEY",
                                            new cr.AgreementKey(Services2.StringFormatter.itw(Services2.axw.lfw(agreement)), Services2.aia.isv(Services2.dvc.a500cb15edc44322b5eed8facc9de560(Services2.ayn.d910d7893fbf492bb2b268d91cbc74a8(agreement)))));

                                        // AGREEMENT_ID is left unset for a Delete or for a
                                        // configuration type other than 1. afterEvaluation then
                                        // removes the key from the cache instead of adding it.
                                        if (Services2.IntConverter.jcw(Services2.dvd.b93406e8673b4d13875528b6a1cf9334(agreement)) == 1 &&
                                            !Services2.xd.hlt(processFunctionName, @"Delete"))
                                        {
                                            Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(localProcess, @"AGREEMENT_ID", Services2.aia.isv(Services2.ebb.spe(agreement)));
                                        }
                                        break;
                                    }
                                case IXRARIX.Entities.TARIFF_VALUE_GROUP paramValue:
                                    {
                                        // When the process already carries AGREEMENT_KEY, the key
                                        // set earlier is kept and this value group adds nothing.
                                        if (Services2.bai.lnr(Services2.baz.lpo(process), @"AGREEMENT_KEY") == null)
                                        {
                                            Services2.AttributeBinder.klv(paramValue, new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList());
                                            Services2.ays.lhs(Services2.bqr.ncw(Services2.bal.lnz(paramValue), IXRARIX.Entities.TARIFF_VALUE_GROUP.sipTariffAgreement), filter);
                                            Services2.btv.njv(paramValue, false, true);

                                            IXRARIX.Entities.TARIFF_AGREEMENT agreement = Services2.ebc.spg(paramValue);

                                            Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(localProcess, @"AGREEMENT_KEY",
                                                new cr.AgreementKey(Services2.StringFormatter.itw(Services2.axw.lfw(agreement)), Services2.aia.isv(Services2.dvc.a500cb15edc44322b5eed8facc9de560(Services2.ayn.d910d7893fbf492bb2b268d91cbc74a8(agreement)))));

                                            // Delete is not excluded here, unlike the agreement
                                            // branch. Removing a value group keeps its agreement's
                                            // cache entry, refreshed with the agreement id.
                                            if (Services2.IntConverter.jcw(Services2.dvd.b93406e8673b4d13875528b6a1cf9334(agreement)) == 1)
                                            {
                                                Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(localProcess, @"AGREEMENT_ID", Services2.aia.isv(Services2.ebb.spe(agreement)));
                                            }
                                        }

                                        break;
                                    }
                            }
                        }

                        break;
                    }
                case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.beforeEvaluation:
                    {
                        if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), @"Save"))
                        {
                            // В случае если устанавливается пользовательское значение, обнуляем подчиненные параметры
                            if (Services2.baj.lnu(process) is IXRARIX.Entities.TARIFF_VALUE_GROUP paramValue)
                            {
                                if (Services2.NullCheck.its(Services2.ebd.cd20f09c9c4f4f998bd2a9d78ff3e111(paramValue)) ||
                                    Services2.NullCheck.its(Services2.ebd.spp(paramValue)))
                                {
                                    // Формируем выборку подчиненных параметров
                                    a407dd9bf20f41339904d9ff5f2a29b2.AttributeList query = Services2.ebe.spv(@"IES.TARIFF_VALUE_GROUP",
                                        new dad11aa439984f138c730fb3eb2fe6b8.QueryOptions());

                                    Services2.aht.isg(query, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.TARIFF_VALUE_GROUP.sipTariffAgreement, IXRARIX.Entities.TARIFF_AGREEMENT.sicTariffParameters, IXRARIX.Entities.TARIFF_PARAMETER.siaCalcValue }));

                                    Services2.AttributeBinder.klv(paramValue, query);
                                    Services2.ast.kly(paramValue, false);

                                    // Формируем кэш необходимых данных
                                    __n2d3055e525471740f1cf4d44.CompositeFilter calcParameterValueMatching =
                                        new __n2d3055e525471740f1cf4d44.CompositeFilter();

                                    a407dd9bf20f41339904d9ff5f2a29b2.AttributeList calcValueParameterMatching =
                                        new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();

                                    // On failure spx is expected to set id through ref. id stays
                                    // null otherwise, and the save is aborted with a client error.
                                    if (!Services2.ebf.spx(paramValue,
                                            Services2.ayy.lij(Services2.DateFormatter.iuw(Services2.ebd.cd20f09c9c4f4f998bd2a9d78ff3e111(paramValue))),
                                            calcParameterValueMatching, calcValueParameterMatching, ref id))
                                    {
                                        throw new RaldaVia.Exceptions.ClientInformationException(id, "Сбор параметров вычисления", df3374ac5b1542bd9312d7e97c34526b.ClientErrorKind.Error, (Exception)null, (RaldaVia.Common.Process)null);
                                    }

                                    // Both calls run whenever this block is entered, even when
                                    // nothing was collected and the writes below are skipped.
                                    Services2.cuh.pwk(Services2.ebd.spp(paramValue), true);       //* Для корректного кэширования
                                    Services2.cuh.pwk(Services2.ebd.f3429e448d4748c9bddf1c546057094e(paramValue), true);         //* Для корректного кэширования

                                    // With an empty result both fields keep their current values
                                    // rather than being overwritten with empty data.
                                    if (Services2.axz.lgc(calcParameterValueMatching) > 0)
                                    {
                                        Services2.DateWriter.irn(Services2.ebd.spp(paramValue), Services2.anm.jpj(calcParameterValueMatching));
                                        Services2.DateWriter.irn(Services2.ebd.f3429e448d4748c9bddf1c546057094e(paramValue), Services2.anm.jpj(calcValueParameterMatching));
                                    }
                                }
                            }

                        }

                        break;
                    }
                //* Кэширование *
                case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.afterEvaluation:
                    {
                        string processFunctionName = Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process);

                        if (Services2.xd.hlt(processFunctionName, @"Save") ||
                            Services2.xd.hlt(processFunctionName, @"Delete"))
                        {
                            switch (Services2.bai.lnr(localProcess, @"AGREEMENT_KEY"))
                            {
                                case cr.AgreementKey column:
                                    {
                                        // AGREEMENT_KEY is cleared once it is consumed, so a later
                                        // stage on the same local process does not update the
                                        // cache again.
                                        Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(localProcess, @"AGREEMENT_KEY", null);

                                        switch (Services2.bai.lnr(localProcess, @"AGREEMENT_ID"))
                                        {
                                            // A Guid here means the agreement still qualifies, so
                                            // add or replace its entry. Any other value, null
                                            // included, removes the key.
                                            case System.Guid agreementId:
                                                {
                                                    cy.AgreementValue newAgreementScheme = new cy.AgreementValue(column, agreementId);

                                                    agreementCache
                                                        ?.AddOrUpdate(column, newAgreementScheme,
                                                            (key, value) => newAgreementScheme);

                                                    break;
                                                }
                                            default:
                                                {
                                                    agreementCache?.TryRemove(column, out _);

                                                    break;
                                                }
                                        }

                                        break;
                                    }
                            }
                        }

                        break;
                    }
            }

            // The base handling runs for every stage, including ones not matched above, and only
            // after the cache bookkeeping.
            Services2.dve.e392561058f549e0a1747d8070aa4b38(this, stage, process, processOutput);
        }

        /// <summary>
        /// This is an iterator: the null check and the exception run on the first MoveNext, not
        /// when the method is called. Keys absent from the cache are skipped, so the result can be
        /// shorter than the input; repeated keys yield repeated values.
        /// </summary>
        public IEnumerable<cy.AgreementValue> GetCachedValues(IEnumerable<cr.AgreementKey> agreementKeys)
        {
            cy.AgreementValue agreementValue;

            if (agreementCache is null)
            {
                throw new Exception(Services2.FileNameBuilder.hqx(Services2.ebh.f5449aa2ea754f33964c8e2a49e68b54(this), @" не стартован"));
            }

            foreach (cr.AgreementKey agreementKey in agreementKeys)
            {
                if (agreementCache.TryGetValue(agreementKey, out agreementValue))
                {
                    yield return agreementValue;
                }
            }
        }
    }
}
