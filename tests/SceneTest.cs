using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new scene, empty PlayerPrefs and timeScale 1, with the car prefabs built.
/// </summary>
public abstract class SceneTest
{
    protected readonly GameObject[] cars;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        cars = Scenes.Cars();
        Host.NewScene();
    }

    protected static string Text(GameObject go) => go.GetComponent<Text>().text;
}
