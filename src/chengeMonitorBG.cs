using UnityEngine;

/// <summary>
/// Sits on the score monitor and swaps its background texture.
/// </summary>
public class chengeMonitorBG : MonoBehaviour {

	public Texture2D defaultBG;
	public Texture2D strikeBG;
	public Texture2D spareBG;

	public void changeToStrike () {
		renderer.material.mainTexture = strikeBG;
	}

	public void changeToSpare () {
		renderer.material.mainTexture = spareBG;
	}

	public void changeToDefault () {
		renderer.material.mainTexture = defaultBG;
	}
}
