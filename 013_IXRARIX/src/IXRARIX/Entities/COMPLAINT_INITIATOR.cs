/*
 * Describes a lookup entry with an integer Code and a string Name, stored in the base Fields
 * collection under the name constants and exposed as field objects. Instances are created or
 * loaded by primary key through the GetInstance overloads. The base class builds this type through
 * the KernelGetObject overrides.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using RaldaVia;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using System.Xml.Serialization;

namespace IXRARIX.Entities
{
	/// <summary> Объект класса  - Классификатор инициаторов судебного разбирательства
	/// </summary>
	[Serializable]
	public class COMPLAINT_INITIATOR : IESDataObject
	{
		public const string aCode = "Code";
		public static readonly StepString siaCode = new StepString(aCode);
			
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
			
		public const string ObjectDescription = "Классификатор инициаторов судебного разбирательства";
		public const string _Entity = "IES.COMPLAINT_INITIATOR";
	
		public COMPLAINT_INITIATOR() :base("IES.COMPLAINT_INITIATOR")
		{ }

		protected COMPLAINT_INITIATOR(string DataName) :base(DataName)
		{ }

		protected COMPLAINT_INITIATOR(IObjectDescription od, Apartment apartment, object pkValue) :base(od, apartment, pkValue)
		{ }

		protected COMPLAINT_INITIATOR(SerializationInfo info, StreamingContext context) :base(info, context)
		{ }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Lets the base class return loaded entries as COMPLAINT_INITIATOR rather than as a
			// base object.
			return new COMPLAINT_INITIATOR(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new COMPLAINT_INITIATOR(DataName);
		}
		
		#region свойства

		public IntField Code 
		{ 
			// Returns the IntField itself; the code is read from its Value.
			get { return (IntField)Fields[aCode]; }
		}
		public StringField Name 
		{ 
			get { return (StringField)Fields[aName]; }
		}
		#endregion  свойства

		#region GetInstance
		public static COMPLAINT_INITIATOR GetInstance(
			bool isNew = true,Apartment apartment = null
			) 
		{			
			// Without an apartment the static BaseObject.GetInstance is used, otherwise the given
			// apartment. The result is cast to this type.
			if (apartment == null) return (COMPLAINT_INITIATOR)BaseObject.GetInstance(_Entity, isNew);
			else return (COMPLAINT_INITIATOR)apartment.GetInstance(_Entity, isNew);
		}

		public static COMPLAINT_INITIATOR GetInstance(
			object primaryKey, Apartment apartment = null)
		{
			// Fetches an existing entry by primary key, using the same apartment choice as the
			// overload above.
			if (apartment == null) return (COMPLAINT_INITIATOR)BaseObject.GetInstance(_Entity, primaryKey);
			else return (COMPLAINT_INITIATOR)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
	}
		
}
