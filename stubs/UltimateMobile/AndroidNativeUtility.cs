// Stand-in for the mobile-services plug-in's AndroidNativeUtility: answers whether an app is installed, from InstalledPackages.
using System.Collections.Generic;

public class AndroidNativeUtility {

	#region Singleton
	private static AndroidNativeUtility instance;
	public static AndroidNativeUtility Instance {
		get {
			if (instance == null) {
				instance = new AndroidNativeUtility();
			}
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// The apps installed on the device: none, unless a test adds one.
	/// </summary>
	public static HashSet<string> InstalledPackages = new HashSet<string>();

	public static event System.Action<AN_PackageCheckResult> OnPackageCheckResult = delegate {};

	public void CheckIsPackageInstalled(string ppackageName) {
		OnPackageCheckResult(new AN_PackageCheckResult(InstalledPackages.Contains(ppackageName)));
	}
}
