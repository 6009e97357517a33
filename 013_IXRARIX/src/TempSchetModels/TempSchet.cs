/*
 * Binds the IES.TEMP_SCHET entity name to the OmsSchet class and adds no properties, so all its
 * fields come from OmsSchet. It overrides CreateRecord and CreateCopy, so instances the framework
 * builds from records or copies are TempSchet objects. The static Get and GetByKey helpers create
 * or load entities under the IES.TEMP_SCHET name, with or without a Session.
 */
using System;
using Data2;
using Domain;
using EntityModels;
using OmsInvoices;
using Runtime2;



namespace TempSchetModels
{
    
    
	[System.Serializable()]
	public class TempSchet : OmsSchet
    {
		
		public  TempSchet() : 
                base("IES.TEMP_SCHET")
        {
        }

		protected  TempSchet(string DataName) : 
                base(DataName)
        {
        }

		protected TempSchet(ObjectDefinition od, Session apartment, object pkValue) : 
			base(od, apartment, pkValue)
        {
 		}
		
		protected TempSchet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
			base(info, context)
        { }

        protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
        {
            return new TempSchet(f, s, ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy takes the root data name from EntityHelper rather than the fixed
            // "IES.TEMP_SCHET" name used by the public constructor.
            return new TempSchet(EntityHelper.GetRootDataName(this));
        }
		
		public static TempSchet Get(bool f = true, Session s = null)
		{
			if (s == null)
			{
                return (TempSchet)EntityFactory.CreateEntity("IES.TEMP_SCHET", f);
            }
			else
			{
                return (TempSchet)EntityLoader.CreateEntity(s, "IES.TEMP_SCHET", f);
            }
        }
		
		/// <summary>
		/// f is the key value; the result is cast to TempSchet whichever loader runs.
		/// </summary>
		public static TempSchet GetByKey(object f, Session s = null)
		{
			if (s == null)
			{
                return (TempSchet)EntityCreator.LoadEntity("IES.TEMP_SCHET", f);
            }
			else
			{
                return (TempSchet)EntityFinder.LoadEntity(s, "IES.TEMP_SCHET", f);
            }
        }
    }
    

}
