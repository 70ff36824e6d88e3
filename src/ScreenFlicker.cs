/*
 * Fades a GUITexture overlay through a string-keyed sequence of opaque holds and flashes once
 * WorldControl, found by name in Start, enables the start flicker. Start has to run first because
 * every FixedUpdate reads and writes that component. Each tick runs the state checks in order, so
 * a state set by one block is handled by a later block in the same tick; for example, the tick
 * that finishes 3flash also runs done. The trigger enters 2flash, which gives two fading flashes
 * with a random-pitch sound, then a transparent gap, then 3flash with three quicker flashes. done
 * returns control to WorldControl and resets the counters.
 */
using UnityEngine;

[System.Serializable]
public class ScreenFlicker : MonoBehaviour
{

    public bool flickerEnabled = false;
    public string state;
    public int flickerPause;
    public int f = 0;
    public int fOnTime = 10;
    public bool  doneStartWait = false;
    public int count2;
    public int count3;
    public int pauseC1;

    GameObject worldController;
    WorldControl worldCtrl;

    public void Start()
    {
        worldController = GameObject.Find("World Control");
        worldCtrl = worldController.GetComponent<WorldControl>();
    }

    public void FixedUpdate()
    {
        
        // This flag only gates the trigger below; once a state is set, the sequence keeps running
        // even if the flag is cleared.
        flickerEnabled = worldCtrl.enableCameraStartFlicker;
        GUITexture GUITex = GetComponent<GUITexture>();
        // The int overload of Random.Range excludes its max, so this is 20 to 24 and is re-rolled
        // every tick; every threshold below jitters with it, e.g. the 2flash hold needs f above 40
        // to 48.
        flickerPause = Random.Range(20, 25);

        // doneStartWait stops this from re-triggering mid-sequence, and done clears the
        // WorldControl flag, so the trigger fires again only after that flag is set again.
        if(Time.timeSinceLevelLoad > 0.7f && !doneStartWait && flickerEnabled)
        {
            state = "2flash";
            doneStartWait = true;
        }

        if (state == "start")
        {
            // Holds the overlay opaque for 21 ticks, then fades it at 0.01 per tick until alpha
            // drops below zero and 2flash takes over.
            if (f > 20)
            {
                SetAlpha(GUITex, GUITex.color.a - 0.01f);
                if (GUITex.color.a < 0)
                {
                    state = "2flash";
                }
            }
            else
            {
                f++;
                SetAlpha(GUITex, 1);
            }
        }

        // Counts pauseC1 past twice flickerPause, then makes the overlay opaque and enters 2flash
        // with the counter cleared.
        if (state == "pause2black")
        {
            if (pauseC1 > flickerPause * 2)
            {
                SetAlpha(GUITex, 1f);
                state = "2flash";
                pauseC1 = 0;

            }
            else
            {
                pauseC1++;
            }
        }
        if(state == "2flash")
        {
            // After two flashes the overlay stays transparent while f, reset to 0 by the last
            // flash, counts up to about three times flickerPause before 3flash begins.
            if (count2 == 2)
            {
                f++;
                SetAlpha(GUITex, 0);
                if (f > flickerPause * 3)
                {
                    state = "3flash";
                }
            }
            else
            {
                if(f > flickerPause*2)
                {
                    // At 0.06 per tick, a fade from 1 first drops below zero on the 17th tick (1 -
                    // 17 * 0.06 = -0.02).
                    SetAlpha(GUITex, GUITex.color.a - 0.06f);
                    if (GUITex.color.a < 0)
                    {
                        SetAlpha(GUITex, 1);
                        // Each flash replays the clip at a random pitch between 0.7 and 1.2.
                        audio.pitch = UnityEngine.Random.Range(0.7f, 1.2f);
                        audio.Play();
                        f = 0;
                        count2++;
                    }
                }
                else
                {
                    f++;
                    SetAlpha(GUITex, 1);
                }
            }
        }
        // Waits until pauseC1 passes twice flickerPause, then makes the overlay opaque and enters
        // 3flash with the counter cleared.
        if(state == "pause2black2")
        {
            if (pauseC1 > flickerPause * 2)
            {
                SetAlpha(GUITex, 1f);
                if (pauseC1 > flickerPause)
                {
                    state = "3flash";
                    pauseC1 = 0;
                }

            }
            else
            {
                pauseC1++;
            }
        }
        if(state == "3flash")
        {
            // Integer division makes the hold about 10 to 12 ticks, and the fade steps 0.1 per
            // tick, so each of these flashes is shorter than a 2flash flash.
            if (f > flickerPause/2)
            {
                SetAlpha(GUITex, GUITex.color.a - 0.1f);
                if (GUITex.color.a < 0)
                {
                    SetAlpha(GUITex, 1);
                    audio.pitch = UnityEngine.Random.Range(0.7f, 1.2f);
                    audio.Play();
                    f = 0;
                    count3++;
                }
                // The count is checked right after the increment, so the third completed fade
                // moves to done on that same tick.
                if(count3 == 3)
                {
                    f = 0;
                    state = "done";
                }
            }
            else
            {
                f++;
                SetAlpha(GUITex, 1);
            }
        }
        // Setting state to an empty string matches no block, so the overlay stays transparent
        // until the trigger fires again.
        if (state == "done")
        {
            doneStartWait = false;
            worldCtrl.enableCameraStartFlicker = false;
            worldCtrl.worldReady = true;
            worldCtrl.cameraCtrlEnabled = true;
            SetAlpha(GUITex, 0);
            count2 = 0;
            count3 = 0;
            pauseC1 = 0;
            state = "";
        }
    }

    /// <summary>
    /// GUITexture.color is a struct, so the alpha is changed on a copy and then written back.
    /// </summary>
    private static void SetAlpha(GUITexture tex, float alpha)
    {
        Color color = tex.color;
        color.a = alpha;
        tex.color = color;
    }
    
    public void Main()
    {

    }
}
