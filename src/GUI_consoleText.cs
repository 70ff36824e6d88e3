/*
 * Types a console text onto a GUIText one character at a time with a typing sound, then plays a
 * completion sound and loads level nextLevelID. Start picks the text by useTextID. FixedUpdate
 * starts one TypeText coroutine, which types a character every letterPause; once typing is done it
 * starts a new one every physics step, and these share typedCharIndex. idleCounter counts physics
 * steps and drives a small upward scroll once typing is done.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GUI_consoleText : UnityEngine.MonoBehaviour
{
	public int nextLevelID;

	public int useTextID;

	public string cText;

	public UnityEngine.GameObject fader;

	public UnityEngine.GUIText textDisplay;

	public string getText;

	public float letterPause;

	public int typedCharIndex;

	public int idleCounter;

	public UnityEngine.AudioClip typeSound;

	public UnityEngine.AudioClip completeSound;

	public string textSim01;

	public string textSim02;

	public string textSim03;

	private object faderCtrl;

	public GUI_consoleText()
	{
		this.letterPause = 0.2F;
		// Starting at -1 lets the first increment in TypeText land on index 0.
		this.typedCharIndex = -1;
		this.idleCounter = 0;
	}

	public void Start()
	{
		this.textDisplay = (UnityEngine.GUIText)this.GetComponent("GUIText");
		this.faderCtrl = this.fader.GetComponent("GUI_Fader");
		// The first text is built here in code and replaces any value set in the inspector; the
		// other two come only from their fields.
		this.textSim01 = "> EXC COM doppelscope iod trl23" + "\n" + "\n" + "Idd injection . . ." + "\n" + "\n" + "Injection complete" + "\n" + "\n" + "Enter verification code 23:" + "\n" + "> paperclip fruitbasket suicide echo" + "\n" + "\n" + "VCR: Little red fox" + "\n" + "\n" + "Enter Response code: "	+ "\n" + "> 83 00 51 hans" + "\n" + "\n"
		+ "Access verification complete" + "\n" + "\n" + "Loading prgsim doppelscope . . . "
		+ "\n" + "\n" + "\n" + "\n" + "\n" + "Classified information " + "\n" + "\n" + "Dascom employes only" + "\n" + "\n" + "All individuals handling this simulation are required to protect it "
		+ "\n" + "from unauthorized disclosure in the interest of dascom " + "\n" + "laboratories. intregrul: 148937" + "\n" + "\n" + "Handling, storage, reproduction and disposition of the following" + "\n" + "program and information must be in accordance with applicable "
		+ "\n" + "executive orders, statutes and laboratory control regulations." + "\n" + "\n"
		+ "\n" + "\n" + "\n" + "DOPPELSCOPE" + "\n" + "WORLD BALANCE SIMULATION" + "\n" + "VERSION 0.4" + "\n" + "\n" + "\n" + "19. nov 2022" + "\n" + "\n" + "Copyright dascom laboratories 2022"
		+ "\n" + "\n" + "SUB PROGRAM: TUTORIAL" + "\n" + "\n" + "LOADING simulation modules" + "\n" + "\n" + "Sim . . ." + "\n" + "Swb . . ." + "\n" + "Wcs . . ."
		+ "\n" + "Vic . . ." + "\n" + "Sic . . ." + "\n" + "Sis . . ." + "\n" + "Crs . . ." + "\n" + "Icc . . ." + "\n" + string.Empty + "\n" + string.Empty + "\n" + "Simulation ready";
		// useTextID must pick a text that is set, since TypeText reads cText.Length.
		if (this.useTextID == 1)
		{
			this.cText = this.textSim01;
		}
		if (this.useTextID == 2)
		{
			this.cText = this.textSim02;
		}
		if (this.useTextID == 3)
		{
			this.cText = this.textSim03;
		}
	}

	public void FixedUpdate()
	{
		if (this.typedCharIndex < 0 || this.typedCharIndex >= this.cText.Length - 1)
		{
			this.StartCoroutine(this.TypeText());
		}
		this.idleCounter++;
		// After 400 characters, the counter is reset every 30 steps.
		if (this.typedCharIndex > 400)
		{
			if (this.idleCounter > 30)
			{
				this.idleCounter = 0;
			}
		}
	}

	public IEnumerator TypeText()
	{
		for (
		;
		this.typedCharIndex < this.cText.Length - 1;
		)
		{
			this.typedCharIndex++;
			this.textDisplay.text += this.cText[this.typedCharIndex];
			// The type sound restarts only when the last one has ended, so the sounds never cut
			// each other off.
			if (!this.audio.isPlaying)
			{
				this.audio.clip = this.typeSound;
				this.audio.Play();
			}
			yield return new WaitForSeconds(this.letterPause);
		}
		// This is reached only once every character is typed. Each coroutine that gets here with
		// idleCounter above 10 moves the text up by 0.035 and resets the counter, which gives a
		// stepwise scroll.
		if (this.idleCounter > 10)
		{
			UnityEngine.Vector3 position = this.transform.position;
			position.y += 0.0350F;
			this.transform.position = position;
			this.idleCounter = 0;
		}
		this.audio.clip = this.completeSound;
		if (!this.audio.isPlaying)
		{
			this.audio.Play();
		}
		// After a 5 second wait the level is loaded; the first coroutine to finish this wait
		// triggers it.
		yield return new WaitForSeconds(5);
		MonoBehaviour.print("LOAD LEVEL " + this.nextLevelID);
		UnityEngine.Application.LoadLevel(this.nextLevelID);
	}

	public void Main()
	{
	}
}
