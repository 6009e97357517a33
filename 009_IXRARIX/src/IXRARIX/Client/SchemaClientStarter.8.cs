using RaldaVia.Client;


namespace IXRARIX.Client

{
    /// <summary> Стартер клиентской схемы. </summary>
    public class SchemaClientStarter : RaldaVia.Client.ClientSchemaStarterBase
    {
        /// <summary> Загружает конфигурацию. </summary>
        public override void  OnLoadConfiguration()
        {
        }
        /// <summary> Registers the type of the reports. </summary>
        public override void OnRegisterReportsType()
        {
        }
   

    }
}
