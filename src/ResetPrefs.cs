using UnityEngine;

public class ResetPrefs : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Wipes all saved progress, money and purchases whenever this object starts.
        PlayerPrefs.DeleteAll();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
