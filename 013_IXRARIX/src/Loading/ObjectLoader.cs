/*
 * ObjectLoader fills entities from DataTable rows by key. LoadRows first fetches the entities
 * matching a condition on the key's Step into m_objects, reports how many were read through the
 * trace delegate, and wraps any failure. LoadRow then reads the key from a row, finds the matching
 * entity and applies the keyed mappings only when one is found.
 */
using System;
using System.Data;

namespace Loading
{
	public sealed partial class ObjectLoader<TKey, TEntity> : App.Entities2.KeyedEntityTable<TKey, TEntity> where TEntity : EntityModels.EntityInstance
	{
		public ObjectLoader(DataTable data, bu.KeyMapping key, Domain.Session session)
			: base(data, key)
		{
			m_session = session;
		}

		#region Закрытые методы

		protected override void LoadRows()
		{
			try
			{
				m_objects = App.Keyed.KeyedEntries<TKey, TEntity>.CreateFor(m_key.Step, m_validationResult, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression((f7862eadbcc14a7e8b132812492a1e92.ParameterValue)m_key.Step, (f7862eadbcc14a7e8b132812492a1e92.ParameterValue)new RaldaVia.Expressions.ParameterReference((RaldaVia.Expressions.ParameterReference)null), true), m_session);
				if (m_delegateTrace != null)
				{
					m_delegateTrace("Вычитано объектов: " + m_objects.Count.ToString());
				}
			}
			catch (Exception e)
			{
				// The original error is kept as the inner exception, so the database cause is not
				// lost behind the generic message.
				throw new Exception("Ошибка чтения данных из БД.", e);
			}
		}
		protected override void LoadRow(DataRow dataRow)
		{
			object id = m_key.ReadValue(dataRow);
			TEntity modelData = FindByKey(id);

			if (modelData != null)
			{
				ApplyKeyedMappings(dataRow, modelData);
			}

			// This call runs even when no entity matched, so the handler can receive null.
			OnFinishRowExecute(modelData);
		}

		#endregion Закрытые методы

		public App.Keyed.KeyedEntries<TKey, TEntity> Objects
		{
			get
			{
				return m_objects;
			}
		}
	}
}
