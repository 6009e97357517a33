/*
 * Resolves tariff agreements for one registry's cases and returns base tariffs and coefficients
 * from them. Verify fixes the registry's date range when it is built, either by a database min/max
 * query or from in-memory cases. It caches agreements per date under a reader-writer lock. The two
 * subclasses differ only in which case date attributes they read. GetPayInfo splits a case across
 * the agreements in force on its days, and Key is a comparable composite of an entity name and
 * attribute values.
 */
using GEst;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Schema;
using RaldaVia.Entities;
using RaldaVia.Tools;
using GEst.Common;
using Npgsql.PostgresTypes;
using BusinessDiagramModel;

namespace IXRARIX.Server
{
    public abstract class Verify
    {
		public Agreement lastAgreement;
		/// <summary>
		/// Agreements cached by exact DateTime. A null agreement is cached too, so a date without
		/// one is not looked up again.
		/// </summary>
		protected SortedList<DateTime, Agreement> hash = new SortedList<DateTime, Agreement>();
		private ReaderWriterLockSlim rwls = new ReaderWriterLockSlim();
		/// <summary>
		/// Earliest begin and latest end of the registry's cases. They bound
		/// CollectRequiredAttributes and stay MinValue when the query finds nothing.
		/// </summary>
		private DateTime dbegin = DateTime.MinValue;
		private DateTime dend = DateTime.MinValue;
		protected GEst.Expression.Path itemDateBegin;
		protected GEst.Expression.Path itemDateEnd;
		IXRARIX.Entities.SCHET _schet = null;

        public Verify(IXRARIX.Entities.SCHET reestr, GEst.Expression.Path itemDateBegin, GEst.Expression.Path itemDateEnd)
        {
			this.itemDateBegin = itemDateBegin;
			this.itemDateEnd = itemDateEnd;
			LexemList list = null;
			_schet = reestr;
			if (!reestr.IsNew)
			{
				// For a saved registry, one aggregate query over the cases whose record belongs to
				// it returns the minimum begin date in column 0 and the maximum end date in column
				// 1.
				QueryValue qv = new QueryValue();
				qv.EntityName = "IES.SCHET_SLUCH";
				list = new LexemList(2);
				list.Add(new Minimum(itemDateBegin));
				list.Add(new Maximum(itemDateEnd));
				qv.Value = list;
				qv.Condition =
					new Criterion(
						new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
						new BaseObjectOperand(reestr, null));
				qv.IsolationLevel = System.Data.IsolationLevel.Snapshot;

				QueryValueResult qvr = qv.Run();

				dbegin = (qvr[0, 0] == null ? DateTime.MinValue : (DateTime)qvr[0, 0]);
				dend = (qvr[0, 1] == null ? DateTime.MinValue : (DateTime)qvr[0, 1]);
			}
			else
			{
				// For a new registry, the dates come from DATE_1 and DATE_2 of the in-memory
				// cases. An empty record or case list makes Min or Max throw.
				dbegin = reestr.SchetZaps.Min(x => ((SCHET_ZAP)x).SchetSluchs.Min(y => ((SCHET_SLUCH)y).DATE_1.Value));
				dend = reestr.SchetZaps.Max(x => ((SCHET_ZAP)x).SchetSluchs.Max(y => ((SCHET_SLUCH)y).DATE_2.Value));
			}
		}

		internal Agreement GetAgreement(DateTime dt)
		{
			// Only one thread can hold the upgradeable lock at a time, so the miss check and the
			// fetch that follows cannot interleave.
			rwls.EnterUpgradeableReadLock();
			try
			{
				Agreement a;

				if (!hash.TryGetValue(dt, out a))
				{
					// The write lock is taken only on a miss, and the holder's result is stored
					// under that exact date, null included.
					rwls.EnterWriteLock();
					try
					{
						a = TariffAgreementHolder.CurrentHolder.GetAgreement(dt, _schet);
						hash[dt] = a;
					}
					finally
					{
						rwls.ExitWriteLock();
					}
				}

				return a;
			}
			finally
			{
				rwls.ExitUpgradeableReadLock();
			}
		}

		internal Agreement GetAgreementLast()
		{
			return lastAgreement;
		}

