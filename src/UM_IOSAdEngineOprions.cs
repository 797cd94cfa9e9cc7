/// <summary>
/// Ad engine choices: iAdAppNetwork or GoogleMobileAd.
/// </summary>
public enum UM_IOSAdEngineOprions {
	iAdAppNetwork,
	GoogleMobileAd
}
