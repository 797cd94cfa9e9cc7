/// <summary>
/// Turn-based outcomes: none, won, lost, tied or disconnected.
/// </summary>
public enum UM_TBM_Outcome {
	None,
	Won,
	Lost,
	Tied,
	Disconnected
}
