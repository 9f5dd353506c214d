/*
 * Moves and turns a CharacterController from two on-screen joysticks each frame and eases the
 * camera after it. joystick1 steers movement. Holding joystick2 switches to attack mode, which
 * faces its direction, triggers PlayerAttack, shows the aim object and halves speed.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public Joystick joystick1;
    public Joystick joystick2;
    public CharacterController player;
    public GameObject Camera;
    public GameObject Canvas;
    public Animator anim;
    public float SpeedPlayer;
	public float Gravity;
    public float hegthY;
    public float hegthZ;
    public float SpeedCamera;
    public GameObject PricelPlayer;

	PlayerAttack playerAttack;
	bool movedamage;
	Vector3 currentDelta;

    void Start()
    {
        gameObject.name = "Player";
		playerAttack = GetComponent<PlayerAttack> ();
		}

    void Update()
    {
        Move();
        Cam();
    }

    void Move()
    {
		// Horizontal direction comes from joystick1, scaled by how far it is pushed; y is overwritten
		// next so the controller is always pushed down, also while the stick is released.
		Vector3 motion = new Vector3 (joystick1.joydelta.x, 0, joystick1.joydelta.z) * joystick1.dist;
		motion.y = Physics.gravity.y * 100f * Gravity;
		// Attack mode needs both of joystick2's position coordinates to be nonzero; otherwise the
		// last joystick1 direction is kept for facing.
		if (joystick2.currpos.x  == 0 || joystick2.currpos.y == 0) {
			if (joystick1.currpos.x != 0 || joystick1.currpos.y != 0){
				currentDelta = joystick1.LastDelta; 
			}
			anim.SetBool ("attack1", false);
			movedamage = false;
		} 
		else {
			movedamage = true;
			if (joystick2.dist != 0) {
				anim.SetBool ("attack1", true);
				playerAttack.Attack ();
			}
			else{
				anim.SetBool ("attack1", false);
			}
			currentDelta = joystick2.LastDelta;
		}

		// Rotation is set only while a stick is touched, so the player keeps its last facing when
		// both are released.
		if (joystick1.currpos.x != 0 || joystick1.currpos.y != 0 || joystick2.currpos.x != 0 || joystick2.currpos.y != 0) {
			player.transform.rotation = Quaternion.LookRotation (currentDelta);
		}

		if (joystick1.currpos.x != 0 || joystick1.currpos.y != 0) {
			// A dist below half the radius divided by 100 walks and anything above runs; with
			// radius 100 the cutoff is 0.5.
			if (joystick1.dist < joystick1.radius / 2 / 100) {
				anim.SetBool ("walk", true);
				anim.SetBool ("run", false);
			} else {
				anim.SetBool ("walk", false);
				anim.SetBool ("run", true);
			}
		} else 
		{
			anim.SetBool ("run", false);
			anim.SetBool ("walk", false);
		}

		// Halving the speed also halves the downward gravity part of motion.
		if (movedamage) {
			PricelPlayer.SetActive (true);
			// Moving while attacking runs at half speed.
			player.Move(motion * Time.deltaTime * SpeedPlayer/2);
		} else {
			PricelPlayer.SetActive(false);
			player.Move(motion * Time.deltaTime * SpeedPlayer);
		}
    }

    void Cam()
    {
        Vector3 newpos = new Vector3(player.transform.position.x, hegthY, player.transform.position.z - hegthZ);
        // Covers a fraction of the remaining gap each frame, e.g. deltaTime 0.02 times SpeedCamera
        // 5 covers 10 percent. The target trails hegthZ behind on z at the fixed height hegthY.
        Camera.transform.position= Vector3.Lerp(Camera.transform.position, newpos, Time.deltaTime * SpeedCamera);
    }
}
