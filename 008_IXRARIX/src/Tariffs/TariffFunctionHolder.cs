/*
 * Keeps an in-memory map from AgreementKey to AgreementEntry for "IES.TARIFF_AGREEMENT" records
 * and keeps it in step with Save and Delete processes on agreements and tariff value groups.
 * SaveState builds the map from a query and stores it under "inner", and LoadState installs that
 * map as the cache. ExecuteProcess works in two stages. In its first stage it records the affected
 * key, and sometimes the agreement id, on the target process. In the LoadLookupData stage it reads
 * them back and either upserts or removes the cache entry. GetValuesByKeys reads the cache.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.Common;


namespace Tariffs
{
	partial class TariffFunctionHolder : LockEvent
	{
		public TariffFunctionHolder():base(){
AppServices.bfb275d967ce4898b4e90fdf6e10332f.fdbef76bf88448ba83d0ac48c1257ca4(this, "Холдер функций тарифа");this.defaultInstance = this;}
		
/// <summary>
/// Builds a new dictionary rather than copying cache. The query filters on one agreement column
/// equal to 1 and selects two columns. Each row's key is built the same way as in ExecuteProcess,
/// and a later row with an equal key overwrites an earlier one.
/// </summary>
protected override void SaveState(Dictionary<String, object> values){
AppServices.bwl.d987eb53df874a44a698f54787070f4c(this, values);ConcurrentDictionary<AgreementKey, AgreementEntry> agreements = new ConcurrentDictionary<AgreementKey, AgreementEntry> ();FilterClause filter = new FilterClause(__n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.__n2afe5ead9a7794c8605b2a9e, new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(1));EntityQuery query = new EntityQuery("IES.TARIFF_AGREEMENT", filter);EntityQuery selectQuery = query;MessageList columns = new MessageList();AppServices.aaf.gsl(columns, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.__n127e633f4fa489588abdd2fb);AppServices.aaf.gsl(columns, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.b48533b7098b4892bc4e5927d2386bea);AppServices.bb49935e02d24075867b5223ae0f63aa.dd5f91d2afa44649986861e2dd16f2aa(selectQuery, columns);AppServices.xh.a26142cc060d4e48824087cab74c5bc8(query, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.__n127e633f4fa489588abdd2fb, true);using (IEnumerator<ActEntry> entries = AppServices.xi.db946380298440af9b4a9670db3e6dd6(AppServices.xc.fzr(query))) {while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(entries)) {ActEntry entry = entries.Current;__n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75 agreement = (__n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75)(object)entry;AgreementKey key = new AgreementKey(AppServices.xk.gbb(AppServices.d9858517a4e44657aa4996f0ab82a98c.db1637d37107424c886232d6dce19e91(agreement)), AppServices.ab3a90944ad14fb18ac2b7c66227bff5.e5e810be9a0740eba2ba406202a5eb38(AppServices.f0a38be581464c54a318cb0d16eb8ae8.okz(AppServices.aip.imt(agreement))));agreements[key] = new AgreementEntry(key, AppServices.ab3a90944ad14fb18ac2b7c66227bff5.e5e810be9a0740eba2ba406202a5eb38(AppServices.ade8faa65ceb48ffa2b76a2f392a09bd.plz(agreement)));}}values["inner"] = agreements;}
		
/// <summary>
/// Setting cache to null makes GetValuesByKeys throw and makes the cache updates in ExecuteProcess
/// no-ops until LoadState runs again.
/// </summary>
protected override void __n6956e68699f2f07e3cece652(){
AppServices.b3dd3f8656c146f1b83ec53d3cd6f2a3.ffb4a267f3114d36b21a070c735e8fb0(this);cache = null;}
		
/// <summary>
/// This throws if "inner" is missing or holds another type. The map must therefore come from
/// SaveState.
/// </summary>
protected override void LoadState(Dictionary<String, object> values){
cache = (ConcurrentDictionary<AgreementKey, AgreementEntry>)values["inner"];AppServices.bwl.ntc(this, values);}
		
/// <summary>
/// The base subscriptions come first. Then Save and Delete are added for agreements and for value
/// groups, four entries in all, so that ExecuteProcess sees both kinds of entity.
/// </summary>
public override List<ActionDescriptor> GetEventSubscriptions(){
List<ActionDescriptor> temp = AppServices.bwi.d91091bb0e9b4916b3421c8a05a0d8ed(this);
temp.Add(new ActionDescriptor("Save", "IES.TARIFF_AGREEMENT"));temp.Add(new ActionDescriptor("Save", "IES.TARIFF_VALUE_GROUP"));temp.Add(new ActionDescriptor("Delete", "IES.TARIFF_AGREEMENT"));temp.Add(new ActionDescriptor("Delete", "IES.TARIFF_VALUE_GROUP"));return temp;}
		
public override void ExecuteProcess(ProcessStage method, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output){
// targetProcess is resolved once and then used as the shared slot store for "AGREEMENT_KEY" and
// "AGREEMENT_ID" across the stages.
string mnemonic = default (string);RaldaVia.Common.Process targetProcess = AppServices.akl.c046d4e417d84958b77d47f221a8bf0d(process);switch (method){
case ProcessStage.f3bd3842e887407189860f4f60e121a0: 
// The agreement branch ends with break, which leaves the whole switch, so the value-group check is
// skipped. The base handler at the end still runs. "AGREEMENT_ID" is set only when the tested
// value equals 1 and the process is not a Delete. Its absence later tells LoadLookupData to remove
// the entry. A value group sets the slots only when no key is stored yet, so a key already stored
// for the process is not overwritten. In that case the key comes from the group's agreement, and
// the Delete condition is not checked.
mnemonic = AppServices.ProcessNames.itw(process);if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(mnemonic, "Save") || AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(mnemonic, "Delete")){MessageList columnList = new MessageList();AppServices.aaf.gsl(columnList, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.__n127e633f4fa489588abdd2fb);AppServices.aaf.gsl(columnList, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.b48533b7098b4892bc4e5927d2386bea);AppServices.aaf.gsl(columnList, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.__n2afe5ead9a7794c8605b2a9e);MessageList columns = columnList;object data = AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith(process);__n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75 agreement = data as __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75;if (agreement != null){AppServices.aep.hqo(agreement, columns);AppServices.avq.klj(agreement, false, true);AppServices.abl.be72b9906364425f8fd770f4abf61f1b(targetProcess, "AGREEMENT_KEY", new AgreementKey(AppServices.xk.gbb(AppServices.d9858517a4e44657aa4996f0ab82a98c.db1637d37107424c886232d6dce19e91(agreement)), AppServices.ab3a90944ad14fb18ac2b7c66227bff5.e5e810be9a0740eba2ba406202a5eb38(AppServices.f0a38be581464c54a318cb0d16eb8ae8.okz(AppServices.aip.imt(agreement)))));if (AppServices.b83437399c6240e4a75252ce89ace40f.gjy(AppServices.cbi.cd6b2f760493456fab2bc7cd191f0655(agreement)) == 1 && !AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(mnemonic, "Delete"))AppServices.abl.be72b9906364425f8fd770f4abf61f1b(targetProcess, "AGREEMENT_ID", AppServices.ab3a90944ad14fb18ac2b7c66227bff5.e5e810be9a0740eba2ba406202a5eb38(AppServices.ade8faa65ceb48ffa2b76a2f392a09bd.plz(agreement)));break;}__n2ada853768fa0b206f548f12.__nb32a72e58160d892c8f61ca1 valueGroup = data as __n2ada853768fa0b206f548f12.__nb32a72e58160d892c8f61ca1;if (valueGroup != null){if (AppServices.ProcessLookup.itu(AppServices.akl.c046d4e417d84958b77d47f221a8bf0d(process), "AGREEMENT_KEY") == null){AppServices.aep.hqo(valueGroup, new MessageList());AppServices.ait.ce74ee2b765941d4a7a7c14b1cef9e92(AppServices.atm.kfg(AppServices.ajx.d7fe9c6f51b244a9940741d30e89061f(valueGroup), __n2ada853768fa0b206f548f12.__nb32a72e58160d892c8f61ca1.ce0d97e5edad4ff0847afd0ec7e6dbff), columns);AppServices.avq.klj(valueGroup, false, true);__n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75 groupAgreement = AppServices.af7a9535a4a5481f8efa35e7de9c4359.pmb(valueGroup);AppServices.abl.be72b9906364425f8fd770f4abf61f1b(targetProcess, "AGREEMENT_KEY", new AgreementKey(AppServices.xk.gbb(AppServices.d9858517a4e44657aa4996f0ab82a98c.db1637d37107424c886232d6dce19e91(groupAgreement)), AppServices.ab3a90944ad14fb18ac2b7c66227bff5.e5e810be9a0740eba2ba406202a5eb38(AppServices.f0a38be581464c54a318cb0d16eb8ae8.okz(AppServices.aip.imt(groupAgreement)))));if (AppServices.b83437399c6240e4a75252ce89ace40f.gjy(AppServices.cbi.cd6b2f760493456fab2bc7cd191f0655(groupAgreement)) == 1)AppServices.abl.be72b9906364425f8fd770f4abf61f1b(targetProcess, "AGREEMENT_ID", AppServices.ab3a90944ad14fb18ac2b7c66227bff5.e5e810be9a0740eba2ba406202a5eb38(AppServices.ade8faa65ceb48ffa2b76a2f392a09bd.plz(groupAgreement)));}}}
break;
case ProcessStage.LoadEntityData: 
if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.ProcessNames.itw(process), "Save")){
// This runs only for Save of a value group when either of the two checks holds. A failed
// computation throws ClientInformationException with mnemonic as filled by the ref call. Otherwise
// the result is written when the command reports a count above zero, and null is written when it
// does not.
__n2ada853768fa0b206f548f12.__nb32a72e58160d892c8f61ca1 temp = AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith(process) as __n2ada853768fa0b206f548f12.__nb32a72e58160d892c8f61ca1;if (temp != null){if (AppServices.xj.gax(AppServices.cjd.pmi(temp)) || AppServices.xj.gax(AppServices.cjd.ac751c8195be48059aab22a8e7afc4d8(temp))){MessageList valueGroups = AppServices.cje.pmm("IES.TARIFF_VALUE_GROUP", new __nb4e874d8b55b362c48396b2b.f963a9348d164349848c15a52bdd66e8());AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(valueGroups, new ConditionGroup(new Condition[] {__n2ada853768fa0b206f548f12.__nb32a72e58160d892c8f61ca1.ce0d97e5edad4ff0847afd0ec7e6dbff, __n02065e21383ebed91fd16632.bdb85c3364f64cf2a5989ef17ce08b75.__n6bf341cc90ab768464e5de1b, __ned6d1ae0d36815323d2afd0d.__n5ff197c23056779c86508f5a.dac29d29034e4ce8a836c2a89ac9a4f8}));AppServices.aep.hqo(temp, valueGroups);AppServices.aeq.e2eb52057c2249c4a45848e745a4b493(temp, false);ExpertiseCommand command = new ExpertiseCommand();if (!AppServices.e5bac82e01a64b92a310be1c22c3bb20.f3e87ffe9ce448848b289bb09ff9f6f2(temp, AppServices.aiv.inw(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cjd.pmi(temp))), command, ref mnemonic))throw new RaldaVia.Exceptions.ClientInformationException(mnemonic, "Сбор параметров вычисления", __n03f96542769fd34a8ab19812.__nb334a5c281ee06c86a4f884c.Server);AppServices.wy.fzb(AppServices.cjd.ac751c8195be48059aab22a8e7afc4d8(temp), AppServices.b4894b188faa488188d4741dbe8d891b.ilk(command) > 0 ? AppServices.aba.gwn(command) : null);}}}
break;
case ProcessStage.LoadLookupData: 
// The key slot is cleared right after reading, so a second pass over the same process finds no key
// and changes nothing. A slot that holds a value other than an AgreementKey is ignored.
mnemonic = AppServices.ProcessNames.itw(process);if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(mnemonic, "Save") || AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(mnemonic, "Delete")){object keyValue = AppServices.ProcessLookup.itu(targetProcess, "AGREEMENT_KEY");if (keyValue is AgreementKey){AgreementKey agreementKey = (AgreementKey)keyValue;AppServices.abl.be72b9906364425f8fd770f4abf61f1b(targetProcess, "AGREEMENT_KEY", null);object idValue = AppServices.ProcessLookup.itu(targetProcess, "AGREEMENT_ID");if (idValue is System.Guid) {
// The update delegate returns the new entry, so an existing entry for the key is replaced. When
// cache is null the null-conditional call skips the update silently.
System.Guid agreementId = (System.Guid)idValue;AgreementEntry entry = new AgreementEntry(agreementKey, agreementId);cache?.AddOrUpdate(agreementKey, entry, delegate(AgreementKey k, AgreementEntry v) { return entry; });} else {
// A missing or non-Guid id means the entry is removed, and a missing key is not an error.
AgreementEntry removed;cache?.TryRemove(agreementKey, out removed);}}}
break;
}
AppServices.d560b42de9084eceb8e1b54494e7cf7b.olc(this, method, process, output);}
		
public IEnumerable<AgreementEntry> GetValuesByKeys(IEnumerable<AgreementKey> keys){
// Because this is an iterator, the null-cache exception is raised on the first MoveNext, not when
// the method is called. Keys that are not in the cache are skipped, so the result can be shorter
// than keys. Duplicate keys yield the same entry twice.
if (cache == null)throw new Exception(AppServices.ra.eyp(AppServices.c642a495553f4bd089684a2e7b88495d.c9af232e16994b8c885faebb19dc4d39(this), " не стартован"));foreach(AgreementKey key in keys){AgreementEntry value;if (cache.TryGetValue(key, out value))yield return value;}}
		
	}
}