		public TariffInfo GetBaseTariff(GEst.Common.BaseObject item, DateTime dt)
		{
			int stage = 0;

			try
			{
				// Stage 1 marks a failure while fetching the agreement, and stage 2 marks a
				// failure inside the agreement's tariff calculation. The wrapped exception carries
				// the stage.
				stage = 1;
				Agreement a = GetAgreement(dt);

				if (a != null)
				{
					stage = 2;
					//  Получили базовый тариф
					return a.GetBaseTariff(item);
				}
			}
			catch (Exception e)
			{
				throw new Exception($"Ошибка в получении базового тарифа, стадия:{stage}", e);
			}

			// With no agreement for the date, a fixed placeholder TariffInfo is returned instead
			// of throwing.
			return new TariffInfo(0, true, "", 0, false, false, null, "пусто", null);
		}

		public List<CoefficentInfo> GetCoefficients(GEst.Common.BaseObject item)
		{
			// The date is the end-date attribute, and unboxing a null attribute throws here.
			DateTime dt = (DateTime)item.GetAttribute(itemDateEnd);

			return GetCoefficients(item, dt);
		}

		public List<CoefficentInfo> GetCoefficients(GEst.Common.BaseObject item, DateTime dt)
		{
			int stage = 0;

			try
			{
				stage = 1;
				Agreement a = GetAgreement(dt);

				if (a != null)
				{
					stage = 2;
					//  Получили коэффициенты
					return a.GetCoefficients(item);
				}
			}
			catch (Exception e)
			{
				throw new Exception($"Ошибка в получении коэффициента, стадия:{stage}", e);
			}

			// With no agreement, an empty list is returned, not null.
			return new List<CoefficentInfo>();
		}

		public void CollectRequiredAttributes(PathsCollection pc)
		{
			// Adds the paths needed by every agreement overlapping the registry's date range, then
			// both date paths this class reads.
			foreach (var item in TariffAgreementHolder.CurrentHolder.GetAgreements(dbegin, dend, _schet))
			{
				item.CollectRequiredAttributes(pc);
			}

			pc.Add(itemDateBegin);
			pc.Add(itemDateEnd);
		}

        public void Dispose()
        {
			hash.Clear();
        }
    }

	public class TariffVerifyPoly : Verify
    {
		public TariffVerifyPoly(IXRARIX.Entities.SCHET reestr)
			: base(reestr, new Path(SCHET_SLUCH.siaDATE_1), new Path(SCHET_SLUCH.siaDATE_2))
		{

		}
    }

