/*
 * Persisted container, an IESDataObject named by _Entity, that groups a policy's message exchange.
 * It holds an ID, a creation date and a send time, one link to each of six file entity types, and
 * a child list of messages. Link fields, prefixed l, are read as casts of Value and assigned
 * through setters. The ID, the dates and the child list are returned as field objects without
 * setters. The file entity classes shown alongside it each have a GosznakMessagePack property
 * typed as this class.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using System;
using System.Runtime.Serialization;

using GEst.Expression;

namespace IXRARIX.Entities
{
    [Serializable()]
	public class GOSZNAK_MESSAGE_PACK : IESDataObject
	{
		/// <summary>
		/// Names of the a-fields, which the properties below return as typed field objects.
		/// </summary>
		public const string aGosznakMessagePackID = "GosznakMessagePackID";
		public const string aCreateDate = "CreateDate";
		public const string aSendTime = "SendTime";
		/// <summary>
		/// Names of the link fields, one per file type; each getter casts Value to the matching
		/// class.
		/// </summary>
		public const string lGosznakAppak1 = "GosznakAppak1";
		public const string lGosznakAppak2 = "GosznakAppak2";
		public const string lGosznakOrdmes = "GosznakOrdmes";
		public const string lGosznakOrdak2 = "GosznakOrdak2";
		public const string lGosznakAppmes = "GosznakAppmes";
		public const string lGosznakPolmes = "GosznakPolmes";
		/// <summary>
		/// Name of the child-list field, read as the ChildList object itself rather than through
		/// its Value.
		/// </summary>
		public const string cGosznakMessages = "GosznakMessages";
		public const string ObjectDescription = "Пакет сообщений ГосЗнака для полиса";
		public const string _Entity = "IES.GOSZNAK_MESSAGE_PACK";

		/// <summary>
		/// Constructor / Конструктор
		/// </summary>
		public GOSZNAK_MESSAGE_PACK() : base("IES.GOSZNAK_MESSAGE_PACK")
		{
		}
		/// <summary>
		/// Constructor / Конструктор
		/// </summary>
		/// <param name="DataName">Data name / Имя данных</param>
		protected GOSZNAK_MESSAGE_PACK(string DataName) : base(DataName)
		{
		}
		protected GOSZNAK_MESSAGE_PACK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization constructor that the [Serializable] pattern needs; it forwards to the
		/// base.
		/// </summary>
		protected GOSZNAK_MESSAGE_PACK(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new GOSZNAK_MESSAGE_PACK(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new GOSZNAK_MESSAGE_PACK(this.DataName);	 
		}
		#region Properties/Свойства
		/// <summary>
		/// Returns the GuidField object rather than its value, which is why the property has no
		/// setter.
		/// </summary>
		public GuidField GosznakMessagePackID
		{
			get
			{ 
				return (GuidField)Fields[GOSZNAK_MESSAGE_PACK.aGosznakMessagePackID]; 
			}
		}
		public DateTimeField CreateDate
		{
			get
			{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE_PACK.aCreateDate]; 
			}
		}
		public DateTimeField SendTime
		{
			get
			{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE_PACK.aSendTime]; 
			}
		}
		/// <summary>
		/// A null link comes back as null, and a Value of another file type throws
		/// InvalidCastException. GOSZNAK_APPAK1 has its own GosznakMessagePack field, set
		/// separately through its own property.
		/// </summary>
		public GOSZNAK_APPAK1 GosznakAppak1
		{
			get
			{ 
				return (GOSZNAK_APPAK1)Fields[lGosznakAppak1].Value;
			}       
			set
			{ 
				Fields[lGosznakAppak1].Value = value;
			}      
		}
		public GOSZNAK_APPAK2 GosznakAppak2
		{
			get
			{ 
				return (GOSZNAK_APPAK2)Fields[lGosznakAppak2].Value;
			}       
			set
			{ 
				Fields[lGosznakAppak2].Value = value;
			}      
		}
		public GOSZNAK_ORDMES GosznakOrdmes
		{
			get
			{ 
				return (GOSZNAK_ORDMES)Fields[lGosznakOrdmes].Value;
			}       
			set
			{ 
				Fields[lGosznakOrdmes].Value = value;
			}      
		}
		public GOSZNAK_ORDAK2 GosznakOrdak2
		{
			get
			{ 
				return (GOSZNAK_ORDAK2)Fields[lGosznakOrdak2].Value;
			}       
			set
			{ 
				Fields[lGosznakOrdak2].Value = value;
			}      
		}
		public GOSZNAK_APPMES GosznakAppmes
		{
			get
			{ 
				return (GOSZNAK_APPMES)Fields[lGosznakAppmes].Value;
			}       
			set
			{ 
				Fields[lGosznakAppmes].Value = value;
			}      
		}
		public GOSZNAK_POLMES GosznakPolmes
		{
			get
			{ 
				return (GOSZNAK_POLMES)Fields[lGosznakPolmes].Value;
			}       
			set
			{ 
				Fields[lGosznakPolmes].Value = value;
			}      
		}
		/// <summary>
		/// Casts the field itself, not its Value, to ChildList; GOSZNAK_MESSAGE has a
		/// GosznakMessagePack reference of this type.
		/// </summary>
		public ChildList GosznakMessages
		{
			get
				{ 
				return (ChildList)Fields[cGosznakMessages]; 
				}
		}
		#endregion
		#region static/Статические функции
		/// <summary>
		/// Получить новый или существующий экземпляр BaseObject.
		/// </summary>
		/// <param name="isNew">Создать новый объект.</param>
		/// <param name="apartment"></param>
		/// <returns>Существующий или новый объект</returns>
		public static GOSZNAK_MESSAGE_PACK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// GetInstance() with no arguments binds here and asks BaseObject for an instance under
			// _Entity; passing an apartment redirects the request to that apartment.
			if (apartment == null)
				return (GOSZNAK_MESSAGE_PACK)BaseObject.GetInstance(GOSZNAK_MESSAGE_PACK._Entity, isNew);
			else
				return (GOSZNAK_MESSAGE_PACK)apartment.GetInstance(GOSZNAK_MESSAGE_PACK._Entity, isNew);
		}

		/// <summary>
		/// Получить существующий экземпляр BaseObject через ключевое поле.
		/// </summary>
		/// <param name="primaryKey">Primary key value / Значение первичного ключа</param>
		/// <param name="apartment"></param>
		/// <returns>Существующий объект</returns>
		public static GOSZNAK_MESSAGE_PACK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Key lookup; a bool argument selects the isNew overload instead, so pass keys as
			// their own type or boxed as object.
			if (apartment == null)
				return (GOSZNAK_MESSAGE_PACK)BaseObject.GetInstance(GOSZNAK_MESSAGE_PACK._Entity, primaryKey);
			else
				return (GOSZNAK_MESSAGE_PACK)apartment.GetInstance(GOSZNAK_MESSAGE_PACK._Entity, primaryKey);
		}

		#endregion

		#region .sql
		/// <summary>
		/// StepString names matching the constants: sia for a-fields, sil for link fields and sic
		/// for the child list.
		/// </summary>
		public static readonly StepString siaGosznakMessagePackID = new StepString("GosznakMessagePackID");
		public static readonly StepString siaCreateDate = new StepString("CreateDate");
		public static readonly StepString siaSendTime = new StepString("SendTime");
		public static readonly StepString silGosznakAppak1 = new StepString("GosznakAppak1");
		public static readonly StepString silGosznakAppak2 = new StepString("GosznakAppak2");
		public static readonly StepString silGosznakOrdmes = new StepString("GosznakOrdmes");
		public static readonly StepString silGosznakOrdak2 = new StepString("GosznakOrdak2");
		public static readonly StepString silGosznakAppmes = new StepString("GosznakAppmes");
		public static readonly StepString silGosznakPolmes = new StepString("GosznakPolmes");
		public static readonly StepString sicGosznakMessages = new StepString("GosznakMessages");
		#endregion
	}
}
