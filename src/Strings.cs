/// <summary>
/// Fixed English texts for purchase results: success and failure headers, their messages, expired
/// sessions, missing or short stock, and an OK caption.
/// </summary>
public static class Strings
{
    public const string SUCCESS_PURCHASE_HEADER = "Purchase complete";
    public const string SUCCESS_PURCHASE_BODY = "Thank you, your purchase was successful.";
    public const string OK = "OK";
    public const string UNSUCCESS_PURCHASE_HEADER = "Purchase failed";
    public const string INVALID_TOKEN = "Your session has expired. Please sign in again.";
    public const string NOT_ENOUGH_PRODUCT = "There is not enough of this item left.";
    public const string NOT_FOUND = "This item could not be found.";
    public const string FAIL_PURCHASE = "The purchase could not be completed. Please try again later.";
}
