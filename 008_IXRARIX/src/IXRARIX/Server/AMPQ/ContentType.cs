namespace IXRARIX.Server
{
    /// <summary>
    /// How a queue message's body is written: its name is the message's AMQP content type.
    /// </summary>
    public enum ContentType
    {
        JSON,
        XML
    }
}