	public class TariffVerifyHospital : Verify
    {
		/// <summary>
		/// Hospital cases take their dates from the accomplished-case record, not from the case
		/// itself.
		/// </summary>
		public TariffVerifyHospital(IXRARIX.Entities.SCHET reestr)
			: base(reestr, new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1), new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2))
		{
			
		}

		/// <summary>
		/// Для каждой даты вернуь соответствующую базовую ставку.
		/// </summary>
		/// <param name="item">СЛУЧАЙ</param>
		/// <returns></returns>
		public Dictionary<DateTime, PayInfo> GetPayInfo(SCHET_SLUCH item)
		{
			List<Agreement> goodAgreements = new List<Agreement>();
			Dictionary<DateTime, PayInfo> dics = new Dictionary<DateTime, PayInfo>(2);

			// A one-day case needs a single lookup. The entry is keyed by the agreement's start
			// date, not by the case date.
			if (item.DATE_1.Value == item.DATE_2.Value)
			{
				Agreement hash = GetAgreement(item.DATE_2.Value);

				if (hash != null)
				{
					dics.Add(
						hash.TariffAgreement.DateBegin.Value,
						new PayInfo()
						{
							tarif = hash.GetBaseTariff(item),
							coeffs = hash.GetCoefficients(item)
						});
				}
			}
			else
			{
				// Walks back one day at a time from DATE_2 to DATE_1 inclusive. For a case from
				// the 1st to the 3rd, end starts at the 4th and is looked up as the 3rd, 2nd and
				// 1st. Each distinct agreement is added once, and Add throws if two of them share
				// a start date.
				DateTime end = item.DATE_2.Value;
				end = end.AddDays(1);
				DateTime begin = item.DATE_1.Value;
				while (end > begin)
				{
					end = end.AddDays(-1);
					Agreement hash = GetAgreement(end);
					if (hash != null && !goodAgreements.Contains(hash))
					{
						goodAgreements.Add(hash);
						dics.Add(
							hash.TariffAgreement.DateBegin.Value,
							new PayInfo()
							{
								tarif = hash.GetBaseTariff(item),
								coeffs = hash.GetCoefficients(item)
							});
					}
				}
			}

			return dics;
		}

		/// <summary>
		/// Вернуть базовую ставку и коэффициенты по последнему соглашению.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public PayInfo GetPayInfoLast(SCHET_SLUCH item)
		{
			// Uses lastAgreement directly, with no date lookup.
			var lastEgreement = GetAgreementLast();

			return new PayInfo()
			{
				tarif = lastEgreement.GetBaseTariff(item),
				coeffs = lastEgreement.GetCoefficients(item)
			};
		}
	}

	/// <summary>
	/// Ordered first by type name, then value by value.
	/// </summary>
	public class Key : IComparable<Key>
	{
		private readonly object[] obj;
		private readonly string type;
		private int? hash = null;

		public Key(string type, object[] obj)
		{
			this.type = type;
			this.obj = obj;
		}

		public static Key GetKey(BaseObject bo, PathsList pc)
		{
			object[] ob = new object[pc.Count];
			object temp;
			for (int i = 0; i < ob.Length; i++)
			{
				// Referenced objects are reduced to their primary keys, so keys compare by key
				// values.
				temp = bo.GetAttribute(pc[i]);
				if (temp is BaseObject)
					temp = ((BaseObject)temp).PrimaryKey;

				ob[i] = temp;
			}

			return new Key(bo.Description.Name, ob);
		}

		public static Key GetKey(BaseObject bo, PathsList pc, params object[] groupvalues)
		{
			// Group values come first and attribute values after them, so group value 7 with paths
			// [a,b] gives [7, a, b].
			int size = groupvalues.Length + pc.Count;
			object[] ob = new object[size];
			Array.Copy(groupvalues, ob, groupvalues.Length);
			object temp;

			for (int i = groupvalues.Length; i < size; i++)
			{
				temp = bo.GetAttribute(pc[i - groupvalues.Length]);
				if (temp is BaseObject)
					temp = ((BaseObject)temp).PrimaryKey;

				ob[i] = temp;
			}

			return new Key(bo.Description.Name, ob);
		}

		public int CompareTo(Key other)
		{
			int result;
			// Differing type names decide the order before any values are compared. The same type
			// with different lengths throws.
			if (type == other.type)
			{
				if (obj.Length == other.obj.Length)
				{
					IComparable ob;
					IComparable oth;
					for (int i = 0; i < obj.Length; i++)
					{
						ob = obj[i] as IComparable;
						oth = other.obj[i] as IComparable;
						// A null or non-IComparable value sorts before a comparable one, and two
						// such values count as equal. For example, [1,null] against [1,5] returns
						// -1.
						if (ob != null && oth != null)
						{
							result = ob.CompareTo(oth);
							if (result != 0)
								return result;
						}
						else
						{
							if (ob != null)
								return 1;
							else if (oth != null)
								return -1;
						}
					}
				}
				else
				{
					throw new ArgumentException("Попытка скравнить ключи разного размера!");
				}
			}
			else
			{
				return type.CompareTo(other.type);
			}

			return 0;
		}

		public override int GetHashCode()
		{
			if (!hash.HasValue)
			{
				// XOR of the element hashes, with a constant for null, computed once and cached.
				// Equal values cancel, so [5,5] hashes to 0.
				hash = 0;
				for (int i = 0; i < obj.Length; i++)
					hash ^= ((obj[i] == null) ? -764252680 : obj[i].GetHashCode());
			}

			return hash.Value;
		}

		public override bool Equals(object obj)
		{
			if (obj is Key k)
			{
				// Equality means CompareTo returns 0, so same-type keys of different lengths throw
				// here too.
				return CompareTo(k) == 0;
			}

			return false;
		}
	}

	public class PayInfo
	{
		public TariffInfo tarif;
		public List<CoefficentInfo> coeffs;
		public CoefficentInfo GetByName(string name)
		{
			// The match is the first coefficient whose name starts with the given name, ignoring
			// case, or null if none does.
			return coeffs
				.FirstOrDefault(x => x.Name.StartsWith(name, StringComparison.InvariantCultureIgnoreCase));
		}
	}
}
