namespace IXRARIX.Entities
{
    /// <summary>
    /// The states of an integration queue (INTEGRATION_QUEUE.State) by name.
    /// </summary>
    public static class IntegrationQueueState
    {
        public const int Disabled = ZENDATRA.Entities.INTEGRATION_QUEUE._State._0;
    }
}
