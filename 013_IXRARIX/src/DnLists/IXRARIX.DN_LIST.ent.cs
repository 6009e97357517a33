/*
 * Maps a persisted record stored under "IXRARIX.DN_LIST" onto typed properties of DnList2. Each
 * property gets the field set of this instance, selects a field by its string name and casts it.
 * The DnListFile and SMoCode references convert through ValueConverter.ToEntity when read and
 * write through ValueWriter.SetValue when assigned, while DnListPersDnFacts returns the stored
 * collection as it is. The static factories choose the session-bound runtime calls only when a
 * session is supplied, and the FieldName keys repeat each field string.
 */
using system = System;

namespace DnLists
{
	/// <summary>
	/// The class name DnList2 differs from the data name "IXRARIX.DN_LIST"; all lookups go by the
	/// string, not by the class name.
	/// </summary>
	[system.Serializable()]
	public class DnList2 : Common.Data.PersistentObjectBase
	{
		public DnList2() : base("IXRARIX.DN_LIST")
		{
		}
		/// <summary>
		/// Lets a derived type reuse this mapping under another data name; CreateCopy also relies
		/// on it.
		/// </summary>
		protected DnList2(string DataName) : base(DataName)
		{
		}
		protected DnList2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od , apartment, pkValue)
		{
		}
		protected DnList2(system.Runtime.Serialization.SerializationInfo info, system.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Builds an instance bound to the given definition, session and key value, passing all
		/// three through unchanged.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new DnList2(f , s , ap );
		}
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new DnList2(Runtime2.EntityHelper.GetDataName(this));
		}

		public Types.IdValue DnListId
		{
			get
			{
				// The field string is "DnListID" with a capital ID and must match DnListIdKey
				// exactly.
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DnListID");
			}
		}
		public CodeTypes.CodeValue ExistDn
		{
			get
			{
				// EXIST_DN is read-only here and comes back as a CodeValue, not a bool.
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "EXIST_DN");
			}
		}
		public DnFiles.DnListFile DnListFile
		{
			get
			{
				// The stored field is converted to an entity before the cast, so a null result
				// stays null and a result of any other type throws InvalidCastException.
				return (DnFiles.DnListFile)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DnListFile"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DnListFile") , value);
			}
		}
		public Medical.OrgRegistry.MedicalOrgForm SMoCode
		{
			get
			{
				// The field "S_MO_CODE" is converted to a MedicalOrgForm entity rather than being
				// read as a plain code value.
				return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "S_MO_CODE"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "S_MO_CODE") , value);
			}
		}
		public EntityCollections.EntityCollection DnListPersDnFacts
		{
			get
			{
				// The collection has no setter, so callers receive the collection object held by
				// this instance.
				return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DnListPersDnFacts");
			}
		}
		/// <summary>
		/// With no session EntityFactory creates the record, otherwise EntityLoader does, with f
		/// passed through unchanged.
		/// </summary>
		public static DnList2 FetchOrCreate(bool f = true , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DnList2)Runtime2.EntityFactory.Create("IXRARIX.DN_LIST" , f);
			}
			else
			{
				return (DnList2)Runtime2.EntityLoader.Create(s , "IXRARIX.DN_LIST" , f);
			}
		}
		/// <summary>
		/// f is the key; lookup uses EntityCreator.Find without a session and EntityFinder.Find
		/// with one.
		/// </summary>
		public static DnList2 FetchByKey(object f , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DnList2)Runtime2.EntityCreator.Find("IXRARIX.DN_LIST" , f);
			}
			else
			{
				return (DnList2)Runtime2.EntityFinder.Find(s , "IXRARIX.DN_LIST" , f);
			}
		}
		/// <summary>
		/// Each key must repeat its property's field string exactly, so a renamed field needs both
		/// places changed.
		/// </summary>
		public static readonly FieldNames.FieldName DnListIdKey = new FieldNames.FieldName("DnListID");
		public static readonly FieldNames.FieldName ExistDnKey = new FieldNames.FieldName("EXIST_DN");
		public static readonly FieldNames.FieldName DnListFileKey = new FieldNames.FieldName("DnListFile");
		public static readonly FieldNames.FieldName SMoCodeKey = new FieldNames.FieldName("S_MO_CODE");
		public static readonly FieldNames.FieldName DnListPersDnFactsKey = new FieldNames.FieldName("DnListPersDnFacts");
    }
}
