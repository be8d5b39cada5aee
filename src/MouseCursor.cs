/*
 * Picks a cursor texture from a small state: Default clears it, while Hand and Grabbed use the
 * inspector textures. CheckUndefinedCoins raycasts for coins while the board is unlocked and
 * reports whether the pointer rests on an Undefined coin.
 */
using UnityEngine;

public class MouseCursor : GameObjectX
{
	Texture2D cursorTexture;
	public Texture2D handNormal, handGrabbed;
	
	Vector2 cursorSize = new Vector2(24, 34);
	Vector2 mousePosition;
	
	MouseCursorState state;
	MouseCursorState State { set { SetMouseCursor(value); } }
	void SetMouseCursor(MouseCursorState pstate)
	{
		// Only a change of state swaps the texture.
		if (state != pstate)
		{
			state = pstate;
			
			if (state == MouseCursorState.Default)
				SetTexture(null);
			else
			{
				if (state == MouseCursorState.Hand)		SetTexture(handNormal);
				if (state == MouseCursorState.Grabbed)	SetTexture(handGrabbed);
			}
		}
	}
	void SetTexture(Texture2D ptexture)
	{
		cursorTexture = ptexture;
	}
	
	
	// Standard methods
	public override void Awake()
	{
		base.Awake();
	}
	
	void Start()
	{
		State = MouseCursorState.Default;
	}
	
	void Update()
	{
		
		
	}
	
	
	bool CheckUndefinedCoins()
	{
		if (!CoinController.Instance.Board.Locked)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayhit = Tools.GetRaycastHit(ray, "Coin");
			if (rayhit.transform != null)
			{
				State = MouseCursorState.Hand;
				
				Coin tempCoin = rayhit.transform.GetComponent<Coin>();
				if (tempCoin != null)
				{
					if (tempCoin.State == CoinState.Undefined)
					{
						State = MouseCursorState.Hand;
						return true;
					}
				}
			}
		}
		
		
		
		// Every other outcome, including a coin hit that is not Undefined, ends here and replaces
		// the Hand set above.
		State = MouseCursorState.Default;
		return false;
	}
}
