/*
 * Fades a panel, or its individual widgets, toward a target alpha each frame. When GameSettings
 * enables panel fading, Awake uses the existing UIPanel or adds one; otherwise each child UIWidget
 * found in Awake is faded. FadeIn and FadeOut set the speed at once and flip the target alpha
 * after a delay. Update moves the alpha toward the target at fadeSpeed per second.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Dradelix/Panel/UI Panel Fader")]
public class UIPanelFader : MonoBehaviour 
{
    #region Members
	
	GameSettings gameSettings;
	
    UIPanel panel;
    /// <summary>
    /// Alpha units per second; at 4, a full fade from 0 to 1 takes 0.25 seconds.
    /// </summary>
    float fadeSpeedDefault = 4.0f;
    /// <summary>
    /// Zero until FadeIn or FadeOut is called, so Update leaves the alpha unchanged before then.
    /// </summary>
    float fadeSpeed;
    float targetAlpha;

    /// <summary>
    /// Collected once in Awake, so widgets added later are not faded.
    /// </summary>
    UIWidget[]	widgets;
	
	public float	delayFadeIn;
	public float	delayFadeOut;
	public bool		visibleOnStart;
	public bool		managed = true;
	
	#endregion
	#region Init & Update
	
	void Awake()
	{
		// A GameSettings object must exist in the scene, because fadePanels is read from it right
		// away.
		gameSettings = FindObjectOfType(typeof(GameSettings)) as GameSettings;
		
		widgets = GetComponentsInChildren<UIWidget>();
		
		if(gameSettings.fadePanels)
		{
			panel = GetComponent<UIPanel>();
			if(!panel)
			{
				panel = gameObject.AddComponent<UIPanel>();
			}
		}
		
        // The starting alpha is applied at once, without fading.
        if (visibleOnStart)
        {
            targetAlpha = 1.0f;
			
			if(panel)
			{
	            panel.alpha = targetAlpha;
			}
			else
			{
				foreach(UIWidget widget in widgets)
				{
					widget.alpha = targetAlpha;
				}
			}
        }
        else
        {
            targetAlpha = 0.0f;
			
			if(panel)
			{
            	panel.alpha = targetAlpha;
			}
			else
			{
				foreach(UIWidget widget in widgets)
				{
					widget.alpha = targetAlpha;
				}
			}
        }
	}
	
	#endregion
	#region Getter & Setter
	
	public UIPanel Panel
	{
		get
		{
			return panel;
		}
	}
	
	public float FadeInDelay
	{
		get
		{
			return delayFadeIn;
		}
	}
	
	public float FadeOutDelay
	{
		get
		{
			// The reported delay is the fade-out delay plus 0.2 seconds.
			return delayFadeOut+0.2f;
		}
	}
	
	public bool Managed
	{
		get
		{
			return managed;
		}
		set
		{
			managed = value;
		}
	}
	
    /// <summary>
    /// Sets the alpha directly, but Update keeps moving it toward targetAlpha afterwards.
    /// </summary>
    public float Alpha
    {
		set
		{
			if(panel)
			{
	            panel.alpha = value;
			}
			else
			{
				foreach(UIWidget widget in widgets)
				{
					widget.alpha = value;
				}
			}
		}
    }
    
    #endregion
	#region Appearance
	
	public void FadeIn()
	{
		this.FadeIn(delayFadeIn, fadeSpeedDefault);
	}
	
	public void FadeIn(float pdelay)
	{
		this.FadeIn(pdelay, fadeSpeedDefault);
	}
	
	public void FadeIn(float pdelay, float pspeed)
	{
		fadeSpeed = pspeed;
		
		// Nothing is scheduled on an inactive object, though fadeSpeed has already changed.
		if(gameObject.active)
		{
			// Each call starts its own timer. If a fade-in and a fade-out are both pending, the
			// timer that finishes last decides the target.
			StartCoroutine(FadeInDelayTimer(pdelay));
		}
	}
	
	IEnumerator FadeInDelayTimer(float pdelay)
	{
		yield return new WaitForSeconds(pdelay);
		targetAlpha = 1.0f;
	}
	
	public void FadeOut()
	{
		this.FadeOut(delayFadeOut, fadeSpeedDefault);
	}
	
	public void FadeOut(float pdelay)
	{
		this.FadeOut(pdelay, fadeSpeedDefault);
	}
	
	public void FadeOut(float pdelay, float pspeed)
	{
		fadeSpeed = pspeed;
		
		if(gameObject.active)
		{
			StartCoroutine(FadeOutDelayTimer(pdelay));
		}
	}
	
	IEnumerator FadeOutDelayTimer(float pdelay)
	{
		yield return new WaitForSeconds(pdelay);
		targetAlpha = 0.0f;
	}
	
	void Update()
	{
		if(panel)
		{
			// MoveTowards stops exactly at the target, so a fade never overshoots.
			panel.alpha = Mathf.MoveTowards(panel.alpha, targetAlpha, fadeSpeed * Time.deltaTime);
		}
		else
		{
			foreach(UIWidget widget in widgets)
			{
				widget.alpha = Mathf.MoveTowards(widget.alpha, targetAlpha, fadeSpeed * Time.deltaTime);
			}
		}
	}

	#endregion
}
