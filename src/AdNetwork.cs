using UnityEngine;

public class AdNetwork {
	// Placeholders: the publisher's real store name and mail address are not in the files.
	public static string publisher = "PUBLISHER";
	public static string feedbackMail = "feedback@example.com";

	public static void moreAppsLink () {
		Application.OpenURL ("market://search?q=pub:" + publisher);
	}
	public static void SendFeedbackMail () {
		Application.OpenURL ("mailto:" + feedbackMail + "?subject=Feedback");
	}
}
