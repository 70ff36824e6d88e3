/*
 * Shows simulation status, camera and cursor readouts, and a timed message list on legacy GUIText
 * elements, and draws a custom cursor as a GUITexture. guiHudStatesUpdater finds the "World
 * Control" object once in Start, then reads named WorldControl properties by late binding every
 * Update and rewrites each readout string. messageDisplayer keeps an ordered message list, and
 * each message it shows schedules its own removal three seconds later. mouseCursor hides the
 * system pointer, moves its GUITexture to the normalized mouse position and fades it after each
 * move. Its changeCursor steps through transition textures one frame per call until the requested
 * texture is reached.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class guiHudStatesUpdater : MonoBehaviour
{
    public GUIText vic;

    public GUIText state02;

    public GUIText state03;

    public GUIText sic;

    public GUIText state05;

    public GUIText state06;

    public GUIText state07;

    public GUIText state08;

    public GUIText simStatus;

    public GUIText sis;

    public GUIText crs;

    public GUIText swb;

    public GUIText wcs;

    public GUIText icc;

    public GUIText dateTime;

    public Transform mainCamera;

    public Transform Cursor;

    public Material materialOrig;

    public Material materialError;

    private GameObject worldController;

    /// <summary>
    /// Typed as object, so every read goes through RuntimeServices.GetProperty by name; a renamed
    /// or misspelled WorldControl property fails only at runtime, not at compile time.
    /// </summary>
    private object worldCtrl;

    /// <summary>
    /// connected1 to connected5 hold 1 when the matching dockingNConnectedTo property is non-null
    /// and 0 otherwise; Update recomputes them each frame before building the wcs text.
    /// </summary>
    private int connected1;

    private int connected2;

    private int connected3;

    private int connected4;

    private int connected5;

    public guiHudStatesUpdater()
    {
    }

    public void Start()
    {
        // GameObject.Find returns null when no object has this exact name, and the GetComponent
        // call on the next line then throws; Start runs before the first Update, so worldCtrl is
        // set before any property read.
        worldController = GameObject.Find("World Control");
        worldCtrl       = worldController.GetComponent("WorldControl");
    }

    public void Update()
    {
        if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(worldCtrl, "docking1ConnectedTo"), null))
        {
            connected1 = 1;
        }
        else
        {
            connected1 = 0;
        }
        
        if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(worldCtrl, "docking2ConnectedTo"), null))
        {
            connected2 = 1;
        }
        else
        {
            connected2 = 0;   
        }
        
        if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(worldCtrl, "docking3ConnectedTo"), null))
        {
            connected3 = 1;
        }
        else
        {
            connected3 = 0;
        }
        
        if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(worldCtrl, "docking4ConnectedTo"), null))
        {
            connected4 = 1;
        }
        else
        {
            connected4 = 0;
        }
        
        if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(worldCtrl, "docking5ConnectedTo"), null))
        {
            connected5 = 1;
        }
        else
        {
            connected5 = 0;
        }

        // Formats each camera axis with two decimals, separated by two spaces; a position of (1.5,
        // -2, 10.25) gives "VIC: 1.50  -2.00  10.25".
        vic.text = (string)(
            RuntimeServices.Coerce(
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                RuntimeServices.InvokeBinaryOperator("op_Addition", "VIC: ",
                                    string.Format("{0:f2}", mainCamera.position.x)), "  "),
                            string.Format("{0:f2}", mainCamera.position.y)), "  "),
                    string.Format("{0:f2}", mainCamera.position.z)), typeof(string)));
        
        
        // Each cursor axis is made positive, multiplied by 3 and rounded up; a position of (-0.4,
        // 1, 0) yields the numbers 2, 3 and 0.
        sic.text = (string)(
            RuntimeServices.Coerce(
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.InvokeBinaryOperator("op_Addition", "SIC: ",
                                Mathf.Ceil(Mathf.Abs(Cursor.position.x) * 3)), "  "),
                        Mathf.Ceil(Mathf.Abs(Cursor.position.y) * 3)), "  "),
                Mathf.Ceil(Mathf.Abs(Cursor.position.z) * 3).ToString()), typeof(string)));
        
        
        // Checked in priority order: startedTransition, then worldActive, then worldReady; the
        // first true flag picks the text, and LOAD shows only when all three are false.
        if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "startedTransition")))

        {
            simStatus.text = "SIM: DISOLVING";
        }
        else
        {
            if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldActive")))

            {
                simStatus.text = "SIM: RUNNING";
            }
            else
            {
                if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldReady")))
                {
				
                    simStatus.text = "SIM: READY";
                }
                else
                {
				
                    simStatus.text = "SIM: LOAD";
                }
			
            }

        }
		


        // cursorState is appended as whatever value the property returns, and only while
        // cameraCtrlEnabled is true.
        if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "cameraCtrlEnabled")))
        {
            sis.text = (string)(
                RuntimeServices.Coerce(
                    RuntimeServices.InvokeBinaryOperator("op_Addition", "SIS: ",
                        RuntimeServices.GetProperty(worldCtrl, "cursorState")), typeof(string)));
        }
        else
        {
            sis.text = "SIS: NOGO";
        }
		


        if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "playerIsPullingStrings")))

        {
            crs.text = "CRS: GO";
        }

        else
        {
            crs.text = "CRS: NOGO";
        }



        // worldBalance is unboxed as a float and rounded up, so 4.2 shows as 5 and -4.2 as -4.
        swb.text = (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "SWB: ",
            Mathf.Ceil(RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(worldCtrl, "worldBalance")))),
            typeof(string));
        // Lists the five 0/1 docking flags separated by single spaces; with docks 1 and 3
        // connected the text is "WCS: 1 0 1 0 0".
        wcs.text = (string)(
            RuntimeServices.Coerce(
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                RuntimeServices.InvokeBinaryOperator("op_Addition",
                                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                                        RuntimeServices.InvokeBinaryOperator("op_Addition",
                                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                RuntimeServices.InvokeBinaryOperator("op_Addition", "WCS: ", connected1), " "),
                                            connected2), " "), connected3), " "), connected4), " "), connected5), typeof(string)));
        
        // The five spawnerNConnectedStrings values are appended unformatted, separated by single
        // spaces.
        icc.text = (string)(
            RuntimeServices.Coerce(
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                RuntimeServices.InvokeBinaryOperator("op_Addition",
                                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                                        RuntimeServices.InvokeBinaryOperator("op_Addition",
                                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                RuntimeServices.InvokeBinaryOperator("op_Addition", "ICC: ",
                                                    RuntimeServices.GetProperty(worldCtrl,
                                                        "spawner1ConnectedStrings")), " "),
                                            RuntimeServices.GetProperty(worldCtrl,
                                                "spawner2ConnectedStrings")), " "),
                                    RuntimeServices.GetProperty(worldCtrl, "spawner3ConnectedStrings")), " "),
                            RuntimeServices.GetProperty(worldCtrl, "spawner4ConnectedStrings")), " "),
                    RuntimeServices.GetProperty(worldCtrl, "spawner5ConnectedStrings")), typeof(string)));

        // The prefix is fixed text; only the local time, in 24-hour HH:mm:ss form, changes from
        // frame to frame.
        dateTime.text = (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition",
            "19.NOV.2022 ", DateTime.Now.ToString("HH:mm:ss")), typeof(string));
    }

    public void Main()
    {
    }
}

/// <summary>
/// Rotates its own transform every frame so that its forward axis points at lookAtTarget, following
/// the target as either object moves.
/// </summary>
[Serializable]
public class lookAt : MonoBehaviour
{
    public Transform lookAtTarget;

    public lookAt()
    {
    }

    public void Update()
    {
        transform.LookAt(lookAtTarget);
    }

    public void Main()
    {
    }
}

/// <summary>
/// Shows a stacked list of messages in the GUIText on the same GameObject.
/// </summary>
[Serializable]
public class messageDisplayer : MonoBehaviour
{
    /// <summary>
    /// Oldest message first: DisplayMessage appends at the end and DeleteOldestMessage removes from
    /// the front.
    /// </summary>
    private UnityScript.Lang.Array messages;

    public messageDisplayer()
    {
        messages = new UnityScript.Lang.Array();
    }

    public void Start()
    {
    }

    public void DisplayMessage(object message)
    {
        messages.Add(message);
        UpdateDisplay();
        // Each call schedules exactly one removal; removals fire in the order they were scheduled
        // and always take the front entry, so each message disappears about three seconds after it
        // was added.
        Invoke("DeleteOldestMessage", 3);
    }

    public void DeleteOldestMessage()
    {
        // Guards the shift so a call on an empty list changes nothing.
        if (messages.length > 0)
        {
            messages.Shift();
            UpdateDisplay();
        }
    }

    public void UpdateDisplay()
    {
        // The whole text is rebuilt on each call, with every message followed by a newline: ["a",
        // "b"] gives "a\nb\n", and an empty list clears the display.
        var text_display = string.Empty;
        var i            = 0;

        while (i < messages.length)
        {
            text_display = (string)(RuntimeServices.Coerce(
                RuntimeServices.InvokeBinaryOperator("op_Addition", text_display,
                    RuntimeServices.InvokeBinaryOperator("op_Addition", messages[i], "\n")), typeof(string)));
            ++i;
        }

        // Requires a GUIText component on this GameObject.
        GetComponent<GUIText>().text = text_display;
    }

    public void Main()
    {
    }
}

/// <summary>
/// Draws the pointer as a GUITexture whose position is in normalized screen coordinates.
/// </summary>
[Serializable]
public class mouseCursor : MonoBehaviour
{
    public Texture2D cursorNormal;

    public Texture2D cursorRotating;

    public Texture2D cursorInfo;

    public Texture2D cursorDragging;

    public Texture2D curTransitionAnim01;

    public Texture2D curTransitionAnim02;

    public Texture2D curTransitionAnim03;

    public Texture2D curTransitionAnim04;

    public Texture2D curTransitionAnim05;

    public Texture2D curTransitionAnim06;

    /// <summary>
    /// Seconds between transition frames in changeCursor.
    /// </summary>
    public float animationRate = 0.2f;

    private float nextAnim;

    /// <summary>
    /// Current transition step; 0 when no transition is running, and 9 completes the swap.
    /// </summary>
    public int animState;

    /// <summary>
    /// Set true once the requested texture is shown, which stops further stepping until a different
    /// texture is requested.
    /// </summary>
    public bool cursorChanged;

    /// <summary>
    /// Start divides this by the real screen width/height ratio to scale the cursor's x size.
    /// </summary>
    public float nativeRatio = 1.333333343540268f;

    private Vector3 lastPosition;

    public float normalAlpha = 0.5f;

    public float fadeTo = 0.2f;

    public float fadeRate = 0.22f;

    private bool cursorIsFading = true;

    private float fadeValue;

    private object worldController;

    private object worldCtrl;

    public GameObject testthing;

    public mouseCursor()
    {
        nextAnim = 0f;
    }

    public void Start()
    {
        worldController = GameObject.Find("World Control");
        worldCtrl       = UnityRuntimeServices.Invoke(worldController, "GetComponent", new object[] {"WorldControl"}, typeof(MonoBehaviour));
        // Adding 0f forces float division. At 1920x1080 the ratio is about 1.778, so x scale is
        // multiplied by 1.333/1.778 = 0.75 and the cursor keeps its on-screen proportions.
        var screenRatio = (0f + Screen.width) / Screen.height;
        var scale = transform.localScale;
        scale.x = transform.localScale.x * (nativeRatio / screenRatio);
        transform.localScale = scale;
        Screen.showCursor = false;
        fadeValue = normalAlpha;
        lastPosition = Input.mousePosition;
    }

    public void Update()
    {
        var mousePosition = Input.mousePosition;

        // Repositions and resets the fade only when the pointer actually moved, so a still pointer
        // keeps fading.
        if (mousePosition != lastPosition)
        {
            lastPosition = mousePosition;
            // Converts pixels to the 0..1 range that a GUITexture position uses; (960, 540) on a
            // 1920x1080 screen becomes (0.5, 0.5).
            MoveMouse(mousePosition.x / Screen.width, (mousePosition.y / Screen.height));
        }

        RaycastHit hit = default(RaycastHit);
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            print(RuntimeServices.InvokeBinaryOperator("op_Addition", "mouse is over: ", RuntimeServices.GetProperty(hit.collider, "name")));
        }


        // The current alpha is applied before it is lowered. With normalAlpha 0.5, fadeTo 0.2 and
        // fadeRate 0.22, the floor is reached after about 0.3 / 0.22 ≈ 1.4 seconds, and fading
        // then stops until the next move.
        if (cursorIsFading)
        {

            var c = this.guiTexture.color;
            c.a = this.fadeValue;
            this.guiTexture.color = c;
            this.fadeValue -= Time.deltaTime * this.fadeRate;
            if (this.fadeValue < this.fadeTo)
            {
                this.fadeValue = this.fadeTo;
                this.cursorIsFading = false;
            }
        }
    }

    public void changeCursor(Texture2D c)
    {
        // While a transition frame is showing, it differs from c, so cursorChanged stays false
        // until step 9 installs c.
        if (!RuntimeServices.EqualityOperator(c, guiTexture.texture))
        {
            cursorChanged = false;
        }

        // Advances at most one step per animationRate seconds and only when called, so the caller
        // must keep calling this each frame until the swap completes; at 0.2 seconds per step,
        // nine steps take about 1.8 seconds.
        if (!cursorChanged && Time.time > nextAnim)
        {
            nextAnim = Time.time + animationRate;
            ++animState;
        }

        // Steps 1 and 3 to 8 show transition frames that run forward and then back. Step 9
        // installs the requested texture and resets the state; steps without a case keep the
        // current texture.
        switch (animState)
        {
            case 1:
                guiTexture.texture = curTransitionAnim02;
                break;

            case 3:
                guiTexture.texture = curTransitionAnim03;
                break;

            case 4:
                guiTexture.texture = curTransitionAnim04;
                break;

            case 5:
                guiTexture.texture = curTransitionAnim05;
                break;

            case 6:
                guiTexture.texture = curTransitionAnim04;
                break;

            case 7:
                guiTexture.texture = curTransitionAnim03;
                break;

            case 8:
                guiTexture.texture = curTransitionAnim02;
                break;

            case 9:
                guiTexture.texture = c;
                animState          = 0;
                cursorChanged      = true;
                break;
        }
    }

    /// <summary>
    /// Places testthing one unit along the ray from the camera through the mouse; DrawRay draws
    /// that ray in yellow in the Scene view only.
    /// </summary>
    public void FixedUpdate()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction * 1, Color.yellow);
        testthing.transform.position = (ray.origin + ray.direction * 1);
    }

    /// <summary>
    /// Any movement restores full normalAlpha and restarts the fade.
    /// </summary>
    public void MoveMouse(float mousePosX, float mousePosY)
    {
        fadeValue = normalAlpha;
        var c = guiTexture.color;

        c.a = fadeValue;
        guiTexture.color = c;
        cursorIsFading = true;
        // x and y are written back separately, re-reading the position in between, and z is left
        // unchanged.
        var position = transform.position;
        position.x = mousePosX;
        transform.position = position;
        position = transform.position;
        position.y = mousePosY;
        transform.position = position;
    }

    public void Main()
    {
    }
}
