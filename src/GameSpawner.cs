using UnityEngine;

public class GameSpawner : MonoBehaviour
{

    [Space(10)]
    [Header("Cars")]
    public GameObject[] carPrefabs;
    // Camera of game scene
    public UnityStandardAssets.Utility.FollowTarget cam;
    //Buttons of game scene
    public RotateCar buttons;

    public AudioSource musicPlayer;

    public GameObject gameOver;

    // Use this for initialization
    void Start()
    {
        // SelectedCar indexes carPrefabs directly, so this array must be in the same order as the
        // garage's carPrefabs.
        int selected = PlayerPrefs.GetInt("SelectedCar", 0);
        GameObject carGO = Instantiate(carPrefabs[selected], transform.position, transform.rotation);
        cam.target = carGO.transform;
        buttons.car = carGO.transform;
        // The spawned car needs its Falling script wired to this scene's music and game over
        // panel.
        carGO.GetComponentInChildren<Falling>().musicPlayer = musicPlayer;
        carGO.GetComponentInChildren<Falling>().gameOver = gameOver;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
