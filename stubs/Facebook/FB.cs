// Stand-in for the Facebook SDK's FB: initialises at once and calls back.
namespace Facebook.Unity {

	public static class FB {

		public static bool IsInitialized { get; private set; }

		public static void Init(System.Action ponInit, System.Action<bool> ponHideUnity) {
			IsInitialized = true;
			ponInit();
		}

		public static void ActivateApp() {
		}
	}
}
