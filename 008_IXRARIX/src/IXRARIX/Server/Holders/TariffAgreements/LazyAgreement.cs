/*
 * Wraps one tariff agreement. The section condition and the attribute paths it needs are read at
 * construction, while the full agreement, with its tariff groups, tariffs and coefficients, is
 * fetched only when Agreement is first read. IsNeeded tests a SCHET against the section condition
 * without triggering that fetch.
 */
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Threading;
using RaldaVia.Common;


namespace IXRARIX.Server.Holders.TariffAgreements
{
    public class LazyAgreement
    {
        /// <summary>
        /// Holds the deferred load of the full agreement. Under PublicationOnly, concurrent first
        /// readers may each run the factory, but one result is published to all of them. An
        /// exception is not cached, so a failed load is attempted again on the next read.
        /// </summary>
        private Lazy<Agreement> agreement;

        public LazyAgreement(TARIFF_AGREEMENT template)
        {
            // Only the ID is captured by the loader, which fetches its own fresh instance rather
            // than reusing the template.
            Guid id = template.TariffAgreementID.Value;

            SectionPaths = new PathsCollection();
            // With an empty condition SectionCondition stays null and SectionPaths stays empty, so
            // IsNeeded accepts every SCHET.
            if (template.TariffSection.Condition.IsEmpty)
            {
                SectionCondition = null;
            }
            else
            {
                // The stored condition text is parsed into an expression, and the attribute paths
                // it reads are added to SectionPaths.
                SectionCondition = XmlHRSerializer.ReadString(template.TariffSection.Condition.Value);
                Utilities.CollectRequiredAttributes(SectionCondition, SectionPaths);
            }

            agreement = new Lazy<Agreement>(() =>
            {
                TARIFF_AGREEMENT agreement = TARIFF_AGREEMENT.GetInstance(id, null);
                // Every attribute the Agreement constructor may read has to be listed here so that
                // a single fetch loads the whole agreement, including nested groups, tariffs and
                // coefficients.
                agreement.FetchAttributes = new PathsCollection
                {
                    new Path(TARIFF_AGREEMENT.siaCode),
                    new Path(TARIFF_AGREEMENT.siaName),
                    new Path(TARIFF_AGREEMENT.siaDateBegin),
                    new Path(TARIFF_AGREEMENT.sichConfigurationType),

                    new Path(TARIFF_AGREEMENT.sipTariffSection, TARIFF_SECTION.siaCondition),
                    new Path(TARIFF_AGREEMENT.sipTariffSection, TARIFF_SECTION.sipCompany),

                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.siaName),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.siaPriority),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.siaCondition),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.siaEntPath),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.siaEditDate),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sipTariffAgreement),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sipEntities),

                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaName),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaPriority),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaTariff),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaCustomLexem),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaIsDays),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaIsNotCoefficients),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaEditDate),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaTariffLexem),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.sipTariffGroup),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.sipSchetTariffType),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.sichTariffType),
                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.siaComment),

                    new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.sipCoefficientLexem, COEFFICIENT_LEXEM.siaCondition),

                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaName),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaPriority),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaCoefficient),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaCustomCondition),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsRdop),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsRvreat),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsMTR),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsRound),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaDecimals),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaEditDate),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaCalcCoefficient),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaSysDescription),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaEntPath),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaGroupName),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.sipTariffAgreement),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.sipLpu),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.sipEntities),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaComment),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsKslp),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsCalculateAndNotMultiply),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaIsSum),
                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.siaCoefficientType),

                    new Path(TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.sipCoefficientLexem, COEFFICIENT_LEXEM.siaCondition)
                };
                agreement.Fetch(false, true);
                return new Agreement(agreement);
            }, LazyThreadSafetyMode.PublicationOnly);
        }

        /// <summary>
        /// The first read runs the loader; later reads return the same cached Agreement.
        /// </summary>
        public Agreement Agreement => agreement.Value;
        public ILexem SectionCondition { get; }
        public PathsCollection SectionPaths { get; }

        /// <summary>
        /// A null condition means the agreement applies to every SCHET. Otherwise the evaluated
        /// result is cast to bool, so the condition must produce a boolean.
        /// </summary>
        public bool IsNeeded(SCHET schet) => SectionCondition is null || (bool)SectionCondition.Evaluate(schet, null);
    }
}
