/*
 * Turns each DataRow into a new T0 entity: LoadRow creates a fresh instance, ApplyMappings runs
 * every KeyMapping in bxm against that instance and the row, and the filled item is then passed to
 * bwe.
 */
namespace App.DataTables
{
    using gt;
    using e1ce598c61da4630b832497995064505;

    public class EntityTableBase<T0> : vc<T0> where T0 : EntityModels.EntityInstance
    {
        public EntityTableBase(System.Data.DataTable data) : base(data)
        {
        }
        
        protected override void LoadRow(System.Data.DataRow row)
        {
            T0 item = (T0)(object)Runtime2.axm.f2569ed5c19b4e37a0b1d75d4da75abe(Runtime2.auh.dbe084720e0e481da80feb1735964c81(uq<T0>.bvx), true);
            this.ApplyMappings(item, row);
            bwe(item);
        }

        protected void ApplyMappings(T0 item, System.Data.DataRow row)
        {
            foreach (bu.KeyMapping mapping in this.bxm)
            {
                Runtime2.ea4a22df930f42abb029e34a707469d7.pal(mapping, item, row);
            }
        }
    }
}
