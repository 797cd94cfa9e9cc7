/// <summary>
/// Social actions, from status updates to reading a feed.
/// </summary>
public enum ISN_SoomlaAction {
	UPDATE_STATUS,
	UPDATE_STORY,
	UPLOAD_IMAGE,
	GET_CONTACTS,
	GET_FEED
}
