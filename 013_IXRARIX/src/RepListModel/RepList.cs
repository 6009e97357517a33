/*
 * Maps one row of "IXRARIX.REP_LIST" with read-only text, count and date fields, settable XmlFile
 * and PolicyPack references, and the RepListItems collection, each reached by name through
 * Runtime2.FieldAccessor. It also overrides ComputeErrorLeft. For a field that passes the
 * "ErrorLeft" check, it counts entities enumerated from this object, casting each to RepListItem,
 * and writes that count into the field. Any other field is passed on unchanged to
 * Runtime2.bau.plm. Get and GetByKey choose a session-free or a session-bound runtime call by
 * whether session is null.
 */
using System;
using System.Runtime.Serialization;
namespace RepListModel
{	
	/// <summary>
	/// Persistent report entity bound to the data definition "IXRARIX.REP_LIST"; every field is
	/// read and written by its string name, so each name here must match a key in the static
	/// constructor and the definition.
	/// </summary>
	[Serializable]
	public class RepList : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// There are eleven keys. Ten match a getter's literal, while errorLeftKey has no getter;
		/// its text appears only in the check inside ComputeErrorLeft.
		/// </summary>
		public static readonly FieldNames.FieldName repListIdKey;
		public static readonly FieldNames.FieldName fileNameKey;
		public static readonly FieldNames.FieldName smoCodeKey;
		public static readonly FieldNames.FieldName przCodeKey;
		public static readonly FieldNames.FieldName nRecordsKey;
		public static readonly FieldNames.FieldName loadDateKey;
		public static readonly FieldNames.FieldName nErrKey;
		public static readonly FieldNames.FieldName xmlFileKey;
		public static readonly FieldNames.FieldName policyPackKey;
		public static readonly FieldNames.FieldName repListItemsKey;
		public static readonly FieldNames.FieldName errorLeftKey;

		static RepList()
		{
			repListIdKey = new FieldNames.FieldName("RepListID");
			fileNameKey = new FieldNames.FieldName("FILENAME");
			smoCodeKey = new FieldNames.FieldName("SMOCOD");
			przCodeKey = new FieldNames.FieldName("PRZCOD");
			nRecordsKey = new FieldNames.FieldName("NRECORDS");
			loadDateKey = new FieldNames.FieldName("LoadDate");
			nErrKey = new FieldNames.FieldName("NERR");
			xmlFileKey = new FieldNames.FieldName("XmlFile");
			policyPackKey = new FieldNames.FieldName("PolicyPack");
			repListItemsKey = new FieldNames.FieldName("RepListItems");
			errorLeftKey = new FieldNames.FieldName("ErrorLeft");
		}

		/// <summary>
		/// The public constructor always binds to "IXRARIX.REP_LIST"; subclasses pass their own
		/// definition name through the protected overload.
		/// </summary>
		public	RepList() : base("IXRARIX.REP_LIST") {}
		protected RepList(string DataName) : base(DataName) { }
		
		/// <summary>
		/// CreateNew uses this overload; apartment is forwarded as the session.
		/// </summary>
		protected RepList(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
				
		/// <summary>
		/// This is the constructor .NET serialization of ISerializable types calls; it only
		/// forwards to the base.
		/// </summary>
		protected RepList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		protected override EntityModels.EntityInstance
		CreateNew(Data2.ObjectDefinition definition,
			Domain.Session session, object pkValue)
		{
			// The override makes instances created through this hook RepList objects.
			return new RepList(definition, session, pkValue);
		}
		
		protected override EntityModels.EntityInstance
		CreateCopy()
		{
			// The value osj yields goes to the DataName overload, the only one-argument
			// constructor, and no field values are passed here.
			RepList o = new RepList(Runtime2.EntityHelper.osj(this));
			return o;
		}
		
		public Types.IdValue RepListId()
		{
			return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListID");
		} 
				
		public __ne48c0643124cfecc19c98cff.TextValue FileName()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FILENAME");
		} 
		
		public __ne48c0643124cfecc19c98cff.TextValue SmoCode()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SMOCOD");
		} 
		
		public __ne48c0643124cfecc19c98cff.TextValue PrzCode()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PRZCOD");
		} 
				
		/// <summary>
		/// NRecords and NErr return a CodeValue from a namespace different from the one
		/// RepListItem.Status uses, so the two are distinct types.
		/// </summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue NRecords()
		{
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NRECORDS");
		} 
				
		public b48ed280d5714673a5a2285833469aac.DateValue LoadDate()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LoadDate");
		} 
				
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue NErr()
		{
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NERR");
		} 
		
		public __n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8 XmlFile()
		{
			// Like the other reference getters, XmlFile passes the accessor result through
			// ValueConverter.ovy before the cast.
			return (__n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "XmlFile"));
		}

		public void XmlFile(__n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8 value)
		{
			// Only XmlFile and PolicyPack have setters; the counts, codes, file name and load date
			// are read-only through this class.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "XmlFile"), value);
		}
		
		public Policies.PolicyPack PolicyPack()
		{
			return (Policies.PolicyPack)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PolicyPack"));
		}

		public void PolicyPack(Policies.PolicyPack value)
		{
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PolicyPack"), value);
		}
						
		public __nef40760483bc017dbaefce9e.EntityCollection RepListItems()
		{
			// The getter has no setter counterpart and casts without ovy.
			return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListItems");			
		}

		/// <summary>
		/// The flag is forwarded unchanged and defaults to true. A null session selects
		/// EntityFactory, and any other session selects EntityLoader bound to it.
		/// </summary>
		public static RepList Get(bool flag = true, Domain.Session session = null)
		{
			if (null == session)
				return (RepList)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.REP_LIST", flag);
			else
				return (RepList)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.REP_LIST", flag);
		}

		/// <summary>
		/// A null session sends the key to EntityCreator.osz; otherwise EntityFinder looks it up in
		/// the given session.
		/// </summary>
		public static RepList GetByKey(object key, Domain.Session session = null)
		{
			if (null == session)
				return (RepList)Runtime2.EntityCreator.osz("IXRARIX.REP_LIST", key);
			else
				return (RepList)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.REP_LIST", key);
		}


		protected override void 
		ComputeErrorLeft(__nbba38d68956decc36b190432.FieldContext field,
			FieldNames.FieldName fieldName)
		{
			// The test is made on a value derived from field, not on fieldName. Only when the
			// check against "ErrorLeft" returns true is the count computed here.
			if (Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(Runtime2.axs.pbc(Runtime2.baq.ba6f691e1b134b00ad23e7f3edf5d853(field)), "ErrorLeft"))
			{
				// Because the count starts at zero, an object whose enumeration yields no entities
				// gets 0 written to ErrorLeft.
				int cnt = 0;
				// Each enumerated entity is cast to RepListItem, so an element of any other type
				// throws InvalidCastException and stops the computation before anything is
				// written.
				foreach (EntityModels.EntityInstance itt in Runtime2.bds.f1ad627ce481492cac6c58cf606de31d(this))
				{  
					// An item is counted only when the chained call on it returns exactly 0. For
					// example, three items returning 0, 2 and 0 give cnt = 2.
					if (Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.b07c04f109ee444b88d9bab6536eabe5.pxs((RepListItemModel.RepListItem)itt)) == 0)
					{
						cnt++;
					}
				}
				// The int count is written into the field object that was passed in. The return
				// that follows keeps the fallback below from running for this field.
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(field, cnt);
				return;
			}
			
			// Every field other than ErrorLeft, including ones this class has no special handling
			// for, is passed on with the original field and fieldName.
			Runtime2.bau.plm(this, field, fieldName);
		}
	}
}
