/*
 * Shows one award entry. It looks up its award from the award controller by the type set in the
 * inspector and fills the description label. Init also dims the two icons and hides the two batch
 * sprites while the award is locked. When the entry is destroyed, it also destroys each assigned
 * sprite and label object.
 */
using UnityEngine;

public class AwardEntryUI : MonoBehaviour
{

	private GameController	 		game;
	
	public AwardType awardType;
	
	private Award					award;
	
	public UISprite					sprite;
	public UISprite					spriteSmall;
	public UISprite					batch;
	public UISprite					batchSmall;	
	public UILabel					title;	
	public UILabel					description;
	
	public GameController GameController
	{
		set{ game = value;}
	}	
		
	public AwardType AwardType
	{
		get{ return awardType; }
	}
		
	private void Awake ()
	{
		game = FindObjectOfType (typeof(GameController)) as GameController;
	}
	

	
	void Start ()
	{
		award = AwardController.Instance.GetAward(awardType);				

		if(description && award != null)
			description.text = award.Description;
	}
	
	private void	OnDestroy ()
	{		
		if(sprite)
			Destroy (sprite.gameObject);		
		if(spriteSmall)
			Destroy (spriteSmall.gameObject);
		if(batch)
			Destroy (batch.gameObject);		
		if(batchSmall)
			Destroy (batchSmall.gameObject);
		if(title)
			Destroy (title.gameObject);
		if(description)
			Destroy (description.gameObject);
	}
	

	
	/// <summary>
	/// Unlike Start, Init writes to all the sprites and the label without checking them for null,
	/// and it only logs an error when the controller has no award of this type.
	/// </summary>
	public void Init ()
	{
		award = AwardController.Instance.GetAward(awardType);
		
		if(award != null)
		{			
			Color featureColor = Color.white;
			
			if(!award.Unlocked)
			{
				// Locked awards keep white RGB at alpha 128 of 255, which is about half opacity.
				// Unlocked ones stay opaque white.
				featureColor = new Color32(255, 255, 255, 128);
			}
			
			sprite.color = featureColor;
			spriteSmall.color = featureColor;
			
			batch.enabled = award.Unlocked;
			batchSmall.enabled = award.Unlocked;
			
			description.text = award.Description;
		}
		else
		{
			Debug.LogError(name + " : Award [" + awardType.ToString() + "] not found");	
		}
	}			
}
