/*
 * Sends a cube drifting away after a random delay once letsDoThis is called. letsDoThis picks the
 * delay, speed, growth factor and a slightly sideways motion vector. FixedUpdate then moves the
 * cube each physics step, grows the step by speedIncrease and starts the attached audio once with
 * a random pitch. Until letsDoThis runs, moveUp is 0 and nothing moves.
 */
using System;
using UnityEngine;

[Serializable]
public class disolveCubes : UnityEngine.MonoBehaviour
{
    public float startTime;
    public float moveSpeed;
    public float speedIncrease;
    public int moveUp;
    public Vector3 rotateVector;
    public bool isSoundPlaying;
    public Vector3 moveVector;

    public disolveCubes()
    {
        this.speedIncrease = 0.200000f;
        this.moveUp = 0;
        this.isSoundPlaying = false;
    }

    /// <summary>
    /// A move of 1 drifts along moveVector (upward), 2 drifts against it (downward), and any other
    /// value keeps the cube still.
    /// </summary>
    public void letsDoThis(int move)
    {
        this.startTime = UnityEngine.Time.time + UnityEngine.Random.Range(2.500000f, 12.000000f);
        this.moveSpeed = UnityEngine.Random.Range(0.100000f, 0.600000f);
        // The factor compounds every step: at 1.01, a speed of 0.5 grows to about 1.35 per step
        // after 100 steps.
        this.speedIncrease = UnityEngine.Random.Range(1.000100f, 1.010000f);
        this.moveUp = move;
        this.moveVector = new UnityEngine.Vector3(UnityEngine.Random.Range(0.100000f*-1, 0.100000f), this.moveSpeed, UnityEngine.Random.Range(0.100000f*-1, 0.100000f));
    }

    public void FixedUpdate()
    {
        if (UnityEngine.Time.time > this.startTime) {
            if (this.moveUp == 1) {
                this.transform.position = this.transform.position + this.moveVector;
                this.moveVector *= this.speedIncrease;
                // isSoundPlaying is never reset, so the sound starts only once in this component's
                // lifetime.
                if (!this.isSoundPlaying) {
                    this.audio.pitch = UnityEngine.Random.Range(0.100000f, 2.000000f);
                    this.audio.Play();
                    this.isSoundPlaying = true;
                }
            } else {
                if (this.moveUp == 2) {
                    this.transform.position = this.transform.position - this.moveVector;
                    this.moveVector *= this.speedIncrease;
                    if (!this.isSoundPlaying) {
                        this.audio.pitch = UnityEngine.Random.Range(0.100000f, 2.000000f);
                        this.audio.Play();
                        this.isSoundPlaying = true;
                    }
                }
            }
        }
    }

    public void Main()
    {
    }
}
