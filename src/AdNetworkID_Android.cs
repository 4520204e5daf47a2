public class AdNetworkID_Android {
	// A placeholder: the game's real AdMob app id is not in the files.
	public static string appId = "ca-app-pub-0000000000000000~0000000000";
}
