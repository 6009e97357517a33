/*
 * Defines the record type bound to the data name "IES.RABBIT_QUEUE_HISTORY" and derived from
 * Integration.IntegrationQueueHistory. The constructors pass their arguments straight to the base
 * class. The CreateWith and CloneRecord overrides make base-class code produce instances of this
 * subclass. Each field getter reads a value by its string field name through
 * Runtime2.FieldAccessor and casts it to a typed value, and static FieldName fields repeat those
 * same names. OpenDefault and OpenFrom call a different Runtime2 helper depending on whether a
 * session is given.
 */
using System;
using System.Runtime.Serialization;

namespace App.Rabbit
{
	#region Предопределения
	
	#pragma warning disable 618, 672, 1717
	#pragma warning disable 1587, 1591
	
	#endregion

	/// <summary>
	/// Serialization rebuilds a record through the protected SerializationInfo constructor below,
	/// which passes the data to the base class.
	/// </summary>
	[Serializable]
	public class RabbitQueueHistory : Integration.IntegrationQueueHistory
	{
		#region Конструкторы
		/// <summary>
		/// Fixes the data name to the same string that OpenDefault and OpenFrom use, so all three
		/// must change together.
		/// </summary>
		public RabbitQueueHistory()
			: base("IES.RABBIT_QUEUE_HISTORY")
		{
		}

		/// <summary>
		/// Lets a derived type bind to a different data name.
		/// </summary>
		protected RabbitQueueHistory(string DataName)
			: base(DataName)
		{
		}

		protected RabbitQueueHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected RabbitQueueHistory(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion
		
		#region Реализация полиморфных функций
		/// <summary>
		/// Returns this subclass, so records the base class builds from a definition, session and
		/// key keep their RabbitQueueHistory type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new RabbitQueueHistory(f, s, ap);
		}

		/// <summary>
		/// The single argument resolves to the string constructor, so the copy takes whatever data
		/// name Runtime2.EntityHelper.osj gives for this record.
		/// </summary>
		protected override EntityModels.EntityInstance CloneRecord()
		{
			return new RabbitQueueHistory(Runtime2.EntityHelper.osj(this));
		}

		#endregion

		#region Свойства для доступа к полям

		#region свойство ServerName

		/// <summary>
		/// Свойство для доступа к полю ServerName
		/// 
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue ServerName()
		{

			// Each getter looks the field up by its string name and casts the result. A value of
			// another runtime type makes the cast throw InvalidCastException.
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ServerName");
		}
		#endregion

		#region свойство UserName

		/// <summary>
		/// Свойство для доступа к полю UserName
		/// 
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue UserName()
		{

			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UserName");
		}
		#endregion

		#region свойство IsRPC

		/// <summary>
		/// Свойство для доступа к полю IsRPC
		/// 
		/// </summary>
		public __n3bc8671d28339bdca1440b46.FlagValue IsRpc()
		{

			// The data field is spelled "IsRPC" although the method is IsRpc. The string must
			// match the field definition, not the method name.
			return (__n3bc8671d28339bdca1440b46.FlagValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsRPC");
		}
		#endregion

		#region свойство IsUsingHolder

		/// <summary>
		/// Свойство для доступа к полю IsUsingHolder
		/// 
		/// </summary>
		public __n3bc8671d28339bdca1440b46.FlagValue IsUsingHolder()
		{

			return (__n3bc8671d28339bdca1440b46.FlagValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsUsingHolder");
		}
		#endregion

		#region свойство IsUsingForLPU

		/// <summary>
		/// Свойство для доступа к полю IsUsingForLPU
		/// 
		/// </summary>
		public __n3bc8671d28339bdca1440b46.FlagValue IsUsingForLpu()
		{

			// The data field name is in upper case ("IsUsingForLPU"), unlike the method name.
			return (__n3bc8671d28339bdca1440b46.FlagValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsUsingForLPU");
		}
		#endregion

		#region свойство MessageContentType

		/// <summary>
		/// Свойство для доступа к полю MessageContentType
		/// 
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue MessageContentType()
		{

			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MessageContentType");
		}
		#endregion

		#region свойство RabbitRedirects

		/// <summary>
		/// Свойство для доступа к полю RabbitRedirects
		/// 
		/// </summary>
		public __nef40760483bc017dbaefce9e.EntityCollection RabbitRedirects()
		{

			// Unlike the other getters, this returns a collection of entities rather than a single
			// value.
			return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RabbitRedirects");
		}
		#endregion
		
		#endregion

		#region Статические функции для доступа к данным

		/// <summary>
		/// Without a session, this goes through EntityFactory with the data name and flag. With a
		/// session, it goes through EntityLoader with the session first. The flag defaults to true
		/// and is passed unchanged.
		/// </summary>
		public static RabbitQueueHistory OpenDefault(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (RabbitQueueHistory)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.RABBIT_QUEUE_HISTORY", f);
			else
				return (RabbitQueueHistory)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.RABBIT_QUEUE_HISTORY", f);
		}

/// <summary>
/// Follows the same session split as OpenDefault, handing the key object f through as-is to
/// EntityCreator or EntityFinder.
/// </summary>
public static RabbitQueueHistory OpenFrom(object f, Domain.Session s = null)
		{
			if (s == null)
				return (RabbitQueueHistory)Runtime2.EntityCreator.osz("IES.RABBIT_QUEUE_HISTORY", f);
			else
				return (RabbitQueueHistory)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.RABBIT_QUEUE_HISTORY", f);
		}
		#endregion
		
		#region Fields
		/// <summary>
		/// Each of these names repeats a string used by a getter above, so renaming a field means
		/// updating both.
		/// </summary>
		public static readonly FieldNames.FieldName
			ServerNameField = new FieldNames.FieldName("ServerName");

		
		public static readonly FieldNames.FieldName
			UserNameField = new FieldNames.FieldName("UserName");

		
		/// <summary>
		/// Holds the data spelling "IsRPC", which matches the IsRpc getter's lookup string.
		/// </summary>
		public static readonly FieldNames.FieldName
			IsRpcField = new FieldNames.FieldName("IsRPC");

		
		public static readonly FieldNames.FieldName
			IsUsingHolderField = new FieldNames.FieldName("IsUsingHolder");

		
		public static readonly FieldNames.FieldName
			IsUsingForLpuField = new FieldNames.FieldName("IsUsingForLPU");

		
		public static readonly FieldNames.FieldName
			MessageContentTypeField = new FieldNames.FieldName("MessageContentType");

		
		public static readonly FieldNames.FieldName
			RabbitRedirectsField = new FieldNames.FieldName("RabbitRedirects");
		#endregion

#pragma warning restore 618, 672, 1717
#pragma warning restore 1587, 1591
	}
}
