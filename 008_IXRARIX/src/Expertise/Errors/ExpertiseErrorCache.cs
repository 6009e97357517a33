/*
 * Caches expertise error records in memory, grouped by a string key, and returns the latest record
 * for a key. LoadEntries builds a query over the entity set named in code and filters it by a
 * fixed list of fields and condition groups. It reads every row while holding the lock created in
 * the constructor. FindLatestRecord reads the grouped lists, can filter them by a date cutoff, and
 * orders them by a date taken from each record.
 */
using System;
using System.Linq;
using System.Collections.Generic;
namespace Expertise.Errors
{
    public class ExpertiseErrorCache : RecordCacheBase<string, System.Collections.Generic.List<ExpertiseRecord>>
    {
        public ExpertiseErrorCache ()
        {
            // The lock must exist before LoadEntries runs, because loading takes and releases it
            // around the whole read.
            dnr = new System.Threading.ReaderWriterLock();AppServices.bfb275d967ce4898b4e90fdf6e10332f.fdbef76bf88448ba83d0ac48c1257ca4(this, "Холдер ошибок экспертизы");b892b655337c472e8ea74fddd66c4814=this;
    }
/// <summary>
/// The dictionary from the base call is filled in place. The MessageList dns is kept as a field
/// because FindLatestRecord passes it along with each record it returns.
/// </summary>
protected override void LoadEntries(System.Collections.Generic.Dictionary<string, object> parameters){AppServices.bwl.d987eb53df874a44a698f54787070f4c(this,parameters);System.Collections.Generic.IDictionary<string, System.Collections.Generic.List<ExpertiseRecord>> entries=base.f5e6d9c21b1c44728b4f932e3a83b8b6(parameters,true);dns=new MessageList();AppServices.aaf.gsl(dns, ExpertiseRecord.f94ad56a3ab1410f839bcbb677912a84);AppServices.aaf.gsl(dns, ExpertiseRecord.__n472cce24891f296bcad4af0f);AppServices.aaf.gsl(dns, ExpertiseRecord.__n39f2c1ce886eedc1274a80aa);AppServices.aaf.gsl(dns, ExpertiseRecord.b99ce529c61f4b28a3dda67d836e92d2);AppServices.aaf.gsl(dns, ExpertiseRecord.abf8dc2e1ef84954ad7a9bb09379fed6);AppServices.aaf.gsl(dns, ExpertiseRecord.__n8170dc30ba625dfb32d1ec95);AppServices.aaf.gsl(dns, ExpertiseRecord.ff0256157071442ba69df396061b2524);AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__n78e3d59d5e0e0ec0ea76cd55}));AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__n589642a4f4eab32c18c9c0b0}));AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__n3d148270d51f7337498a0215}));AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__n9eaf346ae63f6b5118d8428e}));AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__n584056fa79f20111686c7d5a}));AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__ndcaa5f337d86feda988d3874,ColumnKeys.fb02d88106f24571b7bf0552873a95e8}));AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(dns, new ConditionGroup(new Condition[]{ExpertiseRecord.__ne05fb1706c9cf8a29f5c4815, RecordFields.__n157957b20ff686accf08e573, ColumnNames.__ne7a1f0f162e74f6534f33157,ColumnKeys.fb02d88106f24571b7bf0552873a95e8}));var query=new EntityQuery("IES.EXPERTISE_ERROR");
AppServices.bb49935e02d24075867b5223ae0f63aa.dd5f91d2afa44649986861e2dd16f2aa(query,dns);query.e175b5af764c45259d873157d8e4aad3=true;var plan=AppServices.xc.fzr(query);AppServices.bwm.ntf(dnr,LockEvent.a9da568ab9c24bd7a05db27db2d21812);try {
    var enumerator=AppServices.xi.db946380298440af9b4a9670db3e6dd6(plan);try {
    // The same key expression is used for the check, the creation and the add. A key seen for the
    // first time gets a new empty list, and records are appended in enumeration order.
    while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(enumerator)){var record=(ExpertiseRecord)(object)enumerator.Current;if (!entries.ContainsKey(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.ayh.kvn(record)))) {
    entries[AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.ayh.kvn(record))]=new System.Collections.Generic.List<ExpertiseRecord>();
    }entries[AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.ayh.kvn(record))].Add(record);}
} finally {
    // The enumerator is released in its own finally, before the outer finally releases the lock,
    // so both happen even if reading a record throws.
    if (enumerator!=null) {
    AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(enumerator);}
}
} finally {AppServices.e0592fcece2e4383a2cd49dc34391eca.ntj(dnr);}}public ExpertiseRecord FindLatestRecord(string _sPolis, System.Nullable<System.DateTime> _dDate){var matchesCutoff=new System.Func<ExpertiseRecord, bool>(record=>{var temp=AppServices.xk.gbb(AppServices.bwo.a61f52efa08b4440bd96b2a5a6f503f9(record));if(_dDate.HasValue ? AppServices.yv.gmf(temp,_dDate.GetValueOrDefault()) : false){if(!AppServices.xj.gav(AppServices.bwo.nto(record))){temp=AppServices.xk.gbb(AppServices.bwo.nto(record));if(!_dDate.HasValue) {
// A record passes only when a date is given and the check on its first field holds. If its second
// field is non-empty per gav, that field must also pass the second check.
return false;
}return AppServices.yv.gme(temp,_dDate.GetValueOrDefault());
}return true;
}else {
return false;
}});if (innerHashtable == null || innerHashtable.Count == 0 || innerHashtable.TryGetValue(_sPolis,out System.Collections.Generic.List<ExpertiseRecord> list)==false) {
    // A null or empty table, or an unknown key, yields null.
    return null;
}if (!_dDate.HasValue) {
    // With no date, every record for the key competes. OrderByDescending is stable, so for dates
    // 3, 7, 7 in load order the first record dated 7 is returned.
    return (ExpertiseRecord)AppServices.bwn.f5f2cf8e50654c82ba7760693197bc4b(list.OrderByDescending(record=>AppServices.xk.gbb(AppServices.bwo.a61f52efa08b4440bd96b2a5a6f503f9(record))).FirstOrDefault(),dns);
}var item=list.Where(matchesCutoff).OrderByDescending(record=>AppServices.xk.gbb(AppServices.bwo.a61f52efa08b4440bd96b2a5a6f503f9(record))).FirstOrDefault();
// With a date, null is returned when no record passes the cutoff.
if ((object)item!=null) {
    return (ExpertiseRecord)AppServices.bwn.f5f2cf8e50654c82ba7760693197bc4b(item,dns);
}return null;}
    }
}
