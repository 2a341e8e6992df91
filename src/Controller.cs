/*
 * Runs one level's play. At start it finds the start and finish points, spawns the rider-bike
 * prefab if the scene has no Bike, restores a matching checkpoint and starts a camera-follow
 * coroutine. Each frame it merges keyboard, joystick, accelerometer and on-screen touches into
 * throttle, drag, jump and tilt, and writes them onto the bike and rider. The race timer runs only
 * while started is set; StartDistance, a checkpoint restore, Fall and FinishDistance switch it.
 * The static sharedController and checkpointInfo let other scripts read the timer and keep a
 * checkpoint across level reloads.
 */
using System;
using System.Collections;
using UnityEngine;

public class Controller : MonoBehaviour {
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so loops that poll it, such as the dashboard's,
	/// end once this controller is gone.
	/// </summary>
	public static Controller sharedController;
	public GameObject riderBikeSource;
	public Bike bike;
	public Rider rider;
	public PointStart pointStart;
	public PointFinish pointFinish;
	/// <summary>
	/// Scales the per-step lerp factors of the camera's y and z following; Start replaces zero with
	/// 1.
	/// </summary>
	public float cameraAgilty = 1.0f;
	/// <summary>
	/// Straight-line start-to-finish length, the base of the time score in Points.
	/// </summary>
	float distance;
	/// <summary>
	/// Race seconds; grows only while started is set, and Flip subtracts from it.
	/// </summary>
	public float distanceTime;
	public int distanceBonus;
	/// <summary>
	/// Count of Bonus objects in the scene at Start, reported on finish next to the collected
	/// count.
	/// </summary>
	int bonusCount;
	public TextMesh timeText;
	public AudioClip music;
	bool started = false;
	public AudioSource tapSource;
	public AudioClip selectClip;
    bool phoneSlided;
    bool paused;
    /// <summary>
    /// Set while any control is held and never reset in this class.
    /// </summary>
    public static bool anyKeyPressed;

	/// <summary>
	/// Static so it survives App.ReloadLevel; it is applied only when its level index matches the
	/// loaded level. The fail and finish menus null it when the next load should start from the
	/// beginning.
	/// </summary>
	public static CheckpointInfo checkpointInfo = null;
	
	/// <summary>
	/// Snapshot of the bike body's pose and velocities plus the timer and collected bonuses at a
	/// checkpoint.
	/// </summary>
	public class CheckpointInfo {
		public int level;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float time;
		public int bonus;
		public string checkpointName;
	}

	protected void Start()
	{
    	Messenger<Controller>.Invoke("ControllerStart", this);
		if (cameraAgilty == 0) cameraAgilty = 1.0f;
		useGUILayout = false;
		Time.timeScale = 1;
		pointStart = (PointStart) FindObjectOfType(typeof(PointStart));
		pointFinish = (PointFinish) FindObjectOfType(typeof(PointFinish));
		distance = (pointStart.transform.position - pointFinish.transform.position).magnitude;
		
		bike = (Bike)FindObjectOfType(typeof(Bike));
		// No Bike in the scene: the inspector source is used, else the "RiderBike" resource,
		// placed at the start point's rider position.
		if (!bike) {
			GameObject go = riderBikeSource;
			if (!go) go = (GameObject) Resources.Load("RiderBike", typeof(GameObject));
			Instantiate(go, pointStart.riderPosition.position, Quaternion.identity);
		}
		// Queried again because the Instantiate result is not kept; the rider is looked up only
		// now so a spawned one is found too.
		bike = (Bike)FindObjectOfType(typeof(Bike));
		rider = (Rider)FindObjectOfType(typeof(Rider));
		distanceTime = 0;
		distanceBonus = 0;
		Time.timeScale = 1;
		Music.PlayMusic(null);
		// Both coroutines read bike, so they start only after the spawn above.
		StartCoroutine(checkpointRestore());
		StartCoroutine(updateCamera());
		bonusCount = FindObjectsOfType(typeof(Bonus)).Length;
		print("Bonus count=" + bonusCount);
		GC.Collect();
		Music.PlayMusic(music);
	}
	
	protected void OnEnable()
	{
		sharedController = this;
	}
	
	protected void OnDisable() {
		sharedController = null;
	}
	
