/// <summary>
/// Authorization states, from not determined through authorized.
/// </summary>
public enum SK_CloudServiceAuthorizationStatus {
	NotDetermine,
	Denied,
	Restricted,
	Authorized
}
