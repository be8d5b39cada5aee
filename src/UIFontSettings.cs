/*
 * Points this object's UIFont at the SD or HD replacement font, chosen by screen type, with pixel
 * size 1. Logs an error if there is no base font.
 */
using UnityEngine;

public class UIFontSettings : MonoBehaviour {
	
	public UIFont hdFont;
	public UIFont sdFont;
	
	public void InitFont (ScreenType pscreenType) {
		
		UIFont baseFont = GetComponent<UIFont>();
		
		if (baseFont == null) {
			Debug.LogError(name + " : Base UIFont cannot be found");
			return;
		}
		
		baseFont.replacement = pscreenType == ScreenType.SD ? sdFont : hdFont;
		baseFont.replacement.pixelSize = 1;
	}
}
