/// <summary>
/// Holds three integer code constants, with 200 named SUCCESS.
/// </summary>
public class ServerCode
{
    public const int SUCCESS = 200;
    public const int DB_CONNECTION = 1000;
    public const int DB_QUERY_FAIL = 1001;
}
