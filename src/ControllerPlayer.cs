/*
 * Moves a CharacterController from keyboard input. While grounded, Vertical walks, Horizontal
 * strafes only while the right mouse button is held, and Jump sets an upward speed; Horizontal
 * always turns the body. Gravity applies every frame, and grounded is refreshed from Move's
 * collision flags. Start finds scene objects by name, so those objects must exist.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class ControllerPlayer : MonoBehaviour
{
	private float jumpSpeed;

	private float gravity;

	private float walkSpeed;

	private float rotateSpeed;

	private bool grounded;

	private Vector3 moveDirection;

	private Transform nearestString;

	private Vector3 thePlayer;

	private Camera cameraObject;

	public ControllerPlayer()
	{
		jumpSpeed = 8f;
		gravity = 20f;
		walkSpeed = 5f;
		rotateSpeed = 100f;
		grounded = false;
		moveDirection = Vector3.zero;
		thePlayer = Vector3.zero;
	}

	public void Start()
	{
		nearestString = GameObject.Find("Lightning_Target").transform;
		thePlayer = GameObject.Find("ImmaPlayer").transform.position;
		cameraObject = GameObject.Find("Main Camera").camera;
	}

	public void Update()
	{
		if (grounded)
		{
			moveDirection = new Vector3((!Input.GetMouseButton(1)) ? 0f : Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
			// Diagonal input is scaled by 0.7, close to 1/√2, so axes of 1 and 1 give a length of
			// about 0.99 instead of 1.41.
			if (!(Input.GetAxis("Horizontal") == 0f) && !(Input.GetAxis("Vertical") == 0f))
			{
				moveDirection *= 0.7f;
			}
			moveDirection = base.transform.TransformDirection(moveDirection * walkSpeed);
			if (Input.GetButton("Jump"))
			{
				moveDirection.y = jumpSpeed;
			}
		}
		base.transform.Rotate(0f, Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime, 0f);
		// In the air the last horizontal velocity is kept and gravity adds 20 units/s² downward,
		// so a jump speed of 8 peaks after 0.4 s.
		moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
		CharacterController characterController = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags collisionFlags = characterController.Move(moveDirection * Time.deltaTime);
		grounded = (collisionFlags & CollisionFlags.Below) != 0;
		if (Input.GetButton("Fire3"))
		{
			MonoBehaviour.print(RuntimeServices.op_Addition("SWITCH WORLDS! ", base.camera.cullingMask));
			// 0 << 8 adds nothing, so the main camera's mask keeps only bit 9.
			cameraObject.cullingMask = 0 << 8 | 1 << 9;
		}
	}

	public void Main()
	{
	}
}
