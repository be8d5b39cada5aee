/*
 * Scales the sprite uniformly so its x scale equals the screen width. For example, an x scale of
 * 1024 on a 2048-wide screen gives a factor of 2.
 */
using UnityEngine;

public class UICustomStretch : MonoBehaviour {
	
	public UISprite sprite;
	
	void Awake () {
		sprite = GetComponent<UISprite>();
		
		float s = sprite.transform.localScale.x;
		float spx = Screen.width;
		float ss = spx / s;
		
		Debug.LogError(" SCALE : " + ss);
		Debug.LogError(" SCALE : " + ss);
		
		
		sprite.transform.localScale *= ss;
	}
}
