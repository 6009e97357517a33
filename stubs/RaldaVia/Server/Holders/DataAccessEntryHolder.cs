// Stands in for the framework's data access holder (RaldaVia.Server.Holders.DataAccessEntryHolder): the
// access rules (RaldaVia.DATA_ACCESS) by the index of the entity they apply to, each entity's rules by
// name, loaded anew after a rule is saved; BypassDataAccessSection lets the code inside it read past the rules on its thread.
using System;
using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Common;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace RaldaVia.Server.Holders
{
	/// <summary>One access rule: its id, name, entity (From), where it applies and its condition XML.</summary>
	[Serializable]
	public partial class DataAccessEntry
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public IObjectDescription From { get; set; }
		public int Applying { get; set; }
		public string Filter { get; set; }
	}

	public partial class DataAccessEntryHolder : CachedDataHolder<int, Dictionary<string, DataAccessEntry>>
	{
		public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(DataAccessEntryHolder));

		public static DataAccessEntryHolder CurrentHolder;

		[ThreadStatic]
		private static int bypassDepth;

		public DataAccessEntryHolder()
		{
			Description = "Холдер правил доступа к данным";
			CurrentHolder = this;
		}

		/// <summary>True inside a BypassDataAccessSection on this thread.</summary>
		public static bool IsBypassed { get { return bypassDepth > 0; } }

		public static IDisposable BypassDataAccessSection()
		{
			bypassDepth++;
			return new BypassSection();
		}

		private sealed class BypassSection : IDisposable
		{
			private bool disposed;

			public void Dispose()
			{
				if (disposed)
					return;
				disposed = true;
				bypassDepth--;
			}
		}

		/// <summary>Saves of the rules: the holder loads them anew after each.</summary>
		public override List<ProcessKey> GetNotifyKeys()
		{
			var keys = base.GetNotifyKeys();
			keys.Add(new ProcessKey(BaseObject.SaveProcessName, DATA_ACCESS._Entity));
			return keys;
		}

		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
		{
			base.Notify(stage, process, processOutput);
			if (stage == NotifyStage.After && process.Object is DATA_ACCESS && IsLoaded)
				Load();
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);
			var table = GetInnerHashtable(data);
			foreach (BaseObject bo in new Query(DATA_ACCESS._Entity).Run())
			{
				var rule = bo as DATA_ACCESS;
				if (rule?.Entities == null)
					continue;
				var index = rule.Entities.EntityID.Value;
				Dictionary<string, DataAccessEntry> rules;
				if (!table.TryGetValue(index, out rules))
					table[index] = rules = new Dictionary<string, DataAccessEntry>();
				rules[rule.Name.Value ?? string.Empty] = new DataAccessEntry
				{
					Id = rule.DataAccessID.Value,
					Name = rule.Name.Value,
					From = BaseObject.GetObjectDescription(index),
					Applying = rule.Applying.Value,
					Filter = rule.Filter.Value
				};
			}
		}
	}
}
