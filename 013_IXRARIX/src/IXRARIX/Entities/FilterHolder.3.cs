/*
 * Caches hidden filters as a table from each HIDDEN_FILTER entity to its expression parsed as a
 * Lexem. After the base load, PostOperateData queries the HIDDEN_FILTER records again and parses
 * each one's stored XML into the table. After a successful INTERACTIVE_SAVE, a saved single
 * expression is rewritten as a component list. CollectListCriterias reads the cached table between
 * QueriedEnumeration and QueriedEnumerationDone. It sorts the filters that match the entity and
 * context into the hidden, first-time and preferred lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using GEst.Expression;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Infos;
using IXRARIX.Entities.Tags;
using RaldaVia.Common;
using RaldaVia.Entities.Containers;
using RaldaVia.Entities.TransferData;
using RaldaVia.Expressions;

namespace IXRARIX.Entities
{
	public class FilterHolder : QueriedCachedDataHolder<HIDDEN_FILTER, Lexem>
	{
		public FilterHolder()
		{
			// Requests the filter ID plus the ID along the role and entity links. The result is
			// kept in _requredPc so that PostOperateData queries the same data.
			QueriedEntitiesRequiredTransferData rpc = new QueriedEntitiesRequiredTransferData();
			rpc.AddAttribute(EntityCommonTags.IDName);
			rpc.AddPath(new Path(HIDDEN_FILTER.sicHiddenFilterRoless, EntityCommonTags.IDName));
			rpc.AddPath(new Path(HIDDEN_FILTER.sipEntities, EntityCommonTags.IDName));
			_requredPc = rpc;
			SetInfo("Холдер фильтров");
			CurrentHolder = this;
		}

		protected override void PostOperateData(Dictionary<string, object> data)
		{
			base.PostOperateData(data);
			// The loop below writes into this dictionary by indexer, so a filter already present
			// gets its value overwritten, not duplicated.
			IDictionary<HIDDEN_FILTER, Lexem> htable = QueriedKeyValuePair(data, true);
			HIDDEN_FILTER.QueriedEntities qe = new HIDDEN_FILTER.QueriedEntities("IXRARIX.HIDDEN_FILTER");
			qe.ApplyTransferData(new QueriedEntitiesRequiredTransferData(_requredPc));
			qe.CutMode = true;
			foreach (HIDDEN_FILTER hf in qe.GetQueriedEntities())
			{
				// A hard cast, so XML that parses to something other than a Lexem throws here
				// instead of being skipped.
				htable[hf] = (Lexem)ExpressionFactory.GetLexemFromXML(hf.Lexem.ObjectValue());
			}
		}
		public override List<VCProcessDescription> GetTransferOrder()
		{
			List<VCProcessDescription> processes = base.GetTransferOrder();
			// Adds the save process for HIDDEN_FILTER to the base order, which is what makes
			// PostViewHolderResult receive INTERACTIVE_SAVE results.
			processes.Add(new VCProcessDescription("INTERACTIVE_SAVE", "IXRARIX.HIDDEN_FILTER"));
			return processes;
		}

		public override void PostViewHolderResult(ProcessStage stage, Process process, ProcessOutput processOutput)
		{
			// Only a successful INTERACTIVE_SAVE of a HIDDEN_FILTER with a non-empty lexem is
			// rewritten. Every result, handled or not, is still passed to the base afterwards.
			if (stage == ProcessStage.PostSuccess &&
				process.Name == "INTERACTIVE_SAVE")
			{
				HIDDEN_FILTER hidden = process.Object as HIDDEN_FILTER;
				if (hidden != null && ! hidden.Lexem.IsLexemaNullorEmpty())
				{
					Lexem l = ExpressionFactory.GetLexemFromXML(hidden.Lexem.ObjectValue()) as Lexem;
					// A single expression becomes the only component of a new list, and the list
					// XML replaces the stored value. A value that is already a list is left as is.
					if (l != null && !(l is HIDDEN_COMPONENTS_CRITERIALIST))
					{
						XmlLexem lex = hidden.Lexem;
						HIDDEN_COMPONENTS_CRITERIALIST components = new HIDDEN_COMPONENTS_CRITERIALIST();
						components.AddComponents(l);
						lex.SetObjectValue(components.Xml);
					}
				}
			}
			base.PostViewHolderResult(stage, process, processOutput);
		}

		public void CollectListCriterias(string entity, string context, HIDDEN_COMPONENTS_CRITERIALIST hidden,
			HIDDEN_COMPONENTS_CRITERIALIST firstTime, HIDDEN_COMPONENTS_CRITERIALIST prefered)
		{
			// prefered is optional; hidden and firstTime are required.
			if (hidden == null) throw new ArgumentNullException(nameof(hidden));
			else if (firstTime == null) throw new ArgumentNullException(nameof(firstTime));
			// Gathers the Guid keys of Lexem items whose key parses. Other items are skipped, and
			// duplicates collapse into one entry.
			HashSet<Guid> collectIdsSet(IEnumerator enumerator)
			{
				HashSet<Guid> hs = new HashSet<Guid>();
				Guid g = default;
				while (enumerator.MoveNext())
				{
					if (enumerator.Current is Lexem l && l.GetKeyValue().TryGetGuidFromString(ref g))
						hs.Add(g);
				}
				return hs;
			}
			// IDs already in the lists before the call are taken here, so those filters are not
			// added a second time.
			HashSet<Guid> hid = collectIdsSet(((HIDDEN_COMPONENTS_CRITERIALIST)hidden).InnerEnumerator);
			HashSet<Guid> ftm = collectIdsSet(((HIDDEN_COMPONENTS_CRITERIALIST)firstTime).InnerEnumerator);
			HashSet<Guid> pre = prefered == null ? new HashSet<Guid>() : collectIdsSet(((HIDDEN_COMPONENTS_CRITERIALIST)prefered).InnerEnumerator);
			EntityAssemblyName.FullNameQualifyName fnn = EntityTypes.eEntities(entity);
			// Each QueriedEnumeration is paired with QueriedEnumerationDone in the finally block,
			// so it runs even when the loop throws.
			QueriedEnumeration();
			try
			{
				if (innerHashtable != null)
					foreach (var pair in innerHashtable)
					{
						// Keeps only filters whose entity ID resolves to the same type as the
						// requested entity.
						if (EntityTypes.Instance[pair.Key.Entities.EntityID.ObjectValue()] == fnn)
						{
							// A filter with no context matches only a null or empty requested
							// context, "*" matches any context, and any other value must equal it
							// exactly. For example, with context "A", filters "*" and "A" match,
							// but a filter with no context does not.
							if ((pair.Key.Context.IsLexemaNull() && string.IsNullOrEmpty(context)) ||
								(!pair.Key.Context.IsLexemaNull() && pair.Key.Context.ObjectValue() == "*") ||
								(!pair.Key.Context.IsLexemaNull() && pair.Key.Context.ObjectValue() == context))
							{
								// Nodes are set on the clone rather than on the cached value; a
								// clone that is not a Lexem is skipped.
								Lexem path = pair.Value.Clone() as Lexem;
								if (path != null)
								{
									path.SetNewNodes(pair.Key.Nodes);
									// Type 0 goes to hidden; type 1 goes to first-time; type 2
									// goes to first-time and, when prefered is given, the same
									// path also goes to preferred. Other types are ignored.
									switch (pair.Key.FilterType.ObjectValue())
									{
										case 0:
											if (!hid.Contains(pair.Key.HiddenFilterID.ObjectValue()))
												hidden.AddComponents(path);
											break;
										case 1:
										case 2:
											if (!ftm.Contains(pair.Key.HiddenFilterID.ObjectValue()))
												firstTime.AddComponents(path);
											if (pair.Key.FilterType.ObjectValue() == 2)
											{
												if (prefered != null && !pre.Contains(pair.Key.HiddenFilterID.ObjectValue()))
													prefered.AddComponents(path);
											}
											break;
									}
								}
							}
						}
					}
			}
			finally
			{
				QueriedEnumerationDone();
			}
		}
	}
}
