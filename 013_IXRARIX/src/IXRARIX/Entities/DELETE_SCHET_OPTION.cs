/*
 * Defines an entity type that adds no fields of its own to SEARCH_CRITERIA and only binds the
 * _Entity name to this class. Its constructors and KernelGetObject overrides let the framework
 * build instances of this exact type. The typed GetInstance helpers cast whatever the framework
 * lookup returns.
 */
using System;
using System.Runtime.Serialization;

using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst;
using GEst.Description;
using GEst.Attributes;

namespace IXRARIX.Entities
{
	[IObjectDescriptionClass]
	[Serializable]
	public class DELETE_SCHET_OPTION : SEARCH_CRITERIA
	{
		public const String ObjectDescription = 
		"\u041d\u0430\u0441\u0442\u0440\u043e\u0439\u043a\u0430 \u043f\u043e\u043b\u044f \u0443\u0434\u0430\u043b\u0435\u043d\u0438\u044f \u0441\u0442\u0430\u0440\u043e\u0439 \u0432\u0435\u0440\u0441\u0438\u0438 \u0441\u0447\u0435\u0442\u0430";
		public const String _Entity = "IES.DELETE_SCHET_OPTION";
		public DELETE_SCHET_OPTION ()
			: base (_Entity)
		{
		}
		
		protected DELETE_SCHET_OPTION(String DataName)
			: base (DataName)
		{		
		}

		protected DELETE_SCHET_OPTION(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
    	}
    	
		protected DELETE_SCHET_OPTION(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
		    return new DELETE_SCHET_OPTION(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new DELETE_SCHET_OPTION(DataName);
		}
		
		/// <summary>
		/// A call with no arguments binds here with isNew true. Without an apartment the inherited
		/// static lookup is used, otherwise the given apartment's. The cast throws
		/// InvalidCastException if the result is another type.
		/// </summary>
		public static new DELETE_SCHET_OPTION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			    return (DELETE_SCHET_OPTION)GetInstance(_Entity, isNew);
			else
			    return (DELETE_SCHET_OPTION)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Any argument that is not a bool, for example a Guid key, selects this overload instead
		/// of the one above.
		/// </summary>
		public static new DELETE_SCHET_OPTION GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			    return (DELETE_SCHET_OPTION)GetInstance(_Entity, primaryKey);
			else
			    return (DELETE_SCHET_OPTION)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
