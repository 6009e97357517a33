/*
 * Prices a case as the sum of its separately priced services plus the case's own tariff. The case
 * tariff is multiplied by coefficients merged per group and then by the number of days, and every
 * step is recorded in listItem. Combine turns each group of coefficients into one value of 1 plus
 * the members' sum, capped at 1.8. On a temporary account the results are written back to the case
 * and its services. On any other account the billed SUMV is checked against the computed total,
 * and a mismatch is reported as error "101".
 */
namespace IXRARIX.Server.Expertise;

public class TariffCheckUslNormZaporoje : TariffCheckBase
{
    /// <summary>
    /// Returns true when the billed sum does not match the computed one, and false when it matches.
    /// The trace rows in listItem are typed "У" for service tariff, "К" for coefficient, "Д" for
    /// quantity, "Т" for case tariff, " " for rounding and "С " for services added.
    /// </summary>
    protected override bool InnerEvaluate(GEst.Common.BaseObject item, out string description, HashSet<string> errorslist, List<RaldaVia.Common.Process> process, List<IXRARIX.Entities.TariffItem> listItem)
    {
        var schetSluch = (IXRARIX.Entities.OMS_SCHET_SLUCH)item;

        description = null;
        // Progress marker (3, 1, 2, 4, 10, 33, 34) that is read only by the catch block, to show
        // in the error text where the calculation stopped.
        var currentStep = 0;
        try
        {
            var sbfinal = new System.Text.StringBuilder();
            decimal ourPrice = 0.0m;
            decimal tariff = 0.0m;
            // The completion date DATE_Z_2 must be set, because its Value is read here; otherwise
            // the error is wrapped with marker 0.
            TariffInfo BaseTariff = tarifVerify.GetBaseTariff(schetSluch, schetSluch.SchetSluchAccomplished.DATE_Z_2.Value);

            // First trace row: the agreement name, with zero value and step.
            listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "", TarifAgrementName=BaseTariff.TarifAgrementName, Name = BaseTariff.TarifAgrementName, Value = "0", StepValue = "0"});

            // Case coefficients are merged per group by Combine before they are multiplied in.
            var listCoefficient = Combine(tarifVerify.GetCoefficients(schetSluch));

            currentStep = 3;

            var summa = 0.0m;
            var sb = new System.Text.StringBuilder();

            // Services whose tariff is not found (IsFind false) are skipped entirely and add
            // nothing to summa.
            foreach (IXRARIX.Entities.OMS_SCHET_USL schetUsl in schetSluch.SchetUsls)
            {
                sb = new System.Text.StringBuilder();
                var uslPrice = 0.0m;
                TariffInfo BaseTariff1 = tarifVerify.GetBaseTariff(schetUsl, schetSluch.SchetSluchAccomplished.DATE_Z_2.Value);
                if (BaseTariff1.IsFind)
                {
                    // Service coefficients are looked up on the case's completion date and merged
                    // per group.
                    var listCoefficient1 = Combine(tarifVerify.GetCoefficients(schetUsl, schetSluch.SchetSluchAccomplished.DATE_Z_2.Value));

                    uslPrice = BaseTariff1.Tariff(schetUsl);
                    listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "У", TarifAgrementName = BaseTariff1.TarifAgrementName, Name = BaseTariff1.Name, Value = uslPrice.ToString(), StepValue = uslPrice.ToString() });
                    sb.AppendFormat("({0}){1} ", BaseTariff1.Name, uslPrice.ToString("0.00"));

