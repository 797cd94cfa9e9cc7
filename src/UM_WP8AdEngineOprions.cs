/// <summary>
/// Ad engine choices; GoogleMobileAd is the only member.
/// </summary>
public enum UM_WP8AdEngineOprions {
	GoogleMobileAd
}
