/*
 * Extends FILE with a single reference entry tying the file to a GOSZNAK_MESSAGE_PACK, read and
 * assigned through the entry's Value. The KernelGetObject overrides return this subclass, so the
 * GetInstance casts succeed. The static GetInstance overloads work under the IES.GOSZNAK_POLMES
 * entity name, through an Apartment or BaseObject.
 */
namespace IXRARIX.Entities
{
	using GEst;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using System.Runtime.Serialization;
	using RaldaVia.Entities;

    [Serializable]
    public class GOSZNAK_POLMES : FILE
    {
		#region Entity

		public const string pGosznakMessagePack = "GosznakMessagePack";
		/// <summary>
		/// Description text; nothing in this class reads it.
		/// </summary>
		public const string ObjectDescription = "Файл ответа ГосЗнака POLMES";

		/// <summary>
		/// Entity name used by GetInstance; it matches the literal in the public constructor.
		/// </summary>
		public const string _Entity = "IES.GOSZNAK_POLMES";

		public GOSZNAK_POLMES() : base("IES.GOSZNAK_POLMES") { }
		protected GOSZNAK_POLMES(string DataName) : base(DataName) { }
		protected GOSZNAK_POLMES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GOSZNAK_POLMES(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new GOSZNAK_POLMES(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new GOSZNAK_POLMES(this.DataName);
		}

		/// <summary>
		/// The only entry added to what FILE provides; assigning replaces the linked message pack.
		/// </summary>
		public GOSZNAK_MESSAGE_PACK GosznakMessagePack { get { return (GOSZNAK_MESSAGE_PACK)this.Fields[pGosznakMessagePack].Value; } set { this.Fields[pGosznakMessagePack].Value = value; } }

		public static readonly StepString sipGosznakMessagePack = new StepString("GosznakMessagePack");

		#endregion

		/// <summary>
		/// Routes to BaseObject without an apartment, otherwise to the apartment, and casts the
		/// result.
		/// </summary>
		public static GOSZNAK_POLMES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (GOSZNAK_POLMES)BaseObject.GetInstance(_Entity, isNew);
			return (GOSZNAK_POLMES)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Same routing by primary key; a Guid argument selects this overload over the bool one.
		/// </summary>
		public static GOSZNAK_POLMES GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (GOSZNAK_POLMES)BaseObject.GetInstance(_Entity, primaryKey);
			return (GOSZNAK_POLMES)apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