                    var value = uslPrice;
                    if (!BaseTariff1.IsNoCoeffs)
                    {
                        foreach (CoefficentInfo ci in listCoefficient1)
                        {
                            // IsNotMultiply coefficients add no factor and no trace row, but they
                            // can still be stored as attributes after pricing.
                            if (ci.IsNotMultiply) continue;
                            uslPrice *= ci.Coefficent;
                            sb.AppendFormat("* ({0}){1} ", ci.Comment ?? "K", ci.Coefficent.ToString("0.00"));
                            // Rounding is applied after each rounding coefficient. For example,
                            // 100 × 1.235 = 123.5, which becomes 124 with Decimals 0.
                            if (ci.IsRound)
                            {
                                uslPrice = Math.Round(uslPrice, ci.Decimals, MidpointRounding.AwayFromZero);
                                sb.AppendFormat("(={0}) ", uslPrice.ToString("0.00"));
                            }
                            listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "К", TarifAgrementName = ci.TarifAgrementName, Name = ci.Name, Value = ci.Coefficent.ToString(), StepValue = uslPrice.ToString(), RoundValue= ci.IsRound? ci.Decimals.ToString():null });                            
                        }
                    }
                    // Per-quantity services are multiplied by KOL_USL, with null treated as 1,
                    // then rounded to cents. For example, 120.00 × 3 = 360.00.
                    if (BaseTariff1.IsDays)
                    {
                        uslPrice *= schetUsl.KOL_USL.IsNull ? 1.0m : schetUsl.KOL_USL.Value;
                        uslPrice = Math.Round(uslPrice, 2, MidpointRounding.AwayFromZero);
                        sb.AppendFormat("* (кол-во){0} (={1}) ", schetUsl.KOL_USL.IsNull ? 1.0m : schetUsl.KOL_USL.Value, uslPrice.ToString("0.00"));
                        listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "Д", TarifAgrementName = BaseTariff.TarifAgrementName, Name = "Умножаем на количество", Value = (schetUsl.KOL_USL.IsNull ? 1.0m : schetUsl.KOL_USL.Value).ToString(), StepValue = uslPrice.ToString() });
                    }
                    // The service price and its formula text are saved on the row whether or not
                    // the account is temporary.
                    schetUsl.OurPrice.Value = Math.Round(uslPrice, 2, MidpointRounding.AwayFromZero);
                    schetUsl.COMENTU.Value = sb.ToString();
                    if (schetSluch.SchetZap.Schet is IXRARIX.Entities.TEMP_SCHET)
                    {
                        schetUsl.OurPrice.Value = Math.Round(uslPrice, 2, MidpointRounding.AwayFromZero);

                        // Update processes are queued only when a process list is supplied, and
                        // only for temporary accounts.
                        if (process != null)
                        {
                            process.Add(GEst.Processes.LowLevel.KernelUpdateProcess.Create(schetUsl));
                        }
                    }
                    // Services are summed after rounding to cents, so summa matches the prices
                    // stored on the rows.
                    summa += Math.Round(uslPrice, 2, MidpointRounding.AwayFromZero);
                    // Service formulas are joined with "+", and the case formula follows them.
                    sbfinal.AppendFormat(sbfinal.Length == 0 ? "({0})" : "+ ({0})", sb.ToString());
                    // On temporary accounts, each coefficient with Info is written to the service
                    // as an attribute named by Info.
                    foreach (CoefficentInfo ci in listCoefficient1)
                    {
                        if (schetSluch.SchetZap.Schet is IXRARIX.Entities.TEMP_SCHET)
                        {
                            if (ci.Info != null)
                            {
                                schetUsl.SetAttribute(new GEst.Expression.StepString(ci.Info), ci.Coefficent);
                            }
                        }
                    }
                }

            }
            if (summa > 0.0m)
            {
                ourPrice = tariff = summa;
                sb.AppendFormat("={0} ", ourPrice.ToString("0.00"));
            }
            currentStep = 1;

            // Base tariff of the case itself; it is also the value that goes to TARIF on temporary
            // accounts.
            tariff = BaseTariff.Tariff(schetSluch);
            sbfinal.AppendFormat("({0}){1} ", BaseTariff.Name, tariff.ToString("0.00"));
            currentStep = 2;
            listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "Т", TarifAgrementName = BaseTariff.TarifAgrementName, Name = BaseTariff.Name, Value = tariff.ToString(), StepValue = tariff.ToString() });   
            var USL_OK = (RaldaVia.Entities.SP_USLOVPOMU_Entity)(schetSluch.SchetSluchAccomplished.USL_OK == null ? 3 : (Int32)schetSluch.SchetSluchAccomplished.USL_OK.PrimaryKey);

            currentStep = 4;

            // Null or zero KD is treated as one day.
            var days = Convert.ToDecimal(schetSluch.KD.IsNull || schetSluch.KD.Value == 0m ? 1 : schetSluch.KD.Value);

            var value1 = ourPrice = tariff;
            // IsNoCoeffs leaves the case amount equal to the bare tariff.
            if (!BaseTariff.IsNoCoeffs)
            {
                foreach (CoefficentInfo ci in listCoefficient)
                {
                    if (ci.IsNotMultiply) continue;
                    value1 *= ci.Coefficent;
                    sbfinal.AppendFormat("* ({0}){1} ", ci.Comment ?? "T",ci.Coefficent.ToString("0.00"));

                    // RoundValue in the trace carries Decimals only for coefficients that round.
                    if (ci.IsRound)
                    {
                        value1 = Math.Round(value1, ci.Decimals, MidpointRounding.AwayFromZero);
                        sbfinal.AppendFormat("(={0}) ", value1.ToString("0.00"));
                        listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "К", TarifAgrementName = ci.TarifAgrementName, Name = ci.Name, Value = ci.Coefficent.ToString(), StepValue = value1.ToString(), RoundValue = ci.Decimals.ToString() });
                    }
                    else
                    {
                        listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "К", TarifAgrementName = ci.TarifAgrementName, Name = ci.Name, Value = ci.Coefficent.ToString(), StepValue = value1.ToString() });
                    }
                }
                ourPrice = value1;
            }
            // Days are applied after the coefficients. For example, 1000 × 1.2 = 1200, and 1200 ×
            // 5 = 6000.
            if (BaseTariff.IsDays)
            {
                ourPrice *= days;
                sbfinal.AppendFormat("* (кол-во){0} (={1}) ", days, ourPrice.ToString("0.00"));
                listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "Д", TarifAgrementName = BaseTariff.TarifAgrementName, Name = "Умножаем на количество", Value = days.ToString(), StepValue = ourPrice.ToString() });
            }
            // The case part is rounded to cents, then the services are added. For example, 6000.00
            // + 360.00 = 6360.00.
            ourPrice = Math.Round(ourPrice, 2, MidpointRounding.AwayFromZero);
            sbfinal.AppendFormat("={0} ", ourPrice.ToString("0.00"));
            listItem.Add(new IXRARIX.Entities.TariffItem() { Type = " ", TarifAgrementName = BaseTariff.TarifAgrementName, Name = "Округляем", Value = "", StepValue = ourPrice.ToString(), RoundValue="2" });
            if (summa > 0.0m)
            {
                ourPrice += summa;
                listItem.Add(new IXRARIX.Entities.TariffItem() { Type = "С ", TarifAgrementName = BaseTariff.TarifAgrementName, Name = "Прибавляем услуги", Value = summa.ToString(), StepValue = ourPrice.ToString() });
            }
            currentStep = 10;

            // OurPrice receives the computed total for every account type.
            schetSluch.OurPrice.Value = Math.Round(ourPrice, 2, MidpointRounding.AwayFromZero);

            // On a temporary account SUMV is overwritten with the computed total, and TARIF is set
            // to null when the case tariff is zero.
            if (schetSluch.SchetZap.Schet is IXRARIX.Entities.TEMP_SCHET)
            {
                currentStep = 33;
                schetSluch.SUMV.Value = ourPrice;
                if (tariff == 0.0m)
                {
                    schetSluch.TARIF.IsNull = true;
                }
                else
                {
                    schetSluch.TARIF.Value = Math.Round(tariff, 2, MidpointRounding.AwayFromZero);
                }
            }

            // For any other account an exact match with SUMV is required; any difference records
            // "101" and returns true.
            if (!(schetSluch.SchetZap.Schet is IXRARIX.Entities.TEMP_SCHET))
            {
                currentStep = 34;
                if (Math.Abs(schetSluch.SUMV.Value - ourPrice) > 0.0M)
                {
                    errorslist.Add("101");
                    description = "Не верно рассчитан тариф";
                    return true;
                }
            }



        }
        catch (Exception exception)
        {
            // All errors are rethrown with IDCASE, SL_ID and the stage marker, keeping the
            // original as the inner exception.
            throw new Exception(String.Format("Ошибка в расчете! IDCASE: {0} SL_ID: {1} Метка: {2}",
                    schetSluch.SchetSluchAccomplished.GetAttributeAsString(IXRARIX.Entities.SCHET_SLUCH.siaIDCASE),
                    schetSluch.GetAttributeAsString(IXRARIX.Entities.SCHET_SLUCH.siaSL_ID),
                    currentStep),
                exception);
        }

        return false;
    }


    /// <summary>
    /// Collapses coefficients sharing a GroupName into a single entry valued at 1 plus the members'
    /// sum. The value is capped at 1.8 unless a member with IsRvreat has been met. Entries without
    /// a group are returned unmerged.
    /// </summary>
    private List<CoefficentInfo> Combine(List<CoefficentInfo> list)
    {
        Dictionary<string, CoefficentInfo> dict = new Dictionary<string, CoefficentInfo>();
        List<string> keys0 = new List<string>();
        List<string> keys = new List<string>();
        foreach (var item in list)
        {
            CoefficentInfo coefficent;
            // Entries with no group name get a unique GUID key so they never combine.
            if (String.IsNullOrEmpty(item.GroupName))
            {
                dict.Add(Guid.NewGuid().ToString(), item);
                continue;
            }
            // The group's first member is used as its entry and renamed to the group name.
            if (!dict.TryGetValue(item.GroupName, out coefficent!))
            {
                coefficent = item;
                coefficent.Name = coefficent.GroupName;
                dict.Add(coefficent.GroupName, coefficent);
            }
            // Once a member with IsRvreat is met, the cap no longer applies to that group for that
            // member and the ones after it.
            if (item.IsRvreat)
            {
                keys.Add(item.GroupName);
            }
            // For example, 0.2 and then 0.3 give 1.2 and then 1.5.
            if (!keys0.Contains(coefficent.GroupName))
            {
                coefficent.Coefficent += 1.0m;
                keys0.Add(coefficent.GroupName);
            }
            else
            {
                coefficent.Coefficent += item.Coefficent;
            }
            // For example, 0.5 and 0.4 reach 1.9, which is cut to 1.8 when no IsRvreat member has
            // been seen.
            if (coefficent.Coefficent > 1.8m && !keys.Contains(item.GroupName))
            {
                coefficent.Coefficent = 1.8m;
            }
            dict[coefficent.GroupName] = coefficent;
        }
        return dict.Values.ToList();
    }
    /// <summary>
    /// Fixed display name of this check.
    /// </summary>
    public override string Name
    {
        get
        {
            return "Проверка тарифов Запорожской Области";
        }
    }



}
