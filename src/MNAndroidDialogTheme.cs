/// <summary>
/// Dialog themes: device default, holo and traditional, in dark and light.
/// </summary>
public enum MNAndroidDialogTheme {
	ThemeDeviceDefaultDark,
	ThemeDeviceDefaultLight,
	ThemeHoloDark,
	ThemeHoloLight,
	ThemeTraditional
}
