/*
 * Drives the main menu: a chained tween intro, button handlers, an exit popup on Escape and a
 * timed loading bar that ends in scene 1. Three flags (isLoading, isExit, isPolicy) act together
 * as one modal lock. Play, rate-us, the policy button and Escape only act when all three are
 * false, and only the matching close handlers clear them. Click sounds are found by GameObject
 * name on every call, so those named objects must exist in the scene.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenu : MonoBehaviour
{

	public GameObject playbtn;
	public GameObject rateusbtn;
	public GameObject policybtn;
	public GameObject logo;
	public GameObject character;
	[Space(10)]
	public GameObject policyPopup;
	public GameObject exitPopup;
	[Space(10)]
	public GameObject loadingscene;
	public GameObject loadingbar;
	bool isLoading;
	bool isExit;
	bool isPolicy;

	// Use this for initialization
	void Start ()
	{
		Camera.main.aspect = 1.5f;
		// Each tween starts only in the previous one's OnComplete, so the intro runs in order:
		// character, logo, play button, rate-us, then policy button, each enabling its Animator
		// once in place.
		character.transform.DOMoveX (2.28f, 1f).OnComplete (() => {
			character.GetComponent<Animator> ().enabled = true;
			logo.transform.DOMove (new Vector3 (-1.89f, 0.99f, 0), 1f).OnComplete (() => {
				logo.GetComponent<Animator> ().enabled = true;
				playbtn.transform.DOLocalMove (new Vector3 (-132, -216, 0), 1f).OnComplete (() => {
					playbtn.GetComponent<Animator> ().enabled = true;
					rateusbtn.transform.DOLocalMove (new Vector3 (-314, -126, 0), 1f).OnComplete(() => {
						rateusbtn.GetComponent<Animator>().enabled = true;
						policybtn.transform.DOLocalMoveX(-361, 1f);
						});
				});
			});
		});
	}

	public void Play(){
		if(!isLoading && !isExit && !isPolicy){
			// Play does not load the scene itself; setting isLoading hands control to Update,
			// which grows the bar and then loads.
			loadingscene.SetActive (true);
			GameObject.Find ("letsplay").GetComponent<AudioSource> ().Play ();
			isLoading = true;
		}
	}
	public void rateus(){
		if(!isLoading && !isExit && !isPolicy){
			GameObject.Find ("GamePlayBtn").GetComponent<AudioSource> ().Play ();
			TsAdsManager.RateUs ();
		}
	}
	public void policy_Btn(){
		if(!isLoading && !isExit && !isPolicy){
			isPolicy = true;
			GameObject.Find ("GamePlayBtn").GetComponent<AudioSource> ().Play ();
			policyPopup.SetActive (true);
		}
	}
	public void policy_ok(){
		isPolicy = false;
		GameObject.Find ("GamePlayBtn").GetComponent<AudioSource> ().Play ();
		policyPopup.SetActive (false);
	}
	public void yes(){
		GameObject.Find ("GamePlayBtn").GetComponent<AudioSource> ().Play ();
		Application.Quit ();
	}
	public void no(){
		GameObject.Find ("GamePlayBtn").GetComponent<AudioSource> ().Play ();
		isExit = false;
		exitPopup.SetActive (false);
	}

	void Update()
	{
		// Orientation is forced again on every frame.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKeyDown (KeyCode.Escape) && !isLoading && !isExit && !isPolicy) {
			isExit = true;
			exitPopup.SetActive (true);
		}
		if (isLoading) {
			// The bar's width grows by 1 unit per second of frame time, so from width 0 it reaches
			// 3.13 after about 3.1 seconds. The first frame at or past 3.13 clears isLoading,
			// saves Level1 and loads scene 1, so the load happens once.
			if (loadingbar.GetComponent<SpriteRenderer> ().size.x < 3.13f) {
				loadingbar.GetComponent<SpriteRenderer> ().size = new Vector2 (loadingbar.GetComponent<SpriteRenderer> ().size.x + 1 * Time.deltaTime, loadingbar.GetComponent<SpriteRenderer> ().size.y);
			} else {
				isLoading = false;
				PlayerPrefs.SetInt ("Level1", 1);
				Application.LoadLevel(1);
			}
		}

	}
}
