public class NetCode
{
    /// <summary>
    /// Failure text for a reply that is not 200: no reply is a failed connection, any other status the server's refusal.
    /// </summary>
    public static string ToMsg(long _responseCode, string _error)
    {
        return DicMsg.ToMsg(_responseCode == 0 ? Msg.NETWORK_CONNECTION_FAIL : Msg.NET_ERROR_DB_QUERY_FAIL) + " (" + _responseCode + ")";
    }
}