	protected void Update()	{
		// A mapped code of 0 is treated below as held, the same as its keyboard key.
		var throttleKeyCode = App.mController.getKeyCode(97);
		var dragKeyCode = App.mController.getKeyCode(98);
		var jumpKeyCode = App.mController.getKeyCode(99);
		var leftKeyCode = App.mController.getKeyCode(21);
		var rightKeyCode = App.mController.getKeyCode(22);
		
	    if (started)
	        distanceTime += Time.deltaTime;
	    var drag = false;
	    var throttle = false;
	    var jump = false;
	    var tilt = 0.0f;
	    // Space sets both jump and throttle.
	    if (Input.GetKey(KeyCode.Space)) {
		    jump = true;
	    }
	    // With UserPrefs.Buttons off, tilt comes from the accelerometer: y times -5 clamped to
	    // [-1, 1], so y = -0.1 gives 0.5; y is negated in LandscapeRight. Left and right keys are
	    // read only when Buttons is on, and left wins over right.
	    if (!UserPrefs.Buttons) {
			Vector3 dir = Input.acceleration;
			if(Screen.orientation == ScreenOrientation.LandscapeRight) {
				dir.y = -dir.y;
			}
			tilt = Mathf.Min(1.0f, Mathf.Max(-1.0f, -dir.y * 5));
		} else if (Input.GetKey(KeyCode.LeftArrow) || leftKeyCode == 0) {
	        anyKeyPressed = true;
	        tilt = -1.0f;
	    } else if (Input.GetKey(KeyCode.RightArrow) || rightKeyCode == 0) {
			anyKeyPressed = true;
	        tilt = 1.0f;
	    }
		if (Input.GetKey(KeyCode.UpArrow) || jumpKeyCode == 0)  {
			anyKeyPressed = true;
	        jump = true;
	    }
    	if (Input.GetKey(KeyCode.Space) || throttleKeyCode == 0) {
			anyKeyPressed = true;
    	    throttle = true;
    	}
    	if (Input.GetKey("joystick button 0") || dragKeyCode == 0) {
			anyKeyPressed = true;
	        drag = true;
	    }
		
		if (Input.GetKey("joystick button 3")) {
    	    throttle = true;
		}
        
        var ui = Gui.instance.guiGame.ui;
        // Each touch casts a ray from the GUI camera, moved back 5 units so colliders just behind
        // the touch point are hit, up to 20 units. Only the first collider per touch counts, and
        // touches can add controls but never clear ones set above.
        foreach (var touch in Input.touches) {
            var ray = Gui.instance.guiCamera.ScreenPointToRay(touch.position);
            ray.origin = ray.origin - ray.direction.normalized*5;
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 20)) {
                if (hitInfo.collider == ui.throttleButton)
                    throttle = true;
                else if (hitInfo.collider == ui.dragButton)
                    drag = true;
                else if (hitInfo.collider == ui.jumpButton)
                    jump = true;
                else if (hitInfo.collider == ui.tiltLeftButton)
                    tilt = -1.0f;
                else if (hitInfo.collider == ui.tiltRightButton)
                    tilt = 1.0f;
            }
        }
        
        // Reset every frame so a released control stops acting. Drag with throttle gives throttle
        // 2, throttle alone gives 1, and drag alone leaves throttle 0 with drag on.
        bike.drag = false;
        bike.throttle = 0;
        if (jump)
        {
            rider.Jump();
        }
        if (drag) {
            bike.drag = true;
			if (throttle) {
				bike.throttle = 2;
			}
        } else if (throttle) {
            bike.throttle = 1;
        }
        // Written every frame, so tilt falls back to 0 when nothing is pressed.
        rider.tilt = tilt;

	    if (Time.frameCount%30 == 0) GC.Collect();
    }
	
	public void StartDistance() {
		print("Start distance");
		started = true;
	}
	
	public void MakeScreenshort () {
	}
	
	/// <summary>
	/// Stops the timer, reports score, time and both bonus counts to App, broadcasts "Finished",
	/// then destroys this object, whose OnDisable clears sharedController.
	/// </summary>
	public void FinishDistance() {
		Destroy(rider);
		bike.throttle = 0;
		started = false;
		App.SharedApp.FinishCurrentLevel(Points, distanceTime, bonusCount,
			distanceBonus);
		Messenger<Bike>.Invoke("Finished", bike);
		Destroy(gameObject);
	}
	
	public int Points {
		get {
			// After 10 seconds the score is floor(distance - time), never below 0, plus 25 per
			// bonus. For example, distance 120, time 30.4 and 2 bonuses give 89 + 50 = 139. Before
			// 10 seconds only the bonus points count.
			if (distanceTime > 10) return Mathf.Max(0, Mathf.FloorToInt(distance - distanceTime))+distanceBonus*25;
			return distanceBonus*25;
		}
	}

	public void Flip(int loops) {
		// Each loop takes 2 seconds off the timer while racing, so 3 loops remove 6 seconds.
		if (started) distanceTime -= loops*2;
	}
	
	public void OnBonus() {
		distanceBonus++;
	}
	
	/// <summary>
	/// Stops the timer and broadcasts "Fail" with the rider's root transform.
	/// </summary>
	public void Fall() {
		started = false;
		Messenger<Transform>.Invoke("Fail", rider.root.transform);
	}
	
	public void Exit() {
		Time.timeScale = 1;
		// Volume is restored to full only when effects are enabled.
		if (UserPrefs.Effects) AudioListener.volume = 1.0f;
		App.LoadMainMenu();
	}
	
	public void Restart() {
		Time.timeScale = 1;
		App.ReloadLevel();
		if (UserPrefs.Effects) AudioListener.volume = 1.0f;
	}
	
	public void Stop() {
		if (rider) rider.Fall();
	}

	/// <summary>
	/// Places the camera at once 3 units along the follow direction, looking at the bike and then
	/// turned 15 degrees about up, so the follow loop starts close to its target.
	/// </summary>
	void installCamera() {
		Vector3 offset = new Vector3(5, 1, 0).normalized;
		Quaternion rot = Quaternion.AngleAxis(15, Vector3.up);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
        Transform target = bike.transform;
        if (cameraTransform && target && bike){
            Vector3 lookPoint = target.position;
            Vector3 newPos = target.position + offset*3;

			cameraTransform.position = newPos;
		
	        Quaternion newRot = Quaternion.LookRotation(lookPoint - cameraTransform.position) * rot;
    	    cameraTransform.rotation = newRot;
    	}
	}

	/// <summary>
	/// Each physics step the camera distance eases from 4.5 toward 4.5 to 7 by bike speed; Lerp
	/// clamps its factor, so 5 m/s gives 5.75 and 10 m/s or more gives 7. x follows directly while
	/// y and z lerp with agility factors 5 and 12. The loop ends once the camera, bike transform or
	/// bike is destroyed.
	/// </summary>
	IEnumerator updateCamera() {
		installCamera();
		Vector3 offset = new Vector3(5, 1, 0).normalized;
		Quaternion rot = Quaternion.AngleAxis(15, Vector3.up);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
        Rigidbody bikeBody = bike.rigidbody;
        Transform target = bike.transform;
        float distance = 4.5f;
        float distanceSpeed = 0;
	    while(cameraTransform && target && bike) {
            Vector3 lookPoint = target.position;
            float normalizedSpeed = Mathf.Min(bikeBody.velocity.magnitude*0.1f, 2);
            float targetDistance = Mathf.Lerp(4.5f, 7, normalizedSpeed);
            distance = Mathf.SmoothDamp(distance, targetDistance, ref distanceSpeed, 1);
			Vector3 newPos = target.position + offset*distance;
			newPos.z = Mathf.Lerp(cameraTransform.position.z, newPos.z, Time.fixedDeltaTime*cameraAgilty*12);
			newPos.y = Mathf.Lerp(cameraTransform.position.y, newPos.y, Time.fixedDeltaTime*cameraAgilty*5);

			cameraTransform.position = newPos;
		
	        Quaternion newRot = Quaternion.LookRotation(lookPoint - cameraTransform.position) * rot;
    	    cameraTransform.rotation = newRot;
    	    
    	    
			yield return new WaitForFixedUpdate();
		}
	}
	
	
	/// <summary>
	/// Runs only when a checkpoint exists for the loaded level index. It restores the bike body's
	/// pose and velocities, gives every child rigidbody the saved velocity, restores timer and
	/// bonuses and starts the timer.
	/// </summary>
	IEnumerator checkpointRestore() {
		if (checkpointInfo!=null && Application.loadedLevel == checkpointInfo.level) {
			print ("Restore checkpoint");
			
			Rigidbody body = bike.rigidbody;
			body.transform.position = checkpointInfo.position;
			body.transform.rotation = checkpointInfo.rotation;
			body.velocity = checkpointInfo.velocity;
			body.angularVelocity = checkpointInfo.angularVelocity;
			
			distanceTime = checkpointInfo.time;
			distanceBonus = checkpointInfo.bonus;
			foreach(Rigidbody rb in bike.GetComponentsInChildren<Rigidbody>()) {
				rb.velocity = checkpointInfo.velocity;
			}
			
			started = true;

			// Time is frozen and then lerped toward 1.1 by real seconds per frame, since scaled
			// time is stopped. Aiming past 1 lets the loop end; with 0.05 s frames the first step
			// reaches 0.055. The scale is then set to exactly 1.
			Time.timeScale = 0;
			float prevTime = Time.realtimeSinceStartup;
			while(Time.timeScale < 1) {
				Time.timeScale = Mathf.Lerp(Time.timeScale, 1.1f, Time.realtimeSinceStartup-prevTime);
				prevTime = Time.realtimeSinceStartup;
				yield return new WaitForEndOfFrame();
			}
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// Overwrites any earlier checkpoint with the bike body's current state, the timer, the bonuses
	/// and the checkpoint object's name.
	/// </summary>
	public void CheckpointSave(Checkpoint checkpoint) {
		Rigidbody body = bike.rigidbody;
		checkpointInfo = new CheckpointInfo{
			level = Application.loadedLevel,
			position = body.transform.position,
			rotation = body.transform.rotation,
			velocity = body.velocity,
			angularVelocity = body.angularVelocity,
			time = distanceTime,
			bonus = distanceBonus,
			checkpointName = checkpoint.gameObject.name,
		};
		print ("Save checkpoint");
	}
}
