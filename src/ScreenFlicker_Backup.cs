/*
 * Runs a GUITexture fade sequence like ScreenFlicker, but it is gated by
 * WorldControl.enableCameraFlicker and uses an else-if chain, so only one state runs per tick.
 * Here flickerPause comes from the serialized field instead of being re-rolled. The order is
 * start, pause2black, 2flash with two fades at 0.1 per tick, pause2black2, 3flash with three fades
 * at 0.5 per tick, then done, which clears the WorldControl flag. Every tick logs the state and
 * alpha.
 */
using UnityEngine;

[System.Serializable]
public class ScreenFlicker_Backup : MonoBehaviour
{

    public bool flickerEnabled = false;
    public string state;
    public int flickerPause;
    private int f = 0;
    private bool doneStartWait = false;
    private int count2;
    private int count3;
    private int pauseC1;

    GameObject worldController;
    WorldControl worldCtrl;

    public void Start()
    {
        worldController = GameObject.Find("World Control");
        worldCtrl = worldController.GetComponent<WorldControl>();
    }

    public void FixedUpdate()
    {

        flickerEnabled = worldCtrl.enableCameraFlicker;
        GUITexture GUITex = GetComponent<GUITexture>();

        // The 0.7 s delay counts from level load, and doneStartWait stops the sequence from
        // restarting while it runs.
        if(Time.timeSinceLevelLoad > 0.7f && !doneStartWait && flickerEnabled)
        {
            state = "start";
            doneStartWait = true;
        }

        if (state == "start")
        {
            // f counts to 21 while the overlay is held opaque; after that, fading at 0.05 per tick
            // crosses zero after about 21 ticks.
            if (f > 20)
            {
                SetAlpha(GUITex, GUITex.color.a - 0.05f);
                if (GUITex.color.a < 0)
                {
                    f = 0;
                    state = "pause2black";
                }
            }
            else
            {
                f++;
                SetAlpha(GUITex, 1);
            }
        }
        else if (state == "pause2black")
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
        else if(state == "2flash")
        {
            // The int f is compared with a float; for example, a flickerPause of 20 needs f above
            // 30.
            if (f > flickerPause * 1.5f)
            {
                SetAlpha(GUITex, GUITex.color.a - 0.1f);
                if (GUITex.color.a < 0)
                {
                    SetAlpha(GUITex, 0);
                    f = 0;
                    count2++;
                }
                // This test runs on every fade tick, so when count2 reaches 2 the state changes on
                // the tick that finished the second fade.
                if(count2 == 2)
                {
                    state = "pause2black2";
                }
            }
            else
            {
                f++;
                SetAlpha(GUITex, 1);
            }
        }
        else if(state == "pause2black2")
        {
            if (pauseC1 > flickerPause * 2)
            {
                SetAlpha(GUITex, 1f);
                state = "3flash";
                pauseC1 = 0;

            }
            else
            {
                pauseC1++;
            }
        }
        else if(state == "3flash")
        {
            // This overwrites the serialized flickerPause, so after the first pass it stays 10
            // until something assigns it again.
            flickerPause = 10;
            if (f > flickerPause)
            {
                // Steps of 0.5 take alpha from 1 to 0.5, then 0, then -0.5, so each fade takes
                // three ticks.
                SetAlpha(GUITex, GUITex.color.a - 0.5f);
                if (GUITex.color.a < 0)
                {
                    SetAlpha(GUITex, 0);
                    f = 0;
                    count3++;
                }
                if(count3 == 3)
                {
                    state = "done";
                }
            }
            else
            {
                f++;
                SetAlpha(GUITex, 1);
            }
        }
        else if (state == "done")
        {
            // Resets the flash counters and clears the WorldControl flag, so the trigger above
            // stays off until the flag is set again.
            doneStartWait = false;
            count2 = count3 = 0;
            worldCtrl.enableCameraFlicker = false;
            SetAlpha(GUITex, 0);
            state = "";

        }
        // Logs on every physics step while the component is active, including when idle with an
        // empty state.
        MonoBehaviour.print("state : " + state + " alpha: " + GUITex.color.a);
    }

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
