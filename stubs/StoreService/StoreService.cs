// Stand-in for the shop's server: answers a purchase through pBuyWheelsFinished, unpaid unless a test's own Answer sets otherwise.
public class StoreService {

	#region Singleton
	private static StoreService instance;
	public static StoreService Instance {
		get {
			if (instance == null) {
				instance = new StoreService();
			}
			return instance;
		}
	}
	#endregion

	public event System.Action<BuyWheelsResponseData> pBuyWheelsFinished = delegate {};

	bool answerResult;
	int answerHttpStatus;

	/// <summary>
	/// Sets how the next purchases are answered (for tests).
	/// </summary>
	internal void Answer(bool presult, int phttpStatus) {
		answerResult = presult;
		answerHttpStatus = phttpStatus;
	}

	public void BuyWheels() {
		BuyWheelsResponseData _response = new BuyWheelsResponseData();
		_response.data.result = answerResult;
		_response.httpStatus = answerHttpStatus;
		pBuyWheelsFinished(_response);
	}
}
