using UnityEngine;

// A global data storage thingie
public class GameData : MonoBehaviour {
	
	public bool Global = false;
	
	// Big bright red buttons to wipe the entire store-o-data
	public bool WipeIAPData;
	public bool WipeLevelProgress;
	public bool WipeAchievements;
	
	public bool FirstLoad = true;
	
	public bool AllLevelsUnlocked = false;
	
	public bool GamePurchasedOverride = false;
	
	public Transform GameDataPrefab;

	/// <summary>
	/// With several tagged objects only the one flagged Global counts; returns null when none is.
	/// </summary>
	public static GameData Instance {
		get {
			GameObject[] datas = GameObject.FindGameObjectsWithTag("GameData");
			if (datas.Length == 1) {
				return datas[0].GetComponent<GameData>();
			} else {

				foreach(GameObject go in datas) {
				
					GameData component = go.GetComponent<GameData>();
					
					if (component.Global) {
						return component;
					}
				}
			}
			return null;
		}
		// Writes are ignored; only the log line runs.
		set {
			// Functions reserved for the gods
			Debug.Log("ZED SAYS NO:");
		}
	}
	
	public void Start() {
		
		GameObject[] datas = GameObject.FindGameObjectsWithTag("GameData");
		// The first GameData loaded is alone and becomes Global; copies that arrive later find two
		// and destroy themselves.
		if(datas.Length == 1) {
			Global = true;
		}
		
		if (!Global) {
			// DestroyImmediate removes a copy at once so a later lookup finds only the Global one.
			DestroyImmediate(gameObject);
			return;
		}
		
		// But with a global flag at the same time... >_>
		DontDestroyOnLoad(gameObject);
	}
}
