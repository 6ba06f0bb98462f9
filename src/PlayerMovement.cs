/*
 * Reads input each frame, gated by the node counters, and passes it to CharacterController2D on
 * the next physics step.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public float runSpeed = 40f;

	private CharacterController2D controller;
	private EffectManager effectManager;

	private float horizontalMove = 0f;
	private bool jump = false;
	private bool dash = false;

	public int canJump;
	public int canDash;
	public int canAttack;

	private void Awake()
	{
		// Set in Awake so BackgroundBehaviour and CameraFollowPlayer, which read it in Start, find
		// the player.
		References.player = this;
		controller = GetComponent<CharacterController2D>();
		effectManager = GetComponent<EffectManager>();
	}

	// Update is called once per frame
	void Update()
	{
		// Counters that fell below zero are raised back to 0.
		canJump = Mathf.Max(0,canJump);
		canDash = Mathf.Max(0, canDash);

		horizontalMove = Input.GetAxisRaw("Horizontal") * runSpeed;

		if (canJump > 0 && Input.GetButtonDown("Jump"))
		{
			// Held until FixedUpdate uses it, so a press between physics steps is not lost.
			jump = true;
		}

		if (canDash > 0 && Input.GetButtonDown("Dash")){
			dash = true;
		}

		if(canAttack > 0 && Input.GetButtonDown("Attack"))
		{
			effectManager.Attack();
		}
	}

	private void FixedUpdate()
	{
		// Move our character
		controller.Move(horizontalMove * Time.fixedDeltaTime, false, jump);
		// Cleared right after use, so each press gives at most one jump.
		jump = false;
		controller.Dash(dash);
		dash = false;
	}
}
