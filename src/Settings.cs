/*
 * Keeps a mute toggle and a quality dropdown in step with PlayerPrefs. A stored "Mute" of 3 means
 * muted and 0 means unmuted. Set_Mute saves the toggle first, then either mutes and stops or
 * unmutes and plays every audio source found.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Toggle mute;
    public Dropdown qualityDrop;

    void Start()
    {
        if (PlayerPrefs.GetInt("Mute") == 3)
        {
            mute.isOn = true;
        }
        else
        {
            mute.isOn = false;
        }

        // If "Quality" has never been saved, the dropdown shows the current quality level.
        qualityDrop.value = PlayerPrefs.GetInt("Quality", QualitySettings.GetQualityLevel());
    }

    public void Set_Mute()
    {
        if (mute.isOn)
        {
            PlayerPrefs.SetInt("Mute", 3);
        }
        else
        {
            PlayerPrefs.SetInt("Mute", 0);
        }

        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        if (PlayerPrefs.GetInt("Mute") == 3)
        {
            foreach (AudioSource source in sources)
            {
                source.mute = true;
                source.Stop();
            }
        }
        else
        {
            foreach (AudioSource source in sources)
            {
                source.mute = false;
                source.Play();
            }
        }
    }

    public void SetQualityLevel()
    {
        PlayerPrefs.SetInt("Quality", qualityDrop.value);
        // Passing false skips expensive changes such as anti-aliasing when the level switches.
        QualitySettings.SetQualityLevel(qualityDrop.value, false);
    }

}
