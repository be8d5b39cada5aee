/*
 * Loading screen whose progress bar follows SceneController's load progress each frame while a
 * load runs. Start tints the bar one colour in AR mode and another otherwise, sets the localized
 * caption and resets the bar to zero.
 */
using UnityEngine;

public class LoadingScreenUI : BaseUI
{
	#region Members

	public UISlider progressBar;
	public UILabel label;
	
	#endregion
    #region Init
    
    public override void Awake()
    {
        base.Awake();
        type = UIType.Loader;
    }
    
    public override void Start()
    {
		base.Start();
		
		if(gameController.GameMode == GameMode.AR)
		{
			progressBar.foreground.GetComponent<UIFilledSprite>().color = new Color32(231, 39, 38, 255);
		}
		else
		{
			progressBar.foreground.GetComponent<UIFilledSprite>().color = new Color32(35, 138, 226, 255);
		}
		
        label.text = LanguageManager.lcl("loading_scene");
		progressBar.sliderValue = 0.0f;
    }

    #endregion
	#region Update
	
	public override void Update()
	{
		base.Update();
		if(SceneController.Instance.Loading)
		{
			// No value is read when no load is running, so the bar keeps its last value.
			progressBar.sliderValue = SceneController.Instance.LoadProgress;
		}
	}
	
	#endregion
}
