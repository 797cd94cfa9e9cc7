/// <summary>
/// The shop server's answer to a purchase: whether it went through and the server's status code.
/// </summary>
public class BuyWheelsResponseData
{
    public ResponseData data = new ResponseData();
    public int httpStatus;

    public class ResponseData
    {
        public bool result;
    }
}
