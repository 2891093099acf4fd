public class NetCode
{
    /// <summary>
    /// Failure text for a reply that is not 200: the response code and the request's error.
    /// </summary>
    public static string ToMsg(long _responseCode, string _error)
    {
        if (string.IsNullOrEmpty(_error))
        {
            return "Network error (" + _responseCode + ")";
        }

        return "Network error (" + _responseCode + ") " + _error;
    }
}
