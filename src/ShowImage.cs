using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The image ad that LoadImage fetched. It is shown over the next scene, so it is kept across the
/// scene load until the player closes it.
/// </summary>
public class ShowImage : MonoBehaviour
{
	public GameObject adPanel;
	public RawImage adImage;

	public void showimage ()
	{
		// The status is kept as text by LoadImage.
		if (GameManager.Instance.boolyesno == "yes") {
			adImage.texture = GameManager.Instance.texture;
			adPanel.SetActive (true);
			DontDestroyOnLoad (adPanel);
		}
	}

	public void openLink ()
	{
		Application.OpenURL (GameManager.Instance.link);
	}

	public void closeAd ()
	{
		Destroy (adPanel);
	}
}
