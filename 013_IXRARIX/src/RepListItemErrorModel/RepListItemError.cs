/*
 * Maps one row of "IXRARIX.REP_LIST_ITEM_ERROR" to an object whose fields are all reached through
 * Runtime2.FieldAccessor. Each field is reached by the same string that the static constructor
 * wraps in a FieldName key. The id and the two text fields are returned as the accessor result
 * cast directly. The two references, to a RepListItem and to a ListErrorEntity, pass through
 * Runtime2.ValueConverter.ovy before the cast, and their setters hand the same field object to
 * Runtime2.ValueWriter. The static Get and GetByKey choose a session-free runtime call when
 * session is null and a session-bound one otherwise.
 */
using System;
using System.Runtime.Serialization;
namespace RepListItemErrorModel
{	
	/// <summary>
	/// Persistent error row bound to "IXRARIX.REP_LIST_ITEM_ERROR"; ties one item to one entry of
	/// the error dictionary.
	/// </summary>
	[Serializable]
	public class RepListItemError : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Each key's text matches the literal its accessor below passes, so renaming a field means
		/// changing both the key and the literal.
		/// </summary>
		public static readonly FieldNames.FieldName repListItemErrorIdKey;
		public static readonly FieldNames.FieldName imPolKey;
		public static readonly FieldNames.FieldName commentKey;
		public static readonly FieldNames.FieldName repListItemKey;
		public static readonly FieldNames.FieldName repListErrorKey;

		static RepListItemError()
		{
			repListItemErrorIdKey = new FieldNames.FieldName("RepListItemErrorID");
			imPolKey = new FieldNames.FieldName("IM_POL");
			commentKey = new FieldNames.FieldName("COMMENT");
			repListItemKey = new FieldNames.FieldName("RepListItem");
			repListErrorKey = new FieldNames.FieldName("RepListError");
		}

		/// <summary>
		/// The public constructor always binds to "IXRARIX.REP_LIST_ITEM_ERROR".
		/// </summary>
		public	RepListItemError() : base("IXRARIX.REP_LIST_ITEM_ERROR") {}
		protected RepListItemError(string DataName) : base(DataName) { }
		
		/// <summary>
		/// CreateNew uses this overload; the argument named apartment is forwarded to the base as
		/// the session.
		/// </summary>
		protected RepListItemError(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
				
		/// <summary>
		/// This is the signature that .NET runtime serialization of ISerializable types invokes; it
		/// only forwards to the base.
		/// </summary>
		protected RepListItemError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		protected override EntityModels.EntityInstance
		CreateNew(Data2.ObjectDefinition definition,
			Domain.Session session, object pkValue)
		{
			// Overriding this hook makes instances created through it RepListItemError objects
			// rather than a base type.
			return new RepListItemError(definition, session, pkValue);
		}
		
		protected override EntityModels.EntityInstance
		CreateCopy()
		{
			// The only one-argument constructor takes a string, so the value osj yields for this
			// object goes to the DataName overload; no field values are passed by this call
			// itself.
			RepListItemError o = new RepListItemError(Runtime2.EntityHelper.osj(this));
			return o;
		}
		
		public Types.IdValue RepListItemErrorId()
		{
			return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListItemErrorID");
		} 
				
		public __ne48c0643124cfecc19c98cff.TextValue ImPol()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IM_POL");
		} 
				
		public __ne48c0643124cfecc19c98cff.TextValue Comment()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "COMMENT");
		} 
				
		public RepListItemModel.RepListItem RepListItem()
		{
			// Unlike the scalar getters, reference getters route the accessor result through
			// ValueConverter.ovy before casting; a result that is neither null nor a RepListItem
			// makes the cast throw InvalidCastException.
			return (RepListItemModel.RepListItem)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListItem"));
		}

		public void RepListItem(RepListItemModel.RepListItem value)
		{
			// Only the two reference fields have setters, so the id, ImPol and Comment are
			// read-only through this class.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListItem"), value);
		}
		
		public Dictionaries.ListErrors.ListErrorEntity RepListError()
		{
			return (Dictionaries.ListErrors.ListErrorEntity)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListError"));
		}

		public void RepListError(Dictionaries.ListErrors.ListErrorEntity value)
		{
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListError"), value);
		}

		/// <summary>
		/// The flag is passed unchanged to whichever call is chosen and defaults to true. A null
		/// session, the default, selects EntityFactory, and any other session selects EntityLoader
		/// bound to it.
		/// </summary>
		public static RepListItemError Get(bool flag = true, Domain.Session session = null)
		{
			if (null == session)
				return (RepListItemError)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.REP_LIST_ITEM_ERROR", flag);
			else
				return (RepListItemError)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.REP_LIST_ITEM_ERROR", flag);
		}

		/// <summary>
		/// With a null session the key goes to EntityCreator.osz without a session; otherwise
		/// EntityFinder looks it up in the given session.
		/// </summary>
		public static RepListItemError GetByKey(object key, Domain.Session session = null)
		{
			if (null == session)
				return (RepListItemError)Runtime2.EntityCreator.osz("IXRARIX.REP_LIST_ITEM_ERROR", key);
			else
				return (RepListItemError)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.REP_LIST_ITEM_ERROR", key);
		}
	}
}
