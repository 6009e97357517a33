/*
 * Gives a tariff's amount for an evaluation context: it is the stored fixed Amount unless IsLexem
 * is set, in which case the stored Lexem is evaluated against the context and its result turned
 * into a decimal.
 */
namespace Tariffs
{
 using System;

 public partial struct Tariff
 {
   public Tariff(decimal tariff, bool isDays,
   string name, int schetTariffType, bool isNoCoeffs, bool isLexem,
   Lexemes.__n5caff4fa14f921b4dc733501 tariffLexem,
   string tarifAgrementName, string comment)
   {
     Amount=tariff;
     IsDays=isDays;
     Name=name;
     // A newly built tariff always starts with IsDirty false, whatever the arguments.
     IsDirty=false;
     CounterTariffType=schetTariffType;
     HasNoCoefficients=isNoCoeffs;
     IsLexem=isLexem;
     Lexem=tariffLexem;
     AgreementName=tarifAgrementName;
     Comment=comment;
   }
   public decimal Evaluate(Evaluation.EvaluationContext context)
   {
     if(IsLexem)
     {
      try
      {
       System.Object result=Runtime.azl.lhq(Lexem,context,null);
       // A null evaluation result gives zero instead of an error.
       if(result==null)
       {
        return decimal.Zero;
       }
       System.Double?number=result as System.Double?;
       if(number.HasValue)
       {
        return Runtime.bax.e5d459dbe44d4acd981ff2697f38a05b(number.Value);
       }
       // Non-double results go through Runtime.tn and then Runtime.bay, which fills value by ref;
       // a false return gives zero.
       decimal value=default(decimal);
       if(Runtime.bay.c4108f5192c44303baecad3b7ba6cc5d(Runtime.tn.c941a87106974a8e8624af1e9e17583c(result),ref value))
       {
        return value;
       }
       return decimal.Zero;
      }
      catch(System.Exception ex)
      {
       // Any failure is rethrown as a new exception whose message is built with the tariff's Name,
       // keeping the original as the inner exception.
       throw new System.Exception(Runtime.xt.hod("",Name),ex);
      }
     }
     else
     {
      return Amount;
     }
   }
 }
}
