/*
 * Sets its label's text to the localized string for alias when UpdateText is called. If no label
 * is assigned, it uses the one on the same object.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Dradelix/Label/UI Label For Language")]
public class UILabelForLanguage : MonoBehaviour
{
	#region Members

    public UILabel label;
    public string alias = string.Empty;
    
	#endregion
	#region Init

    void Awake()
	{
		if(label == null)
		{
			label = GetComponent<UILabel>();
		}
	}
    
    #endregion
	#region Appearance

	public void UpdateText()
	{
		if(label != null)
		{
			label.text = LanguageManager.lcl(alias);
		}
	}
	#endregion
}
