/*
 * Writes the application's version into a text label on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadVersion : MonoBehaviour {
    public Text txtInfo;
	// Use this for initialization
	void Start () {
        txtInfo.text = "Version: " + Application.version;
    }
	
}
