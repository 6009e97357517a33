namespace IXRARIX.Server;

/// <summary>
/// The call-center server's answer to /stat/connectionsbyseance: the connections of a session.
/// </summary>
internal class Response
{
    public ResponseResult result { get; set; }
}

internal class ResponseResult
{
    public List<ResponseConnection> Data { get; set; }
}

/// <summary>
/// One connection: its ID and direction (1 incoming, 2 outgoing).
/// </summary>
internal class ResponseConnection
{
    public string ID { get; set; }

    public int ConnectionDirection { get; set; }
}
