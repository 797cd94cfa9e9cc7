// Stand-in for the mobile-services plug-in's ISN_Result: whether an iOS call succeeded, and its error text.
public class ISN_Result {

	public bool IsSucceeded { get; private set; }
	public string Error { get; private set; }

	public ISN_Result(bool pisSucceeded) {
		IsSucceeded = pisSucceeded;
	}

	public ISN_Result(string perror, bool pisSucceeded) : this(pisSucceeded) {
		Error = perror;
	}
}
