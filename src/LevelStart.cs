/*
 * Reads the chosen level's number and start delay from the LevelManager singleton, then runs that
 * level's intro. Start clears the static skip flag, shows the level-2 video objects when the level
 * starts with video, and starts a delayed reveal. After levelStartTime, unless a skip already ran,
 * the reveal hides the skip button and either slides the dialog in or grows the mission panel.
 * Once that panel finishes scaling, iTween calls enableMission to switch on its Missions
 * component.
 */
using UnityEngine;
using System.Collections;

public class LevelStart : MonoBehaviour {

	public GameObject Md;
	public GameObject Dailog;
	public GameObject btn_skip;
	/// <summary>
	/// Static, so Start clears it again on each load; a skip before the delay ends stops
	/// levelStart's automatic reveal.
	/// </summary>
	public static bool isSkipped=false;
	AudioSource audio;
	public GameObject[] level2Video;
	public Material[] newMaterial;
	public AudioClip reactSound;
	public AudioClip punchSound;
	public AudioClip deathSound;

	public float levelStartTime;
	public int levelNum;
	
	void Awake()
	{
		// Runs in Awake, so the values are set before Start's coroutine waits on levelStartTime.
		levelNum = LevelManager.Instance.currentLevel.levelNumber;
		levelStartTime = LevelManager.Instance.currentLevel.levelStartTime;

	}
	void Start () {
		isSkipped=false;
		audio = GetComponent<AudioSource>();
		if(LevelManager.Instance.currentLevel.willStartWithVideo)
		{
			StartCoroutine(PlayVideo());
		}
		StartCoroutine(levelStart());
	}
	void Update()
	{
	}
	public void skip()
	{
		btn_skip.SetActive(false);
		StopCoroutine("level6Video");
		isSkipped=true;
		// iTween looks up the method named by "oncomplete" on the "oncompletetarget" object and
		// calls it when the scale finishes.
		iTween.ScaleTo(Md,iTween.Hash("time",0.5,"x",1,"y",1,"islocal",true,"easeType",iTween.EaseType.spring,"oncompletetarget",gameObject,"oncomplete","enableMission"));
	}
	public void skip2()
	{
		btn_skip.SetActive(false);
		StopCoroutine("level6Video");
		isSkipped=true;
		iTween.MoveTo(Dailog,iTween.Hash("x",-810,"time",1.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		// The 1.8 s delay lets the 1.5 s dialog slide finish before the panel grows.
		iTween.ScaleTo(Md,iTween.Hash("delay",1.8f,"time",0.5,"x",1,"y",1,"islocal",true,"easeType",iTween.EaseType.spring,"oncompletetarget",gameObject,"oncomplete","enableMission"));
	}
	IEnumerator enableMission()
	{
		yield return new WaitForSeconds(0.0f);
		Md.GetComponentInChildren<Missions> ().enabled = true;
	}
	IEnumerator levelStart()
	{
		yield return new WaitForSeconds(levelStartTime);
		if(!isSkipped)
		{
			btn_skip.SetActive(false);
			if(LevelManager.Instance.currentLevel.willStartWithDailog)
			{
				iTween.MoveTo(Dailog,iTween.Hash("x",0,"time",1.5f,"islocal",true,"easetype",iTween.EaseType.easeOutBounce));
			}
			else
			{
				iTween.ScaleTo(Md,iTween.Hash("time",1,"x",1,"y",1, "islocal",true,"easeType",iTween.EaseType.spring,"oncompletetarget",gameObject,"oncomplete","enableMission"));
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	IEnumerator PlayVideo()
	{
		yield return new WaitForSeconds(0);
		// Only level 2 has video objects to switch on here.
		if(LevelManager.Instance.currentLevel.levelNumber == 2)
		{
			for(int i=0;i<level2Video.Length ; i++ )
			{
				level2Video[i].SetActive(true);
			}
			yield return new WaitForSeconds(6.5f);
		}
	}
}
