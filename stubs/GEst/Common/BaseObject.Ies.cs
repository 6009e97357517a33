// Stand-in for the framework's GEst.Common.BaseObject, members the IES entities (013) call: the same
// object found again by key (GetTheSame), Fetch without arguments, an attribute as text, a field
// reset and the hooks for an object's own packed state.
using System;
using System.Linq;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>Reads FetchAttributes over the values the object does not hold yet.</summary>
		public void Fetch()
		{
			Fetch(false);
		}

		/// <summary>The object of the same entity and key kept by the apartment (the object itself if it keeps none).</summary>
		public BaseObject GetTheSameObject(Apartment apartment = null)
		{
			var ap = apartment ?? Apartment ?? Apartment.Root;
			return (PrimaryKey == null ? null : ap.Find(Description, PrimaryKey)) ?? this;
		}

		public string GetAttributeAsString(ILexem path)
		{
			return Convert.ToString(GetAttribute(path));
		}

		/// <summary>Clears the attribute's value.</summary>
		public void ResetField(IAttributeDescription ad)
		{
			Fields[ad.Name].Value = null;
		}
	}

	public static partial class BaseObjectExtensions
	{
		public static T GetTheSame<T>(this T bo) where T : BaseObject
		{
			return (T)bo.GetTheSameObject();
		}

		public static T GetTheSame<T>(this T bo, Apartment apartment) where T : BaseObject
		{
			return (T)bo.GetTheSameObject(apartment);
		}

		/// <summary>The apartment is optional, so that GetTheSame(null) means no apartment (the object's own).</summary>
		public static T GetTheSame<T>(this T bo, PathsCollection attributes, Apartment apartment = null) where T : BaseObject
		{
			return (T)bo.GetTheSameObject(apartment);
		}
	}
}

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>Writes the object's own state beyond its attribute values when it is packed.</summary>
		protected virtual void CustomDataPack(System.IO.BinaryWriter writer)
		{
		}

		/// <summary>Reads back what CustomDataPack wrote.</summary>
		protected virtual void CustomDataUnpack(System.IO.BinaryReader reader)
		{
		}
	}
}

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>Same entity and same key (a null other is never equal).</summary>
		public bool EqualsTo(BaseObject other)
		{
			return other != null && other.DataName == DataName && Equals(other.PrimaryKey, PrimaryKey);
		}
	}
}
