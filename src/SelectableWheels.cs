/*
 * Switches a car between wheel sets. Each set is a group of wheel objects, and only the objects of
 * the current set are active. Start restores the index saved under Wheels, SetWheel previews
 * another set, Apply saves it, and price gives the cost of each set index.
 */
using UnityEngine;

public class SelectableWheels : MonoBehaviour {

	[System.Serializable]
	public class WheelsSet
	{
		/// <summary>
		/// Defaults to four slots. Every slot must hold an object, because every entry is toggled.
		/// </summary>
		public GameObject[] wheelsSet = new GameObject[4];
	}

	public WheelsSet[] wheels;
	
	public int[] price;
	
	[HideInInspector]
	public int currentWheels;
	// Use this for initialization
	void Start () {
		currentWheels = PlayerPrefs.GetInt("Wheels",0);

		for(int i = 0; i < wheels.Length; i++)
		{
			for(int j = 0; j < wheels[i].wheelsSet.Length; j++)
			{
				// An index outside the range of sets leaves every wheel object inactive.
				if(currentWheels == i){
					wheels[i].wheelsSet[j].SetActive(true);
				}else{
					wheels[i].wheelsSet[j].SetActive(false);
				}
			}
		}
	}
	
	public void SetWheel(int num)
    {	
        currentWheels = num;
        for (int i = 0; i < wheels.Length; i++)
        {
            for (int j = 0; j < wheels[i].wheelsSet.Length; j++)
            {
                if (currentWheels == i)
                {
                    wheels[i].wheelsSet[j].SetActive(true);
                }
                else
                {
                    wheels[i].wheelsSet[j].SetActive(false);
                }
            }
        }
    }

    public void Apply()
    {
        PlayerPrefs.SetInt("Wheels", currentWheels);
    }

    public int GetCurrentPrice () {
        // Clamping rewrites currentWheels, and price must have an entry for each set.
        currentWheels = Mathf.Clamp(currentWheels, 0, wheels.Length - 1);
        return price[currentWheels];
        
    }
	
}
