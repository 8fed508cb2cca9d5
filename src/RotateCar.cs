using UnityEngine;

/// <summary>
/// Component of the level's buttons. GameSpawner hands it the spawned car.
/// </summary>
public class RotateCar : MonoBehaviour
{
    public Transform car;
}
