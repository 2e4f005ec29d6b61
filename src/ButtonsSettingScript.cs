using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One settings link button that opens its url.
/// </summary>
public class ButtonsSettingScript : MonoBehaviour {
	public string url;
	public Text Text;
	GameObject SettingsCanvas;
	public void PickAsong () {
		Application.OpenURL (url);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
