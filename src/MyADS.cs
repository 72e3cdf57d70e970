using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MyADS : MonoBehaviour
{
	public string[] wwwIcon;

	public Image[] sprite;

	void Start ()
	{
		StartCoroutine (LoadImageUrl ());
	}

	IEnumerator LoadImageUrl() {
		for (int i = 0; i < wwwIcon.Length; i ++) {
			// Icons load one at a time; each waits for its download before the next starts.
			using WWW www = new WWW (wwwIcon[i]);
			yield return www;
			// A failed download leaves this icon as it is and goes on to the next.
			if (!string.IsNullOrEmpty (www.error))
				continue;
			// Uses a fixed 100x100 pixel region, so icons must be at least that size.
			sprite[i].sprite = Sprite.Create (www.texture, new Rect (0, 0, 100, 100), new Vector2 (0.1f, 0.1f));
		}
	}

	public void OpenUrl(string _url) {
		Application.OpenURL (_url);
	}
}
