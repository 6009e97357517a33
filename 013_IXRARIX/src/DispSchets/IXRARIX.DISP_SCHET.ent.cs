/*
 * Binds the inherited OmsSchet mapping to the data name "IXRARIX.DISP_SCHET" and adds static
 * lookups under that name; all field access comes from the base class.
 */
using system = System;

namespace DispSchets
{
	/// <summary>
	/// Declares no fields of its own; every value comes from OmsSchet, bound here to the data name
	/// "IXRARIX.DISP_SCHET".
	/// </summary>
	[system.Serializable()]
	public class DispSchet : OmsInvoices.OmsSchet
	{
		public DispSchet() : base("IXRARIX.DISP_SCHET")
		{
		}
		protected DispSchet(string DataName) : base(DataName)
		{
		}
		protected DispSchet(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od , apartment, pkValue)
		{
		}
		protected DispSchet(system.Runtime.Serialization.SerializationInfo info, system.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// This class overrides CreateRecord rather than CreateInstance, so records built through
		/// this hook are DispSchet instances.
		/// </summary>
		protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new DispSchet(f , s , ap );
		}
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy keeps the data name read from this instance.
			return new DispSchet(Runtime2.EntityHelper.GetDataName(this));
		}
		/// <summary>
		/// Without a session EntityFactory creates the record, with one EntityLoader does, and f
		/// passes through unchanged.
		/// </summary>
		public static DispSchet FetchOrCreate(bool f = true , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DispSchet)Runtime2.EntityFactory.Create("IXRARIX.DISP_SCHET" , f);
			}
			else
			{
				return (DispSchet)Runtime2.EntityLoader.Create(s , "IXRARIX.DISP_SCHET" , f);
			}
		}
		/// <summary>
		/// Both paths cast the result to DispSchet, so a record of any other type found under this
		/// name throws InvalidCastException.
		/// </summary>
		public static DispSchet FetchByKey(object f , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DispSchet)Runtime2.EntityCreator.Find("IXRARIX.DISP_SCHET" , f);
			}
			else
			{
				return (DispSchet)Runtime2.EntityFinder.Find(s , "IXRARIX.DISP_SCHET" , f);
			}
		}
    }
}
