using UnityEngine;

// DradelixBridge handles all the Dradelix native bridge things.
// Singleton, instance created dynamically.
public class DradelixBridge : MonoBehaviour {
	
	bool isGermany;	// only used by native bridge (main dash), not required in WP8 build
	
	private static DradelixBridge instance = null;
	
	public bool IsGermany {
		get { return isGermany; }
	}
	
	public static DradelixBridge Instance {
		get {
			if(instance == null) {
				GameObject go = new GameObject();
				instance = go.AddComponent<DradelixBridge>();
				go.name = "DradelixNativeBindingBridgeSingleton";
			}
			return instance;
		}
	}
	
	public string GetClientType() {
		string type = GameController.Instance.PlatformType.ToString();
		if(Application.isEditor) {
			type = "debug";
		}
		return type;
	}
	
	public bool GetIsIpad() {
		return false;
	}
	
	public bool GetIsIpod() {
		return false;
	}
	
	public string GetDeviceId() {
		return SystemInfo.deviceUniqueIdentifier;
	}
	
	public void ApplyRegisterHockey() {
		//Not required in WP8 build, only for native bridge (main dash)
	}
}
