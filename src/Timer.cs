/*
 * While startTimer is true, adds the frame time to the running total and shows it as
 * minutes:seconds:milliseconds in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timer;
    private float time;

    [HideInInspector]
    public bool startTimer;

    private float minutes;
    private float seconds;
    private float milis;

    private string format00 = "00";
    private string format000 = "000";
    private string limiter = ":";

    void Start()
    {
        timer.text = FormatTime(time);
        startTimer = true;
    }

    void Update()
    {
        if (startTimer)
        {
            time += Time.deltaTime;
            timer.text = FormatTime(time);
        }
    }

    /// <summary>
    /// For example, 75.25 seconds gives 01:15:250. Minutes have no upper cap, so 100 or more
    /// minutes prints three digits.
    /// </summary>
    public string FormatTime(float time)
    {
        minutes = Mathf.Floor(time / 60);
        seconds = Mathf.Floor(time % 60);
        milis = Mathf.Floor(time * 1000 % 1000);

        return minutes.ToString(format00) + limiter + seconds.ToString(format00) + limiter + milis.ToString(format000);
    }

    public string GetFormatTime()
    {
        return FormatTime(time);
    }

    public float GetTime()
    {
        return time;
    }
}
