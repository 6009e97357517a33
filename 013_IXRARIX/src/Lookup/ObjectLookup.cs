/*
 * ObjectLookup is a key mapping that turns a table cell into an entity. ReadValue reads the cell,
 * converts it to TKey and looks it up in the supplied entries. A missing key yields null, unless
 * the required text was given, in which case that text becomes the message of a thrown exception.
 */
using System;
using System.Data;

namespace Lookup
{
	public partial class ObjectLookup<TKey, TEntity> : bu.KeyMapping where TEntity : EntityModels.EntityInstance
	{
		#region Конструкторы

		public ObjectLookup(FieldNames.FieldName step, object column, App.Keyed.KeyedEntries<TKey, TEntity> objects)
			:
			base(step, column)
		{
			m_Objects = objects;
		}
		public ObjectLookup(FieldNames.FieldName step, object column, App.Keyed.KeyedEntries<TKey, TEntity> objects, string requiredText)
			:
			this(step, column, objects)
		{
			m_sText = requiredText;
		}

		#endregion Конструкторы

		public sealed override object ReadValue(DataRow row)
		{
			// m_oColumn must hold a boxed int, because the cast unboxes it. DBNull returns null
			// without any lookup. For example, the int cell 42 with TKey long becomes "42" and
			// then 42L. Text that does not parse as TKey makes Convert.ChangeType throw.
			object v = row[(int)m_oColumn];
			if (!(v is DBNull))
			{
				v = v.ToString();
				v = Convert.ChangeType(v, typeof(TKey));
				if (v != null)
				{
					return LookupValue((TKey)v);
				}
			}

			return null;
		}
		protected virtual TEntity LookupValue(TKey objectId)
		{
			TEntity obj;

			obj = null;

			// 1. Специально сделано чтобы избежать падения системы при неположительном результате.
			if (!m_Objects.TryGetValue(objectId, out obj) && m_sText != null)
			{
				throw new Exception(m_sText);
			}

			return obj;
		}
	}
}
