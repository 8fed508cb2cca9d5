/*
 * Ends the run when an object tagged Player, or an object whose root is tagged Player, enters this
 * trigger. It pauses time and shows the game-over menu while hiding the sibling menus. It then
 * silences every audio source under the car controller and swaps the music for the game-over clip.
 * GameSpawner assigns musicPlayer and gameOver when it spawns the car.
 */
using UnityEngine;

public class Falling : MonoBehaviour
{

    public AudioSource musicPlayer;
	public AudioSource musicPlayerInGame;

    public GameObject gameOver;

	public AudioClip audio;

    public string tag = "Player";

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.CompareTag(tag) || other.gameObject.CompareTag(tag))
        {
			// Setting timeScale to 0 freezes physics and scaled time; GarageController.OnEnable
			// sets it back to 1.
			Time.timeScale = 0;

			Transform Menus = gameOver.transform.root;

			// Walks the direct children of the menu hierarchy's root, hiding every one except
			// gameOver.
			foreach(Transform Menu in Menus)
			{
				if(gameOver.transform == Menu)
					gameOver.SetActive(true);
				else
					Menu.gameObject.SetActive(false);

			}

			gameOver.SetActive(true);

			RCC_CarControllerV3 player = FindObjectOfType<RCC_CarControllerV3>(); 
            AudioSource[] audios = player.GetComponentsInChildren<AudioSource>();

            foreach (AudioSource source in audios)
            {
				source.gameObject.SetActive(false);
            }
			// The in-game music source is taken from musicPlayer's first child, replacing any
			// value already assigned to this field.
			musicPlayerInGame = musicPlayer.transform.GetChild(0).GetComponent<AudioSource>();
			musicPlayerInGame.Stop();
			musicPlayer.clip = audio;
			musicPlayer.Play();
        }
    }

    void Update()
    {
    }
}
