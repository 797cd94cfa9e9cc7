// Stand-in for the mobile-services plug-in's AN_PackageCheckResult: whether the app asked about is installed.
public class AN_PackageCheckResult {

	public bool IsSucceeded { get; private set; }

	public AN_PackageCheckResult(bool pisSucceeded) {
		IsSucceeded = pisSucceeded;
	}
}
