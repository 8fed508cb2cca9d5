/*
 * Uses the same preview-then-apply scheme for the flag material, without GUI sprites. By default
 * the saved index is stored under the SkinsFlag key.
 */
using UnityEngine;

public class SelectableSkinsFlag : MonoBehaviour {

	public Texture[] skins;
    public int[] price;
    public Material mat;

    [HideInInspector]
	public int currentSkin;
	public string parameterName = "SkinsFlag";

	// Use this for initialization
	void Start () {
        currentSkin = PlayerPrefs.GetInt(parameterName, 0);
        if (mat)
        {
            // The material is optional here, but SetSkin uses it without a check.
            mat.SetTexture("_MainTex", skins[currentSkin]);
        }
    }
	
	public void SetSkin(int num)
    {	
        currentSkin = num;
		mat.SetTexture("_MainTex", skins[num]);
	}

	public void Apply()
    {
        PlayerPrefs.SetInt(parameterName, currentSkin);
    }

	public int GetCurrentPrice () {
        // Clamping also rewrites currentSkin: with 4 skins, an index of 7 becomes 3.
        currentSkin = Mathf.Clamp(currentSkin, 0, skins.Length - 1);
        return price[currentSkin];
        
    }
	
}
