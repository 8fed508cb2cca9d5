/*
 * Sends eventNum to the scene's Tutorial when an entering collider, or its root, carries the given
 * tag.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    public int eventNum;
    public string tag = "Player";

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.CompareTag(tag) || other.gameObject.CompareTag(tag))
            FindObjectOfType<Tutorial>().EventTriggered(eventNum);

    }
}
