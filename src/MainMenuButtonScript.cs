/*
 * Runs the main menu: it caches and shows a Chartboost interstitial, then sets up Google Mobile
 * Ads with a banner and an interstitial. Each frame, the Android back key opens the exit dialog
 * and shows an interstitial. A press is raycast from this object's camera, and the hit object is
 * compared with each button. A pressed button turns gray and goes back to white after 0.2 s. Play
 * loads the next scene after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class MainMenuButtonScript : MonoBehaviour {

	RaycastHit hit;
	public GameObject playButton;
	public GameObject moreButton;
	public GameObject feedBack;
	public GameObject exitDailog;
	public GameObject no;
	public GameObject yes;
	Camera cam;
	void Awake()
	{
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	void Start () {
		
		// A level can leave timeScale at 0, and WaitForSeconds uses scaled time, so without this
		// reset the menu's delays would never finish.
		Time.timeScale = 1;
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		MobileAds.Initialize(AdNetworkID_Android.appId);
		GoogleMobileAdsDemoScript.RequestBanner ();
		GoogleMobileAdsDemoScript.RequestInterstitial ();
		// Update builds its ray from this camera, so this object needs a Camera component.
		cam = transform.GetComponent<Camera> ();
	}
	
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {
			if(!exitDailog.activeSelf)
			{
				exitDailog.SetActive(true);
			}
			GoogleMobileAdsDemoScript.ShowInterstitial();
		}
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		if( Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit) )
		{
			if(hit.collider.gameObject == playButton)
			{
				playButton.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine (ChangeButtonState (playButton));
				StartCoroutine(PlayDelay());
			}
			if(hit.collider.gameObject == no)
			{
				exitDailog.SetActive(false);
				// The back key showed the interstitial, so a fresh one is requested for the next
				// time.
				GoogleMobileAdsDemoScript.RequestInterstitial();
			}
			if(hit.collider.gameObject == yes)
			{
				Application.Quit();
			}
			if(hit.collider.gameObject == moreButton)
			{
				moreButton.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine (ChangeButtonState (moreButton));
				AdNetwork.moreAppsLink();
			}
			if(hit.collider.gameObject == feedBack)
			{
				feedBack.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine (ChangeButtonState (feedBack));
				AdNetwork.SendFeedbackMail();
			}
		}
	}
	IEnumerator PlayDelay()
	{
		yield return new WaitForSeconds (0.5f);
		// Depends on build order: the next scene index must be the one to play.
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	IEnumerator ChangeButtonState(GameObject gob)
	{
		yield return new WaitForSeconds (0.2f);
		gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
