/*
 * Slides a news banner in once the exhibition server's news list is filled, then scrolls the
 * joined news text across it in a loop. UpdateLabelNews polls until news arrive and then starts
 * ShowBanner. After 2 seconds ShowBanner builds the text and measures its width to find the scroll
 * end; after 1 more second it starts the slide-in. Update then eases the banner toward its shown
 * position and moves the label left at 80 units per second, resetting it when it reaches the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewsBanner : GameObjectX 
{
	#region Members
	
	public UILabel labelNews;
	public float labelOffsetX = 480.0f;
	Vector3 labelStartPosition;
	Vector3 labelEndPosition;
	
	Vector3 bannerDefaultPosition;
	Vector3 bannerHiddenPosition;
	Vector3 bannerTargetPosition;
	
	public UIButtonMessage buttonMessage;
	
	List<News> newsCollection = new List<News>();
	
	bool showBanner;
	public float bannerOffsetY;
	
	public UIRoot root;
	
	bool	newsUpdated = false;
	
	#endregion
	#region Init & Update

	public override void Awake()
	{
		base.Awake();
		
		labelNews.text = string.Empty;
		labelNews.enabled = false;
		
		labelStartPosition = labelNews.transform.localPosition;
		// The label starts labelOffsetX to the right of its placed position. AssebleNews later
		// moves the end point left.
		labelStartPosition.x = labelStartPosition.x + labelOffsetX;
		labelEndPosition = labelStartPosition;
		
		bannerDefaultPosition = transform.localPosition;
		bannerHiddenPosition = bannerDefaultPosition;
		// The hidden position lies bannerOffsetY away on y; the banner waits there until
		// ShowBanner retargets it.
		bannerHiddenPosition.y = bannerHiddenPosition.y + bannerOffsetY;
		
		bannerTargetPosition = bannerHiddenPosition;
		transform.localPosition = bannerHiddenPosition;

		// The link button stays disabled until the banner is shown.
		buttonMessage.enabled = false;
	}
	
	void Start()
	{
		ExhibitionServer.Instance.UpdateNews();
	}
	
	public override void EventShowUI(UIType ptype)
	{
		base.EventShowUI(ptype);
		if(ptype == UIType.Start)
		{
			UpdateLabelNews();
		}
	}
	
	void Update()
	{
		UpdateLabelNews();
		
		if(showBanner)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, bannerTargetPosition, 8 * Time.deltaTime);
			labelNews.transform.localPosition = Vector3.MoveTowards(labelNews.transform.localPosition, labelEndPosition, 80 * Time.deltaTime);

			if(labelNews.transform.localPosition == labelEndPosition)
			{
				ResetLabel();
			}
		}
	}
	
	void UpdateLabelNews()
	{
		// newsUpdated makes the banner start only once, even though this runs every frame and
		// whenever the start UI is shown.
		if(newsUpdated == true)
		{
			return;
		}
		
		if(root == null)
		{
			return;
		}
		
		if(ExhibitionServer.Instance.NewsCollection.Count > 0)
		{
			newsUpdated = true;
			newsCollection = ExhibitionServer.Instance.NewsCollection;
			
			if(this)
			{
				StartCoroutine( "ShowBanner" );
			}
		}
	}
	
	void AssebleNews ()
	{
		for(int i=0; i<newsCollection.Count; i++)
		{
			News news = newsCollection[i];
			// Each entry's text passes through ReplaceColorTag, and every entry after the first
			// gets a " / " separator.
			news.text = UIController.ReplaceColorTag(news.text);
			
			if(i > 0)
			{
				news.text = " / " + news.text;
			}
			
			labelNews.text = labelNews.text + news.text;
		}
		
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(root.transform, labelNews.transform);
		// The label travels its full width plus 480 units. For example, a 1000-unit-wide text
		// starting at x 480 ends at 480 - 1480 = -1000.
		labelEndPosition.x  = labelEndPosition.x - (bounds.extents.x * 2 + 480.0f);
	}
	
	IEnumerator ShowBanner ()
	{
		yield return new WaitForSeconds(2);
		AssebleNews();
		yield return new WaitForSeconds(1);
		ResetLabel();
		bannerTargetPosition = bannerDefaultPosition;
		showBanner = true;
		buttonMessage.enabled = true;
	}
	
	void ResetLabel ()
	{
		labelNews.enabled = false;
		labelNews.transform.localPosition = labelStartPosition;
		labelNews.enabled = true;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		if(this)
		{
			// Stopping by name matches the string form of StartCoroutine used in UpdateLabelNews.
			StopCoroutine( "ShowBanner" );
		}
	}
	
	public void OpenLink()
	{
		if(newsCollection.Count > 0)
		{
			// Only the first news item's link is opened.
			Application.OpenURL(newsCollection[0].link);
		}
	}
	
	#endregion
}
