/*
 * Mutes audio when the saved "Mute" preference equals 3, both at startup and on request, and
 * Unmuting restores it only when that preference is not 3. Start runs as a coroutine so it can
 * wait one frame and then mute the car's child sources in a second pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mute : MonoBehaviour
{
    IEnumerator Start()
    {
        if (PlayerPrefs.GetInt("Mute") == 3)
        {
            AudioSource[] sources = FindObjectsOfType<AudioSource>();

            foreach (AudioSource source in sources)
            {
                source.mute = true;
            }

            // The end-of-frame wait gives a second pass over the car's child sources, reaching any
            // that the first search did not.
            yield return new WaitForEndOfFrame();

            RCC_CarControllerV3 car = FindObjectOfType<RCC_CarControllerV3>();

            if (car)
            {
                sources = car.GetComponentsInChildren<AudioSource>();

                foreach (AudioSource source in sources)
                {
                    source.mute = true;
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Muting also stops every source it finds, which is why Unmuting calls Play on each one.
    /// </summary>
    public void Muting()
    {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        foreach (AudioSource source in sources)
        {
            source.mute = true;
            source.Stop();
        }
    }

    public void Unmuting()
    {
        if (PlayerPrefs.GetInt("Mute") != 3)
        {
            AudioSource[] sources = FindObjectsOfType<AudioSource>();

            foreach (AudioSource source in sources)
            {
                source.mute = false;
                source.Play();
            }
        }
    }
}
