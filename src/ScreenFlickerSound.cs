/*
 * Plays startSound once, on the first physics step after pauseTime seconds from level load;
 * soundPlayed blocks any replay.
 */
using UnityEngine;

[System.Serializable]
public class ScreenFlickerSound : MonoBehaviour
{
    public AudioClip startSound;

    public float pauseTime;

    bool soundPlayed = false;

    public void FixedUpdate()
    {
        if (Time.timeSinceLevelLoad > pauseTime && !soundPlayed)
        {
            audio.PlayOneShot(startSound);
            soundPlayed = true;
        }
    }

    public void Main()
    {

    }
}
