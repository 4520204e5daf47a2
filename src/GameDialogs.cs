/*
 * Shows the arena's end dialogs by activating them; the failure dialog first writes its reason
 * into the Text of its first child, which Scenes.Arena puts there.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDialogs : MonoBehaviour {
	public GameObject heathBar;
	public GameObject btn_Shoot;
	public GameObject successDialog, failedDialog, timesUpDialog;

	public void Dia_Success () {
		successDialog.SetActive (true);
	}
	public void Dia_Failed (string statement) {
		failedDialog.transform.GetChild (0).GetComponent<Text> ().text = statement;
		failedDialog.SetActive (true);
	}
	public void Dia_TimesUp () {
		timesUpDialog.SetActive (true);
	}
}
