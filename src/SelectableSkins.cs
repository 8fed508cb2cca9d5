/*
 * Holds the texture skins for one car's material, along with a GUI sprite and a price for each
 * skin index. Start applies the skin saved under parameterName. SetSkin previews a skin without
 * saving it, and Apply saves the previewed index.
 */
using UnityEngine;

public class SelectableSkins : MonoBehaviour {

	public Texture[] skins;
    public Sprite[] skinGui;
    public int[] price;
    public Material mat;

    [HideInInspector]
	public int currentSkin;
	public string parameterName = "Skins";

	// Use this for initialization
	void Start () {
        currentSkin = PlayerPrefs.GetInt(parameterName, 0);
        if (mat)
        {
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

    public Sprite GetSkinGui(int i)
    {
        return skinGui[i];
    }

	public int GetCurrentPrice () {
        // Clamps the index into the skins range before reading price, so price needs at least as
        // many entries as skins.
        currentSkin = Mathf.Clamp(currentSkin, 0, skins.Length - 1);
        return price[currentSkin];
        
    }
	
}
