using System.Collections.Generic;
using RaldaVia.Common;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities.Holders;

namespace IXRARIX.Entities
{
	/// <summary>Холдер оплаты</summary>
	public class SchetOplataHolder : QueriedCachedDataHolder<int, SCHET_OPLATA>
	{
		PathsCollection _pc;
		/// <summary>Экземпляр холдера на клиенте</summary>
		public static SchetOplataHolder CurrentHolder;

		/// <summary>Конструктор</summary>
		public SchetOplataHolder()
			: base()
		{
			Description = "Холдер оплаты";
			CurrentHolder = this;
			// Payment types are cached with only their ID and Name.
			_pc = new PathsCollection(SCHET_OPLATA.siaID);
			_pc.Add(SCHET_OPLATA.siaName);
		}

		/// <summary>
		/// Метод вызывается после того, как холдер загрузит порцию данных со склада
		/// и прежде чем холдер поменяет данные во внутреннем хэше
		/// </summary>
		/// <param name="data"></param>
		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);
			var ht = GetInnerHashtable(data);
			var q = new Query(SCHET_OPLATA._Entity);
			q.ReturnAttributes = _pc;
			q.TempTableMode = true;
			QueryResult qr = q.Run();
			foreach (SCHET_OPLATA item in qr)
			{
				// Entries are keyed by ID, so a repeated ID keeps the last row returned.
				ht[item.ID.Value] = item;
			}
		}
	}
}
