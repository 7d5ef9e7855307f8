/*
 * Drives a player character through a CharacterController. Each frame, Update merges
 * virtual-stick, iCade and keyboard input into one movement vector, adds the stored vertical
 * velocity and gravity, scales the result by frame time and moves the controller. Other scripts
 * call the public methods to swap costumes, change fall and jump speeds, teleport to named spawn
 * objects, add scripted jumps, and run cutscene or end-of-level sequences. The shared fields
 * playerType, coptor, noMoving, isSledding, velocity and zpos decide how input is read each frame.
 * The dragon, no-dragon and sled swaps set isChanging, and makeChange clears it one second later;
 * those swaps are ignored while it is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;

	[RequireComponent(typeof(CharacterController))]
	[System.Serializable]
public class PlatformController : MonoBehaviour
{

	public GameObject hudRight;
	public GameObject hudLeft;

	public float startTime;
	public Vector2 startPos;
	public bool  couldBeSwipe;
	public float comfortZone;
	public float minSwipeDist;
	public float maxSwipeTime;
	/// <summary>
	/// Set by a ground jump or a scripted jump, and cleared by the midair jump. With playerType 1
	/// this gives exactly one extra jump in the air.
	/// </summary>
	public bool isJumping;
	/// <summary>
	/// While true, Update ignores stick, iCade and keyboard input, and jump does nothing. cantMove
	/// sets it and canMove clears it.
	/// </summary>
	public bool noMoving;
	public GameObject sledCam;
	public GameObject sledCamBG;
	public Camera normalCam;
	/// <summary>
	/// Swap guard: dragonCostume, nodragonCostume and sled run their main body only while this is
	/// false, then set it until makeChange resets it.
	/// </summary>
	public bool isChanging;
	/// <summary>
	/// While true, Update replaces all horizontal input with a constant rightward movement of 1.4
	/// times howFast.
	/// </summary>
	public bool isSledding;
	//Controls Switching
	public bool touchpads;
	public GameObject dpad;
	public Vector3 movement;
	public GameObject controls;
	//Section for Costume Switching
	//Variables for reseting and offseting positions of the camera as well as scripting and objects
	public GameObject letterbox;
	public GameObject cam2;
	/// <summary>
	/// Tells switchDudes which swap to make next: 1 calls dragonCostume, 2 calls nodragonCostume,
	/// and any other value does nothing.
	/// </summary>
	public int switched = 1;
	public cameraWithYoffset cameraScript;

	//Script for Control Switching
	public GameObject fader;
	//Offsets for the camera
	public bool canOffset = true;
	public bool keyboardEnabled;
	/// <summary>
	/// When true, the stick's y axis and vertical iCade or keyboard input also move the character
	/// up and down, and z is pinned to zpos every frame.
	/// </summary>
	public bool coptor;
	//Section For Characters
	public float floatSpeed;

	//Enabled if using speed power
	public bool limitSpeed;
	/// <summary>
	/// Lower bound on velocity.y. Update applies it with Mathf.Max every frame, so it caps how fast
	/// stored velocity can carry the character downward.
	/// </summary>
	public float fallspeed = -0.1f;
	public float setfallSpeed = -0.1f;
	//Which way the guy is currently facing
	public int facing = 1;
	//How fast can the player move
	public float howFast;
	//Particle to appear with fast speed
	public GameObject speedParticle;
	//A public holder for guy's animations
	public Animation animationGuy;
	public AudioSource jumpSoundDragon;
	public AudioSource jumpSound;
	//Section for keyboard controls
	public bool canControl = true;
	public float moveH; 

	//Camera
	public GameObject camera1;
	//Section for Costume Menu
	//Buttons For Costumes
	public GameObject fireButton;
	public GameObject flyButton;
	public GameObject jumpButton;
	//Base point of all left objects on guy
	public GameObject guyToFlip;
	public GameObject boxBase;
	public GameObject dragBase;
	//Costumes
	public GameObject monster;
	public GameObject dragon;
	public GameObject submarine;
	public GameObject boxCoptor;
	public GameObject sledDude;
	public GameObject endGuy;
	public GameObject footBopper;
	//Animations For Each Costume
	public Animation animationTarget;
	public Animation monsterAnim;
	public Animation dragonAnim;
	//Poof Object for change in costume
	public GameObject costumePoof;
	//Section for Sound Effects
	public AudioSource beatLevelSound;
	//Limit Right
	public bool canMoveL = true;
	private bool canMoveR = true;
	//Section For Controller
	public Joystick3D stick;
	//Virtual Joystick
	public GameObject vStick;
	public bool waterjump;
	public float forwardSpeed = 4;
	public float backwardSpeed = 4;
	/// <summary>
	/// jumpSpeed is the live value used by every jump method. setjumpSpeed and setwaterjumpSpeed
	/// are the values that fallSpeed and waterSpeed copy into it.
	/// </summary>
	public float jumpSpeed = 16;
	public float setjumpSpeed = 16;
	public float setwaterjumpSpeed = 16;
	/// <summary>
	/// Example: with forwardSpeed 4 and the stick fully right, the airborne x movement becomes 4 ×
	/// 0.25 = 1 unit per second before velocity and gravity are added.
	/// </summary>
	public float inAirMultiplier = 0.25f;	// Limiter for ability to change direction midair (higher = more control)
	private Transform thisTransform;
	private CharacterController character;
	/// <summary>
	/// Only y is ever written. It holds jump impulses and accumulated extra gravity, and it is
	/// zeroed whenever the controller ends a move grounded.
	/// </summary>
	private Vector3 velocity;						// Current movement velocity
	public bool canJump = true;
	public bool canSpin = true;
	public bool canPunch = true;
	public bool punch;
	/// <summary>
	/// Depth the character is snapped to when it jumps from the ground and in coptor mode. The
	/// transport methods set it from a spawn's z.
	/// </summary>
	public int zpos;
	public GameObject OMGface;
	public GameObject winkface;
	public AudioSource warpSound;
	/// <summary>
	/// Read by jump, makeJump and Update logic: 1 allows a midair second jump, 2 blocks jumping and
	/// broadcasts attack messages instead, and sled sets 4, which makeJump also accepts.
	/// </summary>
	public int playerType = 1;

	public virtual void  Awake (){
	}

	public virtual IEnumerator  Start (){
		 // Gravity is global to the physics scene and costume methods overwrite it, so Start sets
		 // the same -20 value that the dragon and no-dragon swaps use.
		 Physics.gravity =  new Vector3(0, -20, 0);
		 iCadeBinding.setActive (true);
		// On mobile players the keyboard path in Update is turned off, so only the stick and iCade
		// drive movement.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			keyboardEnabled = false;
		}
		
			fallspeed = setfallSpeed;
		
		controlsswipe();
    	// These references are cached here; Update and jump use the CharacterController on every
    	// call.
    	thisTransform = GetComponent<Transform>();
		character = GetComponent<CharacterController>();
   		//Get rid of dragon
    	dragon.gameObject.SetActiveRecursively(false);
    	//Anim target
    	animationTarget = monsterAnim;
    	yield return new WaitForSeconds(1);
	}
	//Next 4 funtions are for level logic, enables or disables certain powers
	public virtual void  zposReset (){
		zpos = 0;
	}
	/// <summary>
	/// The int argument becomes the fall floor; for example, waterSpeed(-2) stops velocity.y from
	/// dropping below -2. waterjump makes Update apply the doubled gravity and the air limiter even
	/// while grounded.
	/// </summary>
	public virtual void  waterSpeed ( int waterSpeed  ){
		fallspeed = waterSpeed;
		waterjump = true;
		jumpSpeed = setwaterjumpSpeed;
	
	}
	/// <summary>
	/// Restores the land defaults, then broadcasts makeJump to this object and its children. This
	/// component's own makeJump receives the broadcast, so playerType 1 or 4 gets a jump.
	/// </summary>
	public virtual void  fallSpeed (){
		fallspeed = setfallSpeed;
		waterjump = false;
		jumpSpeed = setjumpSpeed;
		gameObject.BroadcastMessage("makeJump");
	}
	public virtual void  spawn (){
		
	}
	public virtual void  beatLevel (){
	
		keyboardEnabled = false;
		dragon.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
	}
	public virtual void  OnEndGame (){
	}

	/// <summary>
	/// One-second cooldown started by each guarded costume swap; clearing isChanging lets the next
	/// swap through.
	/// </summary>
	public virtual IEnumerator  makeChange (){

			yield return  new WaitForSeconds(1);
			isChanging = false;
	}
	//Costume Stuff
	public virtual void  switchDudes (){
		if(switched==1){
			dragonCostume();
		}
		else if(switched==2){
			nodragonCostume();
		}
	}
	/// <summary>
	/// The lines before the isChanging check run on every call: jump sound, dpad visibility, flip
	/// target, pitch and camera zoom all change even when the swap itself is blocked. The swap also
	/// sets isSledding, so Update starts its forced rightward run.
	/// </summary>
	public virtual void  dragonCostume (){
		jumpSound = jumpSoundDragon;
		dpad.gameObject.renderer.enabled = false;
		guyToFlip = dragBase;
		audio.pitch = 0.9f;
		endlessOffset();
		cameraScript.ZoomOut();
		if(isChanging==false){
		switched = 2;
		Physics.gravity =  new Vector3(0, -20, 0);
		coptor = false;
		playerType = 1;
		isSledding = true;
		Instantiate(costumePoof,transform.position, Quaternion.identity);
		dragon.gameObject.SetActiveRecursively(true);
    	boxCoptor.gameObject.SetActiveRecursively(false);
    	submarine.gameObject.SetActiveRecursively(false);
    	sledDude.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
    	controls.gameObject.SetActiveRecursively(false);
    	flyButton.gameObject.SetActiveRecursively(false);
    	jumpButton.gameObject.SetActiveRecursively(true);
    	animationTarget = dragonAnim;
    	isChanging = true;
    		StartCoroutine(makeChange());
		}
	}
	/// <summary>
	/// Restores normal time scale, camera and monster form. If the previous form had isSledding
	/// set, it calls makeJump before clearing the flag, so leaving the dragon or the sled starts
	/// with a hop.
	/// </summary>
	public virtual void  nodragonCostume (){
		guyToFlip = boxBase;
		if(isChanging==false){
		switched = 1;
		Time.timeScale = 1;
		Physics.gravity =  new Vector3(0, -20, 0);
		coptor = false;
		playerType = 1;
		cameraScript.heightOffset = 5;
		normalCam.enabled = true;
		sledCam.gameObject.SetActiveRecursively(false);
		noMoving = false;
		Instantiate(costumePoof,transform.position, Quaternion.identity);
		footBopper.gameObject.SetActiveRecursively(true);
    	dragon.gameObject.SetActiveRecursively(false);
    	boxCoptor.gameObject.SetActiveRecursively(false);
    	submarine.gameObject.SetActiveRecursively(false);
    	sledDude.gameObject.SetActiveRecursively(false);
    	fireButton.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(true);
    	if(isSledding){
    		makeJump();
    	}
    	isSledding = false;
    	iTweenEvent.GetEvent(monster, "pop").Play();
    	flyButton.gameObject.SetActiveRecursively(false);
    	jumpButton.gameObject.SetActiveRecursively(true);
    	animationTarget = monsterAnim;
    	isChanging = true;
    		StartCoroutine(makeChange());
    		}
    }
	/// <summary>
	/// Raises gravity to -25 and time scale to 1.3, which speeds up the whole game, and switches to
	/// the sled camera. Setting switched to 1 means switchDudes next goes to the dragon.
	/// </summary>
	public virtual void  sled (){
			if(isChanging==false){
			switched = 1;
			Physics.gravity = new Vector3(0, -25, 0);
			Time.timeScale = 1.3f;
			coptor = false;
			playerType = 4;
			cameraScript.heightOffset = -1;
			normalCam.enabled = false;
			sledCam.gameObject.SetActiveRecursively(true);
		Instantiate(costumePoof,transform.position, Quaternion.identity);
    		dragon.gameObject.SetActiveRecursively(false);
    		boxCoptor.gameObject.SetActiveRecursively(false);
    		submarine.gameObject.SetActiveRecursively(false);
    		sledDude.gameObject.SetActiveRecursively(true);
    		fireButton.gameObject.SetActiveRecursively(false);
    		monster.gameObject.SetActiveRecursively(false);
    		isSledding = true;
    		flyButton.gameObject.SetActiveRecursively(false);
    		jumpButton.gameObject.SetActiveRecursively(true);
    		animationTarget = monsterAnim;
    		isChanging = true;
    		StartCoroutine(makeChange());
    		}
    	}
	/// <summary>
	/// Not guarded by isChanging. Gravity of -1 and coptor mode give free vertical control, and
	/// playerType 2 turns the jump input into attack and Shoot broadcasts.
	/// </summary>
	public virtual void  coptorCostume (){
		playerType = 2;
		Physics.gravity = new Vector3(0, -1, 0);
		coptor = true;
		Instantiate(costumePoof,transform.position, Quaternion.identity);
		footBopper.gameObject.SetActiveRecursively(false);
    	dragon.gameObject.SetActiveRecursively(false);
    	submarine.gameObject.SetActiveRecursively(false);
    	boxCoptor.gameObject.SetActiveRecursively(true);
    	sledDude.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
    	isSledding = false;
    	fireButton.gameObject.SetActiveRecursively(false);
    	flyButton.gameObject.SetActiveRecursively(true);
    	jumpButton.gameObject.SetActiveRecursively(false);
    }		
	/// <summary>
	/// Same physics as coptorCostume, but it shows the jump button instead of the fly button.
	/// </summary>
	public virtual void  submarineCostume (){
		playerType = 2;
		Physics.gravity = new Vector3(0, -1, 0);
		coptor = true;
		Instantiate(costumePoof,transform.position, Quaternion.identity);
		footBopper.gameObject.SetActiveRecursively(false);
    	dragon.gameObject.SetActiveRecursively(false);
    	submarine.gameObject.SetActiveRecursively(true);
    	boxCoptor.gameObject.SetActiveRecursively(false);
    	sledDude.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
    	isSledding = false;
    	fireButton.gameObject.SetActiveRecursively(false);
    	flyButton.gameObject.SetActiveRecursively(false);
    	jumpButton.gameObject.SetActiveRecursively(true);
    }	
	/// <summary>
	/// Teleports to the scene object named portSpawn1. GameObject.Find returns null for a missing
	/// or inactive object, so spawn.transform would then throw. The z is truncated toward zero, so
	/// 3.7 becomes zpos 3.
	/// </summary>
	public virtual void  transport1 (){
			GameObject spawn = GameObject.Find("portSpawn1");
			transform.position = spawn.transform.position;
			warpSound.Play();
			zpos = (int)spawn.transform.position.z;
			}
	/// <summary>
	/// transport2 to transport6 repeat transport1 with their own spawn names.
	/// </summary>
	public virtual void  transport2 (){
			GameObject spawn = GameObject.Find("portSpawn2");
			transform.position = spawn.transform.position;
			warpSound.Play();
			zpos = (int)spawn.transform.position.z;
			}
	public virtual void  transport3 (){
		GameObject spawn = GameObject.Find("portSpawn3");
		transform.position = spawn.transform.position;
		warpSound.Play();
		zpos = (int)spawn.transform.position.z;
		}
	public virtual void  transport4 (){
			GameObject spawn = GameObject.Find("portSpawn4");
			transform.position = spawn.transform.position;
			warpSound.Play();
			zpos = (int)spawn.transform.position.z;
			}
	public virtual void  transport5 (){
			GameObject spawn = GameObject.Find("portSpawn5");
			transform.position = spawn.transform.position;
			warpSound.Play();
			zpos = (int)spawn.transform.position.z;
			}
	public virtual void  transport6 (){
			GameObject spawn = GameObject.Find("portSpawn6");
			transform.position = spawn.transform.position;
			warpSound.Play();
			zpos = (int)spawn.transform.position.z;
			}
	//Jump Callback
	public virtual void  jump (){
			if(noMoving == false){
			// Ground jump: sets the upward impulse and snaps z to zpos. isJumping then allows one
			// midair jump for playerType 1.
			if(character.isGrounded == true && playerType != 2)
			{
				
				velocity.y = jumpSpeed;
				Vector3 pos = transform.position; pos.z = zpos; transform.position = pos;
				jumpSound.Play();
				isJumping = true;
			}
			else{
				// Midair jump: it reuses the full jumpSpeed, plays the flip tween on the current
				// flip target, and clears isJumping so a third press does nothing.
				if(isJumping == true && playerType == 1)
				{
				
					velocity.y = jumpSpeed;
					if(!character.isGrounded)
					{
						iTweenEvent.GetEvent(guyToFlip, "flip").Play();
					}
					jumpSound.Play();
					isJumping = false;
				}
			}	
			}
			//Attacking
			if(playerType == 2){
				if(noMoving == false){
					BroadcastMessage("attack",SendMessageOptions.DontRequireReceiver);
					BroadcastMessage("Shoot",SendMessageOptions.DontRequireReceiver);
				}	
			}	
	}
	//Controls
	public  virtual	void  Update (){
  		// Reads the iCade state before any check below uses it this frame.
  		iCadeBinding.updateState();
	    if(noMoving == false){
			if(this.coptor == false){
				// The sign of stick x picks forwardSpeed or backwardSpeed, so the two directions
				// can have different top speeds.
				if(stick.position.x > 0){
					movement = Vector3.right * forwardSpeed * stick.position.x;
				}
				if(stick.position.x <= 0){
					movement = Vector3.right * backwardSpeed * stick.position.x;
				}
			}
			//Controls left and right when using copter which is vertical scrolling
			if(this.coptor == true){
					movement = new Vector3(stick.position.x * forwardSpeed,stick.position.y * forwardSpeed,0);
					Vector3 pos = transform.position; pos.z = zpos; transform.position = pos;
				if(iCadeBinding.state.JoystickUp == true)
				{
					if(noMoving == false){
						movement = Vector3.up * forwardSpeed;
						canControl = true;
					}	
				}
				if(iCadeBinding.state.JoystickDown == true)
				{
					if(noMoving == false){
						movement = Vector3.up * -forwardSpeed;
						canControl = true;
					}
				}
			}
		}	
		// Keyboard input, when enabled, overwrites the stick's horizontal movement.
		if(keyboardEnabled == true){
			if(noMoving == false){
				moveH = Input.GetAxisRaw("Horizontal");
				canControl = true;
				movement = Vector3.right * moveH * howFast;
				}
			}
            // These overwrite every canControl value set above, so in the end it follows only
            // Input.anyKey.
            if (!Input.anyKey){
            	canControl = false;
            	}
            if (Input.anyKey){
            	canControl = true;
            	}
        // iCade directions are applied last among the inputs, so they override both the stick and
        // the keyboard.
        if(iCadeBinding.state.JoystickRight == true)
		{
				if(noMoving == false){
					movement = Vector3.right * forwardSpeed;
					canControl = true;
				}
		}
		if(iCadeBinding.state.JoystickLeft == true)
		{
				if(noMoving == false){
					movement = Vector3.right * -forwardSpeed;
					canControl = true;
				}
				
		}
            if(!canControl) moveH = 0;
		//Directions and keyboard support
	    if(isSledding){
	    	moveH = 1.4f;
	    	movement = Vector3.right * moveH * howFast;
	    }
		// Example: with fallspeed -0.1, a stored velocity.y of -5 is raised to -0.1, so downward
		// pull comes mostly from the constant gravity added below.
		velocity.y = Mathf.Max(velocity.y, fallspeed);
		if(this.coptor == true && keyboardEnabled == true){
					movement = new Vector3(Input.GetAxisRaw("Horizontal") * forwardSpeed,Input.GetAxisRaw("Vertical") * forwardSpeed,0);
					Vector3 pos = transform.position; pos.z = zpos; transform.position = pos;
				}
		 // Edge-triggered: canJump rearms only when button A is released, so holding A jumps once.
		 if(iCadeBinding.state.ButtonA==false){
        		canJump = true;
        }	
		if(iCadeBinding.state.ButtonA==true && noMoving == false && canJump==true)
		{
			
       		jump();
       		canJump = false;
		}
       	if(Input.GetKeyDown (KeyCode.Space) && keyboardEnabled == true) jump();
		// Extra falling acceleration at twice gravity; at -20 gravity and 0.02 s frames,
		// velocity.y drops by 0.8 each frame.
		if(character.isGrounded == false || waterjump == true){
	 	velocity.y += Physics.gravity.y * Time.deltaTime * 2;
		movement.x = movement.x * inAirMultiplier;
		}
		// Physics.gravity is added as a constant push on every frame, which keeps the controller
		// pressed onto the ground; the scaling by deltaTime then turns the per-second values into
		// this frame's displacement.
		movement += velocity;
		movement += Physics.gravity;
		movement *= Time.deltaTime;
		character.Move(movement);
		// Move updates isGrounded. A jump that lifts off leaves it false, so the impulse survives
		// until the character lands.
		if(character.isGrounded) velocity = Vector3.zero;
		if(noMoving==false){
			if(canOffset==true){
				// The camera leads in the direction of travel. The 0.05 threshold is compared
				// against the frame-scaled displacement.
				if(movement.x > 0.05f) cameraScript.horOffset = 7;
				if(movement.x < -0.05f) cameraScript.horOffset = -4;
				}
				}
	}
	//Offset
	public virtual void  noOffset (){
		canOffset = false;
		cameraScript.horOffset = 0;
		}
	public virtual void  Offset (){
		canOffset = true;
		}
	/// <summary>
	/// Fixes the camera far ahead and disables direction-based offsets until Offset is called.
	/// </summary>
	public virtual void  endlessOffset (){
		canOffset = false;
		cameraScript.horOffset = 15;
	}
	//Called in monster script when monster dies
	public virtual void  makeJump (){
		// Only playerType 1 and 4 are lifted; coptor-type characters ignore it.
		if(playerType == 1 || playerType == 4){
            velocity.y = jumpSpeed;
                   isJumping = true;
        }
	}
	/// <summary>
	/// Unlike the other big jumps, it leaves isJumping unchanged, so it grants no extra midair
	/// jump.
	/// </summary>
	public virtual void  makeJumpBossBig (){
            velocity.y = jumpSpeed * 2;
    }
	
	public virtual void  makeJumpBig (){
            velocity.y = jumpSpeed * 1.2f;
                   isJumping = true;
    }
	public virtual void  makeJumpBigHuge (){
            velocity.y = jumpSpeed * 2;
                   isJumping = true;
    }
    //Called in exportbox
	public virtual IEnumerator  stopJump (){
            velocity.y = jumpSpeed * 0.2f;
    		yield return new WaitForSeconds(0.2f);
    		velocity.y = 0;
        
	}
	//Called in Spring
	public virtual void  coptorThrust (){
            velocity.y = jumpSpeed * 0.1f;
        
	}
	/// <summary>
	/// Locks input, destroys each named music object that exists, then starts the victory sound.
	/// </summary>
	public virtual void  endMusic (){
		cantMove();
		GameObject gameMusic = GameObject.Find("gameMusic");
		if(gameMusic){
		Destroy(gameMusic);
		}
		GameObject soundKeyMusic = GameObject.Find("soundKeyMusic");
		if(soundKeyMusic){
		Destroy(soundKeyMusic);
		}
		GameObject bossMusic = GameObject.Find("bossMusic");
		if(bossMusic){
		Destroy(bossMusic);
		}
		//Switch to victory music
		beatLevelSound.Play();
		
	}
	//Section for ending level.
	public virtual void  CenterCam (){
		cameraScript.horOffset = 0;
	}
	/// <summary>
	/// Locks input, restores normal gravity, shows the end figure and stages the camera with
	/// tweens. The run loop starts only after 2 seconds.
	/// </summary>
	public virtual IEnumerator  endLevel (){
		dpad.gameObject.renderer.enabled = false;
		cantMove();
		animationGuy["run"].wrapMode = WrapMode.Loop;
		Physics.gravity = new Vector3(0, -20, 0);
		coptor = false;
		dragon.gameObject.SetActiveRecursively(false);
    	boxCoptor.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
    	endGuy.gameObject.SetActiveRecursively(true);
    	fireButton.SetActiveRecursively(false);
    	OMGface.gameObject.SetActiveRecursively(false);
    	cameraScript.horOffset = 0;
    	cameraScript.Stage();
		makeJump();
		iTweenEvent.GetEvent(gameObject, "turnToStage").Play();
		iTweenEvent.GetEvent(gameObject, "endMove").Play();
		yield return new WaitForSeconds(2);
		animationGuy.Play("run");
	}
	
	/// <summary>
	/// Runs for 3 seconds and then switches to idle. WalkLeft1Seconds has no such switch, so its
	/// run animation keeps looping.
	/// </summary>
	public virtual IEnumerator  WalkRight1Seconds (){
		iTweenEvent.GetEvent(gameObject, "moveRight").Play();
		iTweenEvent.GetEvent(gameObject, "turnRight").Play();
		coptor = false;
		dragon.gameObject.SetActiveRecursively(false);
    	boxCoptor.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
    	endGuy.gameObject.SetActiveRecursively(true);
    	OMGface.gameObject.SetActiveRecursively(false);
    	fireButton.SetActiveRecursively(false);
    	animationGuy["run"].wrapMode = WrapMode.Loop;
    	animationGuy.Play("run");
    	yield return new WaitForSeconds(3);
    	animationGuy.Play("idle");
	}
	public virtual void  WalkLeft1Seconds (){
		iTweenEvent.GetEvent(gameObject, "moveLeft").Play();
		iTweenEvent.GetEvent(gameObject, "turnLeft").Play();
		coptor = false;
		dragon.gameObject.SetActiveRecursively(false);
    	boxCoptor.gameObject.SetActiveRecursively(false);
    	monster.gameObject.SetActiveRecursively(false);
    	endGuy.gameObject.SetActiveRecursively(true);
    	OMGface.gameObject.SetActiveRecursively(false);
    	fireButton.SetActiveRecursively(false);
    	animationGuy["run"].wrapMode = WrapMode.Loop;
    	animationGuy.Play("run");
	}
	public virtual void  omgFace (){
		OMGface.gameObject.SetActiveRecursively(true);
	}
	public virtual void  wink (){
		winkface.renderer.enabled = true;
	}
	public virtual void  unwink (){
		winkface.renderer.enabled = false;
	}
	//Power Ups
	public virtual void  removeSpeed (){
		howFast = 0;
		}
	/// <summary>
	/// cantMove and canMove are the paired lock and unlock: they set noMoving and hide or show the
	/// virtual stick together.
	/// </summary>
	public virtual void  cantMove (){
		noMoving = true;
		vStick.gameObject.SetActiveRecursively(false);
	}
	public virtual void  canMove (){
		noMoving = false;
		vStick.gameObject.SetActiveRecursively(true);
	}
	/// <summary>
	/// Example: with jumpSpeed 16 the lift is 16 × 0.3 = 4.8.
	/// </summary>
	public virtual void  fly (){
		velocity.y = jumpSpeed * 0.3f;
	}
	//Control Scheme
	public virtual void  controlsPads (){
		touchpads = true;
	}
	public virtual void  controlsswipe (){
		touchpads = false;
	}
	//Cutscene Costumes
	public virtual void  cutsceneRight (){
		hudLeft.gameObject.SetActiveRecursively(false);
		dpad.gameObject.renderer.enabled = false;
		cameraWithYoffset camScript = cam2.GetComponent<cameraWithYoffset>();
		letterbox.renderer.enabled = true;
		cantMove();
		camScript.boss();
	}
	public virtual void  cutsceneLeft (){
		hudLeft.gameObject.SetActiveRecursively(false);
		dpad.gameObject.renderer.enabled = false;
		cameraWithYoffset camScript = cam2.GetComponent<cameraWithYoffset>();
		letterbox.renderer.enabled = true;
		cantMove();
		camScript.key();
	}
	public virtual void  cutsceneMain (){
		dpad.gameObject.renderer.enabled = false;
		hudLeft.gameObject.SetActiveRecursively(false);
		hudRight.gameObject.SetActiveRecursively(false);
		letterbox.renderer.enabled = true;
		cantMove();
	}
	/// <summary>
	/// Undoes the cutscene methods: shows the HUD, controls and dpad, hides the letterbox, unlocks
	/// input and returns the cam2 script to following the player.
	/// </summary>
	public virtual void  cutsceneEnd (){
		dpad.gameObject.renderer.enabled = true;
		cameraWithYoffset camScript = cam2.GetComponent<cameraWithYoffset>();
		hudLeft.gameObject.SetActiveRecursively(true);
		controls.gameObject.SetActiveRecursively(true);
		letterbox.renderer.enabled = false;
		canMove();
		camScript.followPlayer();
		hudLeft.gameObject.SetActiveRecursively(true);
		hudRight.gameObject.SetActiveRecursively(true);
	}
	public virtual void  Main (){
	}
}
