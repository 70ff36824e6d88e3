/*
 * Drives a colour-correction transition while WorldControl.enableCameraFlicker is set. Start
 * caches WorldControl and the ColorCorrectionEffect, so it must run before FixedUpdate. Stages 1
 * to 4 each set fixed rampOffset R, G and B values, play soundStage1 once at a rising pitch, and
 * last flickerPause ticks, with flickerPause shrinking by 20, 30 and 30 along the way. Stage 5
 * pulses all offsets from 10 down five times with shorter holds each time, stage 6 holds bright
 * and then goes dark with a noise clip, and stage 7 waits before setting loadNextLevel. A state of
 * 0 matches no stage, so nothing happens.
 */
using UnityEngine;

[System.Serializable]
public class ScreenTransitionFlicker : MonoBehaviour
{
    //Transition effect.

    public Camera mainCam;
    
    public bool flickerEnabled = false;
    public int state;
    public int flickerPause;
    public int f = 0;
    public int count3;

    GameObject worldController;
    WorldControl worldCtrl;
    ColorCorrectionEffect ccScript;

    public Color c1;
    public Color c2;
    public Color c3;
    public Color c4;
    public Color c5;
    public Color c6;
    public Color c7;
    public int fD = 15;

    public float flickerSpeed = 0.2f;

    public AudioClip soundStage1;
    public AudioClip soundNoise;
    /// <summary>
    /// Set once a stage's sound has played, and cleared on every stage change so the next stage
    /// plays its own sound once.
    /// </summary>
    bool sT = false;

    public void Start()
    {
        worldController = GameObject.Find("World Control");
        worldCtrl = worldController.GetComponent<WorldControl>();
        ccScript = GetComponent<ColorCorrectionEffect>();
    }

    public void FixedUpdate()
    {       
        flickerEnabled = worldCtrl.enableCameraFlicker;
        if (!flickerEnabled) return; //Back off if it this isnt enabled, no need to do all this already

       
        if(state == 1)
        {
            ccScript.rampOffsetR = 10;
            ccScript.rampOffsetG = -10;
            ccScript.rampOffsetB = 0;
            
            if (!sT)
            {
                audio.pitch = 0.5f;
                audio.PlayOneShot(soundStage1);
                sT = true;
            }

            f++;
            // For example, a flickerPause of 100 holds stage 1 for 101 ticks, after which stages
            // 2, 3 and 4 get limits of 80, 50 and 20.
            if (f > flickerPause)
            {
                state = 2;
                f = 0;
                sT = false;

                // A limit of zero or below ends its stage on the stage's first tick; for example,
                // a starting value of 50 leaves stages 3 and 4 with limits of 0 and -30.
                flickerPause = flickerPause - 20;
            }
        }
        // The stages are plain sequential ifs, so the tick that leaves one stage also runs the
        // next stage's block, applying its colours and sound at once.
        if(state == 2)
        {
            ccScript.rampOffsetR = -10;
            ccScript.rampOffsetG = 10;
            ccScript.rampOffsetB = 0;
            if(!sT)
            {
                audio.pitch = 0.7f;
                audio.PlayOneShot(soundStage1);
                sT = true;
            }
            f++;
            if (f > flickerPause)
            {
                state=3;
                f = 0;
                sT = false;
                flickerPause = flickerPause - 30;
            }
        }
        
        if(state == 3)
        {
            ccScript.rampOffsetR = 0;
            ccScript.rampOffsetG = -10;
            ccScript.rampOffsetB = 10;
            if(!sT)
            {
                audio.pitch = 1f;
                audio.PlayOneShot(soundStage1);
                sT = true;
            }
            f++;
            if (f > flickerPause)
            {
                state = 4;
                f = 0;
                sT = false;
                flickerPause = flickerPause - 30;
            }
        }
        if(state == 4)
        {
            ccScript.rampOffsetR = 10;
            ccScript.rampOffsetG = 0;
            ccScript.rampOffsetB = -10;
            if(!sT)
            {
                audio.pitch = 1.3f;
                audio.PlayOneShot(soundStage1);
                sT = true;
            }
            f++;
            if (f > flickerPause)
            {
                state = 5;
                f = 0;
                sT = false;
            }
            
        }
        if(state == 5)
        {
            // f is 0 on entry and fD starts at 15 and drops by 2 per pulse, so the bright holds
            // last 16, 14, 12, 10 and 8 ticks.
            if(f > fD)
            {
                ccScript.rampOffsetR = ccScript.rampOffsetR - 2;
                ccScript.rampOffsetG = ccScript.rampOffsetG - 2;
                ccScript.rampOffsetB = ccScript.rampOffsetB - 2;
                // Starting from 10 and stepping 2 per tick, the offsets pass -10 on the 11th tick,
                // at -12.
                if (ccScript.rampOffsetB < -10)
                {
                    ccScript.rampOffsetR = 10; //Should clear any backlog, so they dont jhow at different rates. This caused a problem earlier
                    ccScript.rampOffsetG = 10;
                    ccScript.rampOffsetB = 10;
                    // sT is set and then cleared within this same block, so every pulse plays the
                    // sound at a pitch between 1.9 and 2.0.
                    if (!sT)
                    {
                        audio.pitch = Random.Range(1.9f, 2.0f);
                        audio.PlayOneShot(soundStage1);
                        sT = true;
                    }
                    f = 0;
                    count3++;
                    fD = fD - 2;
                    sT = false;
                }
                // After the fifth pulse f is already 0, and stage 6 then runs in the same tick and
                // starts its 21-tick bright hold.
                if(count3 == 5)
                {
                    f = 0;
                    state = 6;
                    sT = false;
                }
            }
            else
            {
                f++;
                ccScript.rampOffsetR = 10;
                ccScript.rampOffsetG = 10;
                ccScript.rampOffsetB = 10;
            }
        }
        if(state == 6)
        {
            if(f > 20)
            {
                ccScript.rampOffsetR = -10;
                ccScript.rampOffsetG = -10;
                ccScript.rampOffsetB = -10;
                sT = false;
                f = 0;
                // The pitch is reset to 1 so the noise clip plays unshifted after the raised
                // stage-5 pitch.
                audio.Stop();
                audio.pitch = 1;
                audio.PlayOneShot(soundNoise);
                state = 7;
            }
            else
            {
                f++;
                ccScript.rampOffsetR = 10;
                ccScript.rampOffsetG = 10;
                ccScript.rampOffsetB = 10;
            }
        }
        if(state == 7)
        {
            // State 7 never advances, so once f passes 40 loadNextLevel is set again on every
            // later tick while the flag stays enabled.
            f++;
            if (f > 40)
                worldCtrl.loadNextLevel = true;
        }
    }
    
    public void Main()
    {

    }
}
