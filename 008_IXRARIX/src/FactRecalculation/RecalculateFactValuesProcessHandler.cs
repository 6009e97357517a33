/*
 * Recalculates fact values of cases and keeps payment-related data in step, driven by one run
 * process and two subscribed events. Initialize stores the plan-section lookup in gqj, and every
 * branch that reads plan sections goes through it, so Initialize must run before
 * ProcessRecalculation or ExecuteStep. ProcessRecalculation takes a list of case ids, loads their
 * SCHET_ITEM_FAKT rows expanded along paths taken from plan sections, and writes matching values
 * onto each item fact, queuing one follow-up process per changed item. ExecuteStep snapshots
 * sichOPLATA values of an account's cases on one event, compares them on another, and queues
 * processes for cases whose value changed. On KERNEL_UPDATE events it appends a case id to a list
 * kept on the main process, or runs raw SQL over the case's SCHET_ITEM_FAKT, PLAN_CUT_ITEM and
 * ITEM_FACT rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;

namespace FactRecalculation
{
	internal class RecalculateFactValuesProcessHandler : ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// Takes the dependency list from the Services2 call on this handler and adds the
		/// plan-section holder name, so that Initialize can later look that holder up through the
		/// context.
		/// </summary>
		public override System.Collections.Generic.IList<__n941caabadd16db0ddcda5f70.HandlerKey> GetDependencies()
		{
			var dependencies = Services2.cvu.c3efa0bc517f4ded86ba6892c41118e1(this);
			dependencies.Add(PlanningHolders.PlanSectionHolder.holderName);
			return dependencies;
		}
		
		public override void Initialize(__n19e0433f647278c865eba1cb.ProcessContext context)
		{
			Services2.cvv.a0c9db3a3e6d4f0f9949e1564d3337f5(this, context);
			// gqj holds the result of looking up the plan-section holder by name in the context;
			// all later reads of plan sections and section state are made through this field.
			gqj = Services2.cvx.pzr(Services2.cvw.pzp(context), PlanningHolders.PlanSectionHolder.holderName);
		}
		
		public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetRunProcesses()
		{
			var descriptors = Services2.bag.lnb(this);
			// This name must match the string tested at the top of ProcessRecalculation; otherwise
			// that method only makes its closing call.
			descriptors.Add(new ProcessModel.ProcessDescriptor("RecalculateFactValuesProcess", null));
			return descriptors;
		}
		
		public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetEventHandlers()
		{
			var descriptors = Services2.bag.dbd37160d6564969b6bf375441aab4d2(this);
			// "SchetRecalc" is the name checked in the first ExecuteStep case; "KERNEL_UPDATE" is
			// registered for IES.SCHET_SLUCH and checked in two other cases.
			descriptors.Add(new ProcessModel.ProcessDescriptor("SchetRecalc", null));
			descriptors.Add(new ProcessModel.ProcessDescriptor("KERNEL_UPDATE", "IES.SCHET_SLUCH"));
			return descriptors;
		}
		
		/// <param name="process">Входные данные.</param>
		/// <param name="output">Выходные данные.</param>
		public override void ProcessRecalculation(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
			#region method body
			// Only the RecalculateFactValuesProcess run does work here; every other process goes
			// straight to the closing call after the region.
			if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "RecalculateFactValuesProcess")) {
				// The argument must be a List<Guid> of case ids; any other type gives null, and
				// the return below then also skips the closing call at the end of the method.
				System.Collections.Generic.List<System.Guid> sluchIds = Services2.baj.lnu(process) as System.Collections.Generic.List<System.Guid>;
				if (sluchIds == null) {
					return;
				}
				
				// expandFilter collects every path the fact query must expand, so that a single
				// query later returns all data for all sections.
				__n2d3055e525471740f1cf4d44.CompositeFilter expandFilter = new __n2d3055e525471740f1cf4d44.CompositeFilter();
				System.Collections.Generic.List<f6b8457e2c5443bdb841773fbf82df26.nk> factLinks = new System.Collections.Generic.List<f6b8457e2c5443bdb841773fbf82df26.nk>();
				
				foreach (IXRARIX.Entities.PLAN_SECTION section in Services2.cwa.qab(gqj.__n7939e9e66b2077e277cf271b<PlanningHolders.PlanSectionHolder>())) {
					// Only sections whose converted value equals 1 contribute links and paths; if
					// none match, factLinks stays empty, no values are built and no processes run.
					if (Services2.IntConverter.jcw(Services2.cwb.qad(section)) == 1) {
						// Описание фактического значения:
						__nc7719ed0c3cd73dbefe08a09.ImportContext factDescription = Services2.deu.qsf(Services2.NumberFormatter.ixc(Services2.aza.lin(Services2.cwc.qag(section)))); 
						
						// Ссылка на расчётный показатель:
						__nafeaec6df4153449199b026c.b2b05bb6236b4275b84b2e169c86bc42 calcLink = new __nafeaec6df4153449199b026c.b2b05bb6236b4275b84b2e169c86bc42(Services2.cwd.ee103bee05ac424eaaf3ab36dc713f39(Services2.ayc.b291177c956c4c5192cc2ae5c2f923f4(factDescription)).LinkName);
						// The initializer reads Count before Add runs, so each link gets its
						// 0-based position: the first matching section gets 0, the second gets 1.
						factLinks.Add(new f6b8457e2c5443bdb841773fbf82df26.nk(Services2.ayc.b291177c956c4c5192cc2ae5c2f923f4(factDescription), new GEst.Expression.Path((ExpressionRoot.PathSegment) new __nafeaec6df4153449199b026c.b2b05bb6236b4275b84b2e169c86bc42(Services2.DateFormatter.iuw(Services2.cwe.qao(section)))))
							{gpg = factLinks.Count}); //Добавляем описание фактического значения, ссылку и номер секции.
						
						#region Добавление в дом-данные фактического значения и входящих в его расчёт данных:
						// Every path yielded for the fact description and calcLink is prefixed
						// with the section's own segment before going into expandFilter, so the
						// paths of different sections stay apart.
						foreach (GEst.Expression.Path path in Services2.edo.svc(new __nafeaec6df4153449199b026c.b2b05bb6236b4275b84b2e169c86bc42(Services2.cnf.phw(Services2.bdy.man(factDescription))), calcLink))
							Services2.akf.jeu(expandFilter, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new __nafeaec6df4153449199b026c.b2b05bb6236b4275b84b2e169c86bc42(Services2.DateFormatter.iuw(Services2.cwe.qao(section))), path })); //Данные первого уровня - данные расчётного показателя.
						#endregion
					}
				}
				
				// attributes accumulates the attribute set used later by the case query; it is
				// filled only while reading new values below.
				a407dd9bf20f41339904d9ff5f2a29b2.AttributeList attributes = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();

				// Maps each value's key to the first value read with that key; later duplicates
				// are ignored.
				System.Collections.Generic.Dictionary<af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError, b8cda2cb6379435fb730a5a20bdf77a6.mj> loadedValues = new System.Collections.Generic.Dictionary<af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError, b8cda2cb6379435fb730a5a20bdf77a6.mj>();
				// Selects SCHET_ITEM_FAKT rows whose sipSchetSluch is among the given case ids,
				// under Snapshot isolation, expanded with the collected paths.
				ad8e297aa4ea4f1f952b544495fe5c79.EntityRecord factQuery = new ad8e297aa4ea4f1f952b544495fe5c79.EntityRecord("IES.SCHET_ITEM_FAKT", 
					(ExpressionCore.PathSegment)Services2.bdp.lzw(IXRARIX.Entities.SCHET_ITEM_FAKT.sipSchetSluch, new ValueModel.ConstantValue((object)sluchIds.ToArray())));
				
				(factQuery as QueryCore.QueryOptions).f7ea310340814e92bfb8cba1ba8142dd = System.Data.IsolationLevel.Snapshot;
				factQuery.bfcb003bc22d43a29074c0d2374b2ea1 = expandFilter;		
				
				// Both the command and the reader sit in using blocks, so they are disposed even
				// if reading throws.
				using (var factCommand = new __n162d442f734224beddce9a71.__n4ff2dc426b07839fb31729af(factQuery, (string)null))
				using (System.Data.IDataReader reader = Services2.cwk.qbg(factCommand, default(System.Threading.CancellationToken?))) {
					while (Services2.bie.fd3e082e59e847aea980d87e83e48f75(reader)) {
						// Each row is read once per link, with the link's gpg index passed in;
						// with 3 rows and 2 links, 6 values are built.
						foreach (f6b8457e2c5443bdb841773fbf82df26.nk factLink in factLinks)
						{
							b8cda2cb6379435fb730a5a20bdf77a6.mj value = new b8cda2cb6379435fb730a5a20bdf77a6.mj(reader, null, true, false, factLink.gpg);
							b8cda2cb6379435fb730a5a20bdf77a6.mj existing;
							// Only the first value for a key is stored and adds its attributes, so
							// attributes are not added again for a repeated key.
							if (!loadedValues.TryGetValue(value.ba34cd9399294bfcbbd5e1b1230776fb, out existing))
							{
								loadedValues.Add(value.ba34cd9399294bfcbbd5e1b1230776fb, value);
								Services2.ays.lhs(attributes, value.glb);
								Services2.ays.lhs(Services2.bqr.ncw(attributes, IXRARIX.Entities.SCHET_SLUCH.sicSchetItemFakts), value.cc6c568cad3c42acbfea823d80f4e290); 
							}
						}
					}
				}
				
				// The nested attribute set for the case's item facts also receives sipSchetSluch,
				// siaLateValueCalculation and each link path, so every item fact loaded below can
				// resolve its linked value.
				var itemFaktAttributes = Services2.bqr.ncw(attributes, IXRARIX.Entities.SCHET_SLUCH.sicSchetItemFakts);
				Services2.amj.jlo(itemFaktAttributes, IXRARIX.Entities.SCHET_ITEM_FAKT.sipSchetSluch);
				Services2.amj.jlo(itemFaktAttributes, IXRARIX.Entities.SCHET_ITEM_FAKT.siaLateValueCalculation);
				
				foreach (var linkPath in from link in factLinks select link.gpf)
					Services2.aht.isg(itemFaktAttributes, linkPath);
				
				// Loads the same cases by siaSchetSluchID with the collected attributes, again
				// under Snapshot isolation.
				var sluchQuery = new QueryModel.EntityQuery("IES.SCHET_SLUCH", 
					(ExpressionCore.PathSegment)Services2.bdp.lzw(IXRARIX.Entities.SCHET_SLUCH.siaSchetSluchID, new ValueModel.ConstantValue((object)sluchIds.ToArray())));	
				(sluchQuery as QueryCore.QueryOptions).f7ea310340814e92bfb8cba1ba8142dd = System.Data.IsolationLevel.Snapshot;
				Services2.ahr.isc(sluchQuery, attributes);
								
				var processes = new System.Collections.Generic.List<RaldaVia.Common.Process>();
				// OfType drops results that are not SCHET_SLUCH, and SelectMany flattens each case
				// into its item facts.
				foreach (IXRARIX.Entities.SCHET_ITEM_FAKT itemFakt in ((System.Collections.IEnumerable)Services2.ahu.isi(sluchQuery)).OfType<IXRARIX.Entities.SCHET_SLUCH>().SelectMany(sluch => Services2.amy.b21cefd09b694f328856978b49b2bb62(sluch))) {
					bool changed = false;
					foreach (f6b8457e2c5443bdb841773fbf82df26.nk factLink in factLinks) {
						// A result that is not an EntityItem gives null and that link is skipped
						// for this item fact.
						Evaluation.EntityItem relatedValue = Services2.axp.lfd(itemFakt, factLink.gpf) as Evaluation.EntityItem; /*Расчётное значение*/
						
						b8cda2cb6379435fb730a5a20bdf77a6.mj value;
						// A value is applied only when the linked item's key was among the values
						// read earlier; the two calls then write it onto the item fact.
						if (relatedValue != null && loadedValues.TryGetValue(Services2.cms.pha(relatedValue), out value)) {
							changed = true;
							Services2.ect.sto(value, itemFakt, Services2.egx.tcr(itemFakt));
							Services2.edl.sux(value, itemFakt);
						}
					}
					// One process is queued per changed item fact, however many of its links
					// matched.
					if (changed)
						processes.Add(Services2.ProcessLogMessages.lom(itemFakt)); //Добавляем процесс пересчёта позиции счета
				}
				
				// The batch runs only when at least one item fact changed; false is passed as the
				// second argument.
				if (processes.Count > 0)
					Services2.egy.tct(processes, false); //Выполняем процессы
			}
			#endregion
			// Reached by every process except one returning early on a missing case-id list.
			Services2.crf.ppv(this, process, output);
		}
		
		/// <summary>
		/// Обработчик всех событий на выполнение процесса.
		/// </summary>
		/// <param name="eventType">Тип события.</param>
		/// <param name="process">Процесс, на котором возникло событие.</param>
		/// <param name="output">Выходные данные.</param>
		public override void ExecuteStep(__n3f2337b405eacb9a8fe3b66a.ProcessEvent eventType, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			// The snapshot case and the comparison case cooperate through the OPLATA_QUERY and
			// OPLATA_BEFORE parameters: if the snapshot did not run for a process, the comparison
			// finds no stored query and does nothing.
			switch (eventType)
			{
				case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.f23baaa8c1915b027277ad4d:
					#region
					if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "SchetRecalc")) {
						PlanningHolders.PlanSectionHolder holder = gqj.__n7939e9e66b2077e277cf271b<PlanningHolders.PlanSectionHolder>(); 
						// Proceeds only when the holder's state is fbf and the value read from the
						// holder, viewed as a SettingsMap, is above zero; the two KERNEL_UPDATE
						// cases use the same guard.
						if (Services2.awm.kzo(Services2.awl.kzl(holder)) == __n1fcca4c7105ac6b35dd2ebd1.SectionState.fbf) { if (((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.PLAN_SECTION>)holder).d147f4001b7546609ed61cec3ec85b5e() > 0) {
							System.Guid schetId;
							object runArgs = Services2.baj.lnu(process);
							// The argument must be a boxed Guid; otherwise no parameters are
							// stored.
							if (runArgs is System.Guid) {
								schetId = (System.Guid)runArgs; 
								__nc71d2f65224ae68d3ccae2a8.ConditionGroup schetFilter = new __nc71d2f65224ae68d3ccae2a8.ConditionGroup();
								// The condition selects cases whose path sipSchetZap then sipSchet
								// equals the given id.
								Services2.ahp.iry(schetFilter, Services2.bdp.lzv(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet })
									, new ValueModel.ConstantValue((object)schetId)));
								__nc71d2f65224ae68d3ccae2a8.ConditionGroup schetCondition = schetFilter;		
								
								
								ad8e297aa4ea4f1f952b544495fe5c79.EntityRecord oplataQuery = new ad8e297aa4ea4f1f952b544495fe5c79.EntityRecord("IES.SCHET_SLUCH", 
									(ExpressionCore.PathSegment)schetCondition);
								(oplataQuery as QueryCore.QueryOptions).f7ea310340814e92bfb8cba1ba8142dd = System.Data.IsolationLevel.Snapshot;
								
								// The query returns rows of three columns in this order, so the
								// code below reads index 0 as the id Guid, index 1 as an int and
								// index 2 as the OPLATA value.
								oplataQuery.bfcb003bc22d43a29074c0d2374b2ea1 = new __n2d3055e525471740f1cf4d44.CompositeFilter(
									new ExpressionCore.PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.siaSchetSluchID
										, Evaluation.EntityItem.__n0d3ff1820cb52dd3decdf471
										, IXRARIX.Entities.SCHET_SLUCH.sichOPLATA }); //Задаём указанные атрибуты, связанные объекты и связанные операции развёртки.		
								
								
								var oplataBefore = new System.Collections.Generic.Dictionary<af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError, int>();
								foreach (object[] row in (System.Collections.Generic.List<object[]>)Services2.aib.isx(oplataQuery)) {
									af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError key = new af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError(Services2.deu.qsf((int)row[1])
										, (object)(System.Guid)row[0]);
									// A null row[2] is stored as 0; Dictionary.Add throws
									// ArgumentException if two rows produce the same key.
									oplataBefore.Add(key, (row[2] as int?).GetValueOrDefault()); //Возможная доплата
								}
																
								// The query and the snapshot are stored on the process so that a
								// later event can rerun the same query and compare.
								Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(process, "OPLATA_QUERY", oplataQuery);
								Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(process, "OPLATA_BEFORE", oplataBefore);
							}
						} }
					}
					#endregion
				break;
				case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.fc1987f38e2f8d7ca6068c8f: 
					#region
					if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "KERNEL_UPDATE")) {
						PlanningHolders.PlanSectionHolder holder = gqj.__n7939e9e66b2077e277cf271b<PlanningHolders.PlanSectionHolder>(); 
						if (Services2.awm.kzo(Services2.awl.kzl(holder)) == __n1fcca4c7105ac6b35dd2ebd1.SectionState.fbf) { if (((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.PLAN_SECTION>)holder).d147f4001b7546609ed61cec3ec85b5e() > 0) {
							IXRARIX.Entities.SCHET_SLUCH sluch = Services2.baj.lnu(process) as IXRARIX.Entities.SCHET_SLUCH;
							// Continues only for a case argument whose read value passes the first
							// NullCheck call and fails the second.
							if (sluch != null && Services2.NullCheck.its(Services2.bcd.ltn(sluch)) && !Services2.NullCheck.itq(Services2.bcd.ltn(sluch))) {
								var runProcess = Services2.baz.lpo(process); //Текущий процесс.
								// When the check on the current run process fails, the run process
								// returned by the other call is used instead.
								if (!Services2.egz.tcv(runProcess))
									runProcess = Services2.crq.prk(runProcess, true); //Основной процесс.

								// The call receives a new empty list, and the result is read as
								// List<Guid>; when it is not such a list, no id is added.
								System.Collections.Generic.List<System.Guid> sluchIds = Services2.baj.lnu(Services2.ehb.tcy(runProcess, Services2.eha.e01bfb20ded94681bda1eeb1ff791a99(new System.Collections.Generic.List<System.Guid>()), true, true)) as System.Collections.Generic.List<System.Guid>;
								if (sluchIds != null) {
									sluchIds.Add(Services2.aia.isv(Services2.bdo.lzq(sluch))); //Добавляем идентификатор случая
								}
							}
						} }
					}
					#endregion
				break;
				case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.c3c2e93cdb14f7e3b07eac2c: 
					#region
					if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "KERNEL_UPDATE")) {
						PlanningHolders.PlanSectionHolder holder = gqj.__n7939e9e66b2077e277cf271b<PlanningHolders.PlanSectionHolder>(); 
						if (Services2.awm.kzo(Services2.awl.kzl(holder)) == __n1fcca4c7105ac6b35dd2ebd1.SectionState.fbf) { if (((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.PLAN_SECTION>)holder).d147f4001b7546609ed61cec3ec85b5e() > 0) {
							IXRARIX.Entities.SCHET_SLUCH sluch = Services2.baj.lnu(process) as IXRARIX.Entities.SCHET_SLUCH;
							if (sluch != null && Services2.NullCheck.its(Services2.bcd.ltn(sluch)) && !Services2.NullCheck.itq(Services2.bcd.ltn(sluch))) {
								bool isMek = false;
								// Mek is the SCHET_ITEM_FAKT description; its table and field
								// names are used to build all three SQL statements.
								__nc7719ed0c3cd73dbefe08a09.ImportContext Mek = Services2.anh.joy("IES.SCHET_ITEM_FAKT");
								
								// Value 2 sets isMek; 0, 1, 3 and any other value leave it false.
								switch (Services2.IntConverter.jcw(Services2.bcd.ltn(sluch))) {
									case 0: case 1: case 3: 
									isMek = false;
									break;
									case 2: 
									isMek = true; 
									break;
								}
	
								
								var MekIsMekField = Services2.aol.d6b53041bce3481bbc18feacfcd814fa(Services2.aok.jry(Mek), "IsMek"); //IES.SCHET_ITEM_FAKT.IsMek
								var schetSlucField = Services2.aol.d6b53041bce3481bbc18feacfcd814fa(Services2.aok.jry(Mek), "SchetSluch"); //IES.SCHET_ITEM_FAKT.SchetSluch	
								// Sets the IsMek column to 1 or 0 on every SCHET_ITEM_FAKT row
								// whose SchetSluch equals the case id.
								var updateMekSql = Services2.aqi.bcfaddd8aa30448fbc8d549cb42f43fa("update {0} \r\nset {1} = '{2}'\r\nwhere {3} = '{4}';\r\n", 
									Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(Mek))), 
									Services2.cur.pxi(Services2.cuq.pxf(MekIsMekField)), (isMek) ? 1 : 0, 
									Services2.cur.pxi(Services2.cuq.pxf(schetSlucField)), Services2.aia.isv(Services2.bdo.lzq(sluch))); //UPDATE SCHET_ITEM_FAKT
														
								var PlanCutItem = Services2.anh.joy("IES.PLAN_CUT_ITEM");
								var schetItemFaktField = Services2.aol.d6b53041bce3481bbc18feacfcd814fa(Services2.aok.jry(PlanCutItem), "SchetItemFakt");
								// Stays null when isMek is true, so only the two update statements
								// carry SQL then.
								string deletePlanCutSql = null;
								if (!isMek) {
									
									string databaseBrand = Services2.xj.hnk();
									// A null brand or MSSQL2000 takes the delete-with-join form,
									// POSTGRE takes the delete-using form, and any other brand
									// throws NotSupportedException before any SQL runs.
									if (databaseBrand != null && !Services2.xd.hlt(databaseBrand, "MSSQL2000")) {
										if (Services2.xd.hlt(databaseBrand, "POSTGRE")) {
											#region
											deletePlanCutSql = Services2.aqi.bcfaddd8aa30448fbc8d549cb42f43fa("delete from {0} pci\r\nusing {1} sif\r\nwhere pci.{2} = sif.{3}\r\n        and\r\n    sif.{4} = '{5}';\r\n", 
												Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(PlanCutItem))), 
												Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(Mek))), 
												Services2.cur.pxi(Services2.cuq.pxf(schetItemFaktField)), Services2.cur.pxi(Services2.cuq.pxf(Services2.bdy.man(Mek))), 
												Services2.cur.pxi(Services2.cuq.pxf(schetSlucField)), Services2.aia.isv(Services2.bdo.lzq(sluch))); //delete
											#endregion
										}
										else {
											throw new System.NotSupportedException();
										}
									}
									else {
										#region
										deletePlanCutSql = Services2.aqi.bcfaddd8aa30448fbc8d549cb42f43fa("delete pci\r\nfrom {0} sif\r\n    join {1} pci on pci.{2} = sif.{3}\r\nwhere sif.{4} = '{5}';\r\n", 
											Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(Mek))), 
											Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(PlanCutItem))), 
											Services2.cur.pxi(Services2.cuq.pxf(schetItemFaktField)), Services2.cur.pxi(Services2.cuq.pxf(Services2.bdy.man(Mek))), 
											Services2.cur.pxi(Services2.cuq.pxf(schetSlucField)), Services2.aia.isv(Services2.bdo.lzq(sluch))); //delete
										#endregion
									}
								}
								
								#region UPDATE ITEM_FACT
								var ItemFact = Services2.anh.joy("IES.ITEM_FACT");
								var NeedValuesUpdateField = Services2.aol.d6b53041bce3481bbc18feacfcd814fa(Services2.aok.jry(ItemFact), "NeedValuesUpdate");
								var ItemFactField = Services2.aol.d6b53041bce3481bbc18feacfcd814fa(Services2.aok.jry(Mek), "ItemFact");
								string itemFactDatabaseBrand = Services2.xj.hnk();
								string updateItemFactSql;
								// Same brand split as the delete: POSTGRE sets the flag to true
								// through update-from, a null brand or MSSQL2000 sets it to 1
								// through a join, and other brands throw NotSupportedException.
								if (itemFactDatabaseBrand != null && !Services2.xd.hlt(itemFactDatabaseBrand, "MSSQL2000")) {
									if (Services2.xd.hlt(itemFactDatabaseBrand, "POSTGRE")) {
										#region
										updateItemFactSql = Services2.aqi.bcfaddd8aa30448fbc8d549cb42f43fa("update {0} f\r\nset {1} = true\r\nfrom {2} sif\r\nwhere f.{3} = sif.{4}\r\n        and\r\n    sif.{5} = '{6}';\r\n", 
											Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(ItemFact))), 
											Services2.cur.pxi(Services2.cuq.pxf(NeedValuesUpdateField)), 
											Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(Mek))), 
											Services2.cur.pxi(Services2.cuq.pxf(Services2.bdy.man(ItemFact))), Services2.cur.pxi(Services2.cuq.pxf(ItemFactField)), 
											Services2.cur.pxi(Services2.cuq.pxf(schetSlucField)), Services2.aia.isv(Services2.bdo.lzq(sluch))); //update
										#endregion
									}
									else {
										throw new System.NotSupportedException();
									}
								}
								else {
									#region
									updateItemFactSql = Services2.aqi.bcfaddd8aa30448fbc8d549cb42f43fa("update f\r\nset {0} = 1\r\nfrom {1} sif\r\n\tjoin {2} f on f.{3} = sif.{4}\r\nwhere sif.{5} = '{6}';\r\n",
										Services2.cur.pxi(Services2.cuq.pxf(NeedValuesUpdateField)), 
										Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(Mek))), 
										Services2.cup.b291177c956c4c5192cc2ae5c2f923f4(Services2.cuo.pxa(Services2.cun.pwy(ItemFact))), 
										Services2.cur.pxi(Services2.cuq.pxf(Services2.bdy.man(ItemFact))), Services2.cur.pxi(Services2.cuq.pxf(ItemFactField)), 
										Services2.cur.pxi(Services2.cuq.pxf(schetSlucField)), Services2.aia.isv(Services2.bdo.lzq(sluch))); //update
									#endregion
								}
								#endregion
								
								System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
								// The transaction comes from a call that takes the default
								// cancellation token by ref; that token is also passed to the
								// execution call below.
								var transaction = Services2.cuv.pxr(ref cancellationToken); //Получаем подключение и транзакцию
								var command = Services2.bhp.mjt(Services2.bho.mjr()); //Получаем команду
								
								try { //Выполняем SQL предложение
									Services2.bhs.mka(command, Services2.cbd.oar(transaction)); //Задаём транзакцию
									Services2.cbc.oap(command, transaction); //Задаём подключение
									// The update, the delete and the ItemFact update are joined
									// into one command text in that order and executed in a single
									// call.
									Services2.bhw.ef5bce25f1bd4f8dbb94c2e940671fbe(command, Services2.StringJoiner.icv(updateMekSql, deletePlanCutSql, updateItemFactSql)); //Задаём текст SQL-предложения
									Services2.bht.f49fe343a162424991eeaabc88d78bae(command, System.Data.CommandType.Text); //Задаём подходящий тип текста
									Services2.bhu.c2796979205c4af297813e3e90e29377(command, Services2.zv.hwh()); //Задаём подходящее время выполнения запроса
									Services2.bib.mkp(command, __n46a699e2b74df301ac25c3be.CommandBehavior2.SingleResult, cancellationToken, null); //Выполняем
								}
								finally {
									if (command != null) { Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(command); }
								}
							}
						} }
					}
					#endregion
				break;
				case __n3f2337b405eacb9a8fe3b66a.ProcessEvent.b039d423a55450c432cea8d8:
					#region
					// Both stored parameters must be present with the expected types; otherwise
					// this event does nothing.
					ad8e297aa4ea4f1f952b544495fe5c79.EntityRecord storedQuery = Services2.bai.lnr(process, "OPLATA_QUERY") as ad8e297aa4ea4f1f952b544495fe5c79.EntityRecord;
					if (storedQuery != null) {
						var oplataBefore = Services2.bai.lnr(process, "OPLATA_BEFORE") as System.Collections.Generic.Dictionary<af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError, int>;
						if (oplataBefore != null) {
							var processes = new System.Collections.Generic.List<RaldaVia.Common.Process>();
							// Reruns the stored query and rebuilds each key the same way as the
							// snapshot, so keys from both runs can match.
							foreach (object[] row in (System.Collections.Generic.List<object[]>)Services2.aib.isx(storedQuery)) {
								af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError key = new af8b8c4fd71b4a7b94b1ef4059a815d5.ValidationError(Services2.deu.qsf((int)row[1])
									, (object)(System.Guid)row[0]);
								
								int before;
								// Rows whose key was absent from the snapshot are skipped; for the
								// rest, null counts as 0 on both sides, so null before and 0 now
								// is no change, while 0 before and 150 now is a change.
								if (oplataBefore.TryGetValue(key, out before)) {
									if ((row[2] as int?).GetValueOrDefault() != before)
									{
										// Fetches the case by the key's two parts and writes the
										// raw row[2], which may be null, into sichOPLATA before
										// queuing its process.
										IXRARIX.Entities.SCHET_SLUCH sluch = (IXRARIX.Entities.SCHET_SLUCH)Services2.ahh.iqa(key.__n8cff7c144cecc3e1058bd3b8(), (object)key.__nde383294e0fe75653acb949f());
										Services2.bfp.mep(sluch, IXRARIX.Entities.SCHET_SLUCH.sichOPLATA, row[2]);
										processes.Add(Services2.ProcessLogMessages.lom(sluch));
									}
								}
							}
							if (processes.Count > 0) {
								Services2.egy.tct(processes, false); //Выполняем процессы
							}
						}
					}
					#endregion
				break;
			}
			// Runs for every event type, whether or not a case above matched.
			Services2.bdx.e392561058f549e0a1747d8070aa4b38(this, eventType, process, output);
		}
		
		/// <summary>
		/// Assigns the handler key in the "IES" namespace with this handler's name once, when the
		/// type is first used.
		/// </summary>
		static RecalculateFactValuesProcessHandler() {
			b388cbeca3ce45128bea95a69d853529 = new __n941caabadd16db0ddcda5f70.HandlerKey("IES", "RecalculateFactValuesProcessHandler"); //IES.RecalculateFactValuesProcessHandler
		}
	}
}
