using System;
using System.Data;
using System.Data.SqlClient;
using RaldaVia.Common;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	#region REP_FILE_XML Class
    
	[Serializable]
	public class REP_FILE_XML:RaldaVia.Entities.FILE
	{
		#region Attribute fields names
		public const string aCreationDateTime = "CreationDateTime";
		#endregion
		#region Parents fields names
		public const string pPolicyPack = "PolicyPack";
		#endregion		

		#region Object description constant in case of mutiple languages
		public const string ObjectDescription = "Файл протокола обработки пакета полисов";
		#endregion
		#region Uniwap links names
		public new const string _Entity = "IES.REP_FILE_XML";
		#endregion

		#region .ctor
		public REP_FILE_XML():base(_Entity)
		{
		} 

		protected REP_FILE_XML(string DataName) : base(DataName)
		{
		}

		protected REP_FILE_XML(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected REP_FILE_XML(SerializationInfo info, StreamingContext context)
			:base(info , context)		{
		}
		#endregion
		#region Возможность создать объект нужного типа в случае наследования
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REP_FILE_XML(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REP_FILE_XML(DataName);
		}
		#endregion

		#region Access properties
		public DateTimeField CreationDateTime
		{
			get
			{
				return ( DateTimeField   )Fields[aCreationDateTime];
			}
		}
		public POLICY_PACK PolicyPack
		{
			get
			{
				return ( POLICY_PACK )Fields[pPolicyPack].Value;
			}
			set
			{
				Fields[pPolicyPack].Value = value;
			}
		}
		#endregion
		#region Getting instance methods

		public static REP_FILE_XML GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_FILE_XML ) REP_FILE_XML.GetInstance (_Entity, isNew);
			else
				return ( REP_FILE_XML ) apartment.GetInstance(_Entity, isNew);
		}

		public static REP_FILE_XML GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_FILE_XML ) REP_FILE_XML.GetInstance(_Entity, primaryKey);
			else
				return ( REP_FILE_XML ) apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region PathStep objects with paths on base attributes
		public static readonly StepString siaCreationDateTime = new StepString("CreationDateTime");  
		public static readonly StepString sipPolicyPack = new StepString("PolicyPack");
		#endregion
		
		#region Инициализация объекта после создания
		protected override void Initialize()
		{
			base.Initialize();

			CreationDateTime.Value = LocalConfiguration.GetDateTime();
		}
		#endregion
		}
	#endregion
}
