// Stand-in for the framework's entity RaldaVia.DICTIONARY_SERVICE_LINK (Адрес сервера обновлений справочников): the
// base of COMPANY_DICTIONARY_SERVICE; the project reads none of its own attributes.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class DICTIONARY_SERVICE_LINK : RaldaViaDataObject
	{
		public const string ObjectDescription = "Адрес сервера обновлений справочников";
		public const string _Entity = "RaldaVia.DICTIONARY_SERVICE_LINK";

		public DICTIONARY_SERVICE_LINK() : base(_Entity) { }
		protected DICTIONARY_SERVICE_LINK(string DataName) : base(DataName) { }
		protected DICTIONARY_SERVICE_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected DICTIONARY_SERVICE_LINK(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new DICTIONARY_SERVICE_LINK(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new DICTIONARY_SERVICE_LINK(DataName); }
	}
}
