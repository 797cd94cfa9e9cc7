// Stand-in for the mobile-services plug-in's ISN_CallBackManager: the callback a finished social post reports to, by provider.
public static class ISN_CallBackManager {

	public static System.Action<int, ISN_Result> ActionPostingFinished = delegate {};
}
