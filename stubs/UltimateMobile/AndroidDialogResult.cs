// Stand-in for the mobile-services plug-in's AndroidDialogResult: the button pressed, YES 0 for button 1, NO 1 for button 2, NEUTRAL 2 for button 3.
public enum AndroidDialogResult {
	YES,
	NO,
	NEUTRAL
}
