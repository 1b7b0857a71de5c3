/*
 * Runs one match of a ball-throwing game in three modes picked by Global.CURRENT_MODE: a timed
 * mode, an overs-based fielding mode and a run-out mode. Start resets shared state and stages the
 * first ball. Update turns a swipe into a throw through doAction, which pushes the ball's
 * rigidbody and then queues delayed downward and sideways pushes through AddSwingEffect and
 * effect. Hits and misses arrive as Global.isout and Global.ismiss; Update scores them and hands
 * off to reset, which spawns the next ball three seconds later. OnGUI draws every screen, runs the
 * clock and over counting, and ends the game, while replay_func re-throws the last ball from
 * recorded values.
 */
using UnityEngine;
using System.Collections;
using System;


[Serializable]
public class GameController : MonoBehaviour {
	/// <summary>
	/// startPos and endPos are the screen positions where a swipe began and ended, and force is
	/// their difference. The rep_ fields hold a copy of the last valid throw for replay_func.
	/// </summary>
	private Vector2 startPos, endPos, force, rep_force;
	private Vector3 rep_ballloc;
	/// <summary>
	/// Ground positions where a ball can spawn, or where the run-out ball heads. All of them share
	/// the ground height -40.95, and the run-out staging overwrites the first ten or twelve
	/// entries.
	/// </summary>
	private Vector3[] points = new Vector3[15];
	public GameObject ball;
	private GameObject tempBall;
	public GameObject wicket;
	private GameObject tempWicket;
	private bool out_popup;
	private bool miss_popup;
	public GameObject clock;
	private GameObject temp_second_wicket;
	/// <summary>
	/// These are static so other scripts can read them. Because statics keep their values across
	/// scene reloads, Start clears them again on every restart.
	/// </summary>
	public static bool isreplay = false;
	public static bool isGameOver = false;
	public static bool isGamePaused = false;
	/// <summary>
	/// While true, swipes are ignored. A throw sets it, the pause, game-over and replay screens
	/// force it on every GUI pass, and reset or the end of run-out staging clears it.
	/// </summary>
	public static bool flick = false;
	/// <summary>
	/// Holds the value flick had before pausing, so Resume can put it back after OnGUI has forced
	/// flick to true.
	/// </summary>
	private bool paused_flick = false;
	public static int score = 0;
	private bool ishattrick = false;
	private bool hattrick_done = false;
	private bool over_change = false;
	private bool replay_btn = false;
	private bool replay_screen = false;
	/// <summary>
	/// Run-out mode only: true while the rolling ball is waiting for the player's tap. run_out
	/// guards against counting the same missed ball twice.
	/// </summary>
	private bool stop = false;
	private bool run_out = false;
	/// <summary>
	/// isstb and isttb choose which of the two prompt textures, stb or ttb, the run-out HUD shows.
	/// </summary>
	private bool isstb = false;
	private bool isttb = false;
	/// <summary>
	/// ready turns on the start text. playing enables Update and the HUD and hides the start text.
	/// </summary>
	private bool playing = false;
	private bool ready = false;
	public GUIStyle labelStyle;
	public GUIStyle valstyle;
	public GUIStyle pause;
	public GUIStyle replay;
	public GUIStyle mainmenu;
	public GUIStyle resume;
	public GUIStyle restart;
	public GUIStyle gm_text;
	public GUIStyle over_change_text;
	public GUIStyle cam_left;
	public GUIStyle cam_rite;
	public GUIStyle cam_top;
	public GUIStyle distance_text;
	private int btc_high;
	private int field_high;
	private int runout_high;
	private int high;
	private int swingType, rep_swingType;
	/// <summary>
	/// Seconds left in the timed mode. Each clock pickup adds 10.
	/// </summary>
	private float rem_time= 90f;
	private int clock_show = 0;
	/// <summary>
	/// Counts wickets taken in a row. Any miss resets it, and it wraps back to 0 after the third
	/// wicket.
	/// </summary>
	private int out_count = 0;
	/// <summary>
	/// Counts balls finished outside replays. ball_num/5 gives the completed overs, and ball_num%5
	/// gives the slot in balls for the current over.
	/// </summary>
	private int ball_num = 0;
	private int pre_over = 1;
	/// <summary>
	/// Result of each ball in the current over: 0 means not yet bowled, 1 a miss, 2 a wicket.
	/// </summary>
	private int[] balls = new int[5];
	/// <summary>
	/// Number of misses in the over that just ended. It is filled only at the over change in OnGUI.
	/// </summary>
	private int count = 0;
	/// <summary>
	/// Number of clock pickups, used for the total time on the game-over screen.
	/// </summary>
	private int total_time = 0;
	private int total_kicks = 0;
	private int success = 0;
	private int misses = 0;
	private int camview = 0;
	/// <summary>
	/// The last countdown second whose sound was played, so each second's sound plays once even
	/// though OnGUI runs several times a frame.
	/// </summary>
	private int cd_num = 0;
	private int comm_num = 0;
	private float swingFactor, rep_swingFactor;
	private int point_num = 0;
	/// <summary>
	/// Distance from ball to wicket in world units divided by 40, shown with an "m" suffix.
	/// </summary>
	private float distance = 0;
	private float native_width, native_height;
	private float pop_width, pop_height, pop_progress;
	private float over_variable, over_progress;
	private float hat_width, hat_height, hat_progress;
	/// <summary>
	/// Seconds the run-out player has to throw after tapping the ball. It is reset to 3 after a
	/// throw or a timeout.
	/// </summary>
	public float myTimer = 3f;
	public Texture misspop;
	public Texture outpop;
	public Texture score_bg;
	public Texture gamepaused;
	public Texture gameover;
	public Texture left;
	public Texture rite;
	public Texture distance_bg;
	public Texture on_hattrick;
	public Texture hattrick_true;
	public Texture replay_large;
	public Texture replay_small;
	public Texture rball;
	public Texture wball;
	public Texture eball;
	public Texture summary;
	public Texture dark;
	public Texture stb;
	public Texture ttb;
	public Texture start_text;
	public Texture over_ch;
	public Texture ins;
	public AudioClip normal_crowd;
	public AudioClip miss_crowd;
	public AudioClip out_crowd;
	public AudioClip go_crowd;
	public AudioClip shot_play;
	public AudioClip out_wickets;
	public AudioClip ball_throw;
	public AudioClip click_sound;
	public AudioClip[] countDownSounds;
	public AudioClip[] shot_comm;
	public AudioClip[] out_comm;
	public AudioClip[] miss_comm;
	public AudioClip bg_music;
	private bool isload=false;
	public Texture loadingbg;

	/// <summary>
	/// Runs as a coroutine. It resets all state, waits 2.5 s in total before enabling play, then
	/// stages the first ball for the current mode and computes its distance.
	/// </summary>
	public IEnumerator Start(){
		AdsManager.ShowBanner();
		// Time.timeScale is global and survives a scene load, so a restart from the paused or
		// game-over screen, where it is 0, must set it back to 1.
		Time.timeScale = 1;
		// A stored value of 0 turns the looping crowd sound on. The "sound" preference follows the
		// same rule for one-shot sounds throughout.
		if(PlayerPrefs.GetInt("music")==0){
			audio.loop = true;
			audio.clip = normal_crowd;
			audio.Play();
		}
		native_width = 1280;
		native_height = 800;
		isGamePaused = false;
		isGameOver = false;
		isreplay = false;
		ishattrick = false;
		hattrick_done = false;
		over_change = false;
		flick = false;
		replay_btn = false;
		replay_screen = false;
		stop = false;
		run_out= false;
		Global.isout = false;
		Global.ismiss = false;
		isstb = false;
		isttb = false;
		playing = false;
		ready = false;
		score = 0;
		ball_num = 0;
		pre_over = 1;
		count = 0;
		total_time = 0;
		total_kicks = 0;
		success = 0;
		misses = 0;
		Global.out_count = 0;
		Global.miss_count = 0;
		// The start text shows from 1 s to 2.5 s after Start. Input and the HUD begin only once
		// playing is set.
		yield return new WaitForSeconds(1f);
		ready = true;
		yield return new WaitForSeconds(1.5f);
		playing = true;
		// The integer Random.Range excludes its upper bound, so swingType is 0 or 1. The float
		// overload includes it, so swingFactor lies between 0 and 2.01.
		swingType = UnityEngine.Random.Range(0,2);
		swingFactor = UnityEngine.Random.Range(0f,2.01f);
		points[0] = new Vector3 (-300, -40.95f, -1375);
		points[1] = new Vector3 (300, -40.95f, -1375);
		points[2] = new Vector3 (-225, -40.95f, -1025);
		points[3] = new Vector3 (225, -40.95f, -1025);
		points[4] = new Vector3 (-175, -40.95f, -1150);
		points[5] = new Vector3 (175, -40.95f, -1150);
		points[6] = new Vector3 (-200, -40.95f, -1350);
		points[7] = new Vector3 (200, -40.95f, -1350);
		points[8] = new Vector3 (-275, -40.95f, -1475);
		points[9] = new Vector3 (275, -40.95f, -1475);
		points[10] = new Vector3 (-325, -40.95f, -1200);
		points[11] = new Vector3 (325, -40.95f, -1200);
		points[12] = new Vector3 (-325, -40.95f, -1500);
		points[13] = new Vector3 (325, -40.95f, -1500);
		points[14] = new Vector3 (0, -40.95f, -1400);
		// In the timed and fielding modes the first ball and wicket sit where the prefabs place
		// them. Later balls are spawned at points by reset.
		if(Global.CURRENT_MODE=="BeatTheClockMode"){
			tempBall = Instantiate (ball) as GameObject;
			tempWicket = Instantiate (wicket) as GameObject;
			clock_show = UnityEngine.Random.Range(0,3);
			// Range(0,3) gives 0, 1 or 2, so the clock pickup appears on about one ball in three.
			if(clock_show == 0)
				clock.SetActive(true);
			btc_high = PlayerPrefs.GetInt("btc_high");
		}else if(Global.CURRENT_MODE=="FieldingMode"){
			tempBall = Instantiate (ball) as GameObject;
			tempWicket = Instantiate (wicket) as GameObject;
			field_high = PlayerPrefs.GetInt("field_high");
			balls[0] = 0;
			balls[1] = 0;
			balls[2] = 0;
			balls[3] = 0;
			balls[4] = 0;
		}else if(Global.CURRENT_MODE=="RunoutMode") {
			runout_high = PlayerPrefs.GetInt("runout_high");
			balls[0] = 0;
			balls[1] = 0;
			balls[2] = 0;
			balls[3] = 0;
			balls[4] = 0;
			// During the scripted shot isreplay hides the HUD and stops Update from scoring an
			// out. It is cleared at the end of staging.
			isreplay = true;
			int shot = UnityEngine.Random.Range(0,2);
			tempBall = Instantiate(ball,new Vector3 (0f, 35f, -839f),Quaternion.identity) as GameObject;
			tempWicket = Instantiate (wicket) as GameObject;
			temp_second_wicket = Instantiate(wicket,new Vector3 (-10.5f, 15.82f, -939.7f),Quaternion.identity) as GameObject;
			if(shot==0){
				// This range matches the array as rewritten below: indices 5–9 hold positive x,
				// which agrees with shot 0 pushing the ball toward +x. The other shot uses indices
				// 0–4 on the negative side.
				point_num = UnityEngine.Random.Range(5,10);
				iTween.MoveTo(gameObject,iTween.Hash("x",-215f, "y",75f, "z",-308f, "time",1f));
				iTween.RotateTo(gameObject,iTween.Hash("x",8f, "y",145f, "z",0f, "time",1f));
			}else{
				point_num = UnityEngine.Random.Range(0,5);
				iTween.MoveTo(gameObject,iTween.Hash("x",215f, "y",75f, "z",-308f, "time",1f));
				iTween.RotateTo(gameObject,iTween.Hash("x",8f, "y",220f, "z",0f, "time",1f));
			}
			yield return new WaitForSeconds(0.5f);
			// The ball is first pushed forward and down, then stopped dead one second later, and
			// only then struck sideways, which gives the scripted shot.
			tempBall.rigidbody.AddForce(0f,-20000f,80000f);
			yield return new WaitForSeconds(1f);
			tempBall.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			tempBall.rigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
			if(PlayerPrefs.GetInt("sound")==0) {
				comm_num = UnityEngine.Random.Range(0,3);
 				audio.PlayOneShot(shot_comm[comm_num]);
				audio.PlayOneShot(shot_play);
			}
			if(shot==0)
				tempBall.rigidbody.AddForce(80000f,0f,-60000f);
			else
				tempBall.rigidbody.AddForce(-80000f,0f,-60000f);
			// Only the first ten entries are rewritten. Entries 10–14 keep their earlier values
			// but are not picked here.
			points[0] = new Vector3 (-300, -40.95f, -1375);
			points[1] = new Vector3 (-200, -40.95f, -1350);
			points[2] = new Vector3 (-275, -40.95f, -1475);
			points[3] = new Vector3 (-325, -40.95f, -1200);
			points[4] = new Vector3 (-325, -40.95f, -1500);
			points[5] = new Vector3 (300, -40.95f, -1375);
			points[6] = new Vector3 (200, -40.95f, -1350);
			points[7] = new Vector3 (275, -40.95f, -1475);
			points[8] = new Vector3 (325, -40.95f, -1200);
			points[9] = new Vector3 (325, -40.95f, -1500);
			yield return new WaitForSeconds(0.8f);
			// The struck ball is swapped for a fresh one on the ground at z -527. From there
			// iTween drives it, not physics.
			Destroy(tempBall);
			tempBall = Instantiate (ball,new Vector3 (0f, -40.95f, -527f),Quaternion.identity) as GameObject;
			distance = (tempWicket.transform.position - tempBall.transform.position).magnitude/40f;
			// A time of 0 snaps the camera to a spot 150 units nearer than the target and 15 up,
			// looking straight down the field.
			iTween.MoveTo (gameObject, iTween.Hash ("x",points[point_num].x, "y",15, "z",points[point_num].z-150, "time",0f));
			iTween.RotateTo(gameObject,iTween.Hash("x",5f, "y",0f, "z",0f, "time",0f));
			iTween.RotateTo(tempBall,iTween.Hash("x",1000f, "y",1000f, "z",1000f, "time",10f));
			// The ball rolls over 10 s to a point 70 units past the target on the shot's side and
			// 200 units farther in z, so it crosses the target's z partway through.
			if(shot==0)
				iTween.MoveTo (tempBall, iTween.Hash ("x",points[point_num].x+70, "y",-40.95f, "z",points[point_num].z-200, "time",10f));
			else
				iTween.MoveTo (tempBall, iTween.Hash ("x",points[point_num].x-70, "y",-40.95f, "z",points[point_num].z-200, "time",10f));
			// Waits longer for deeper targets. For example, z -1375 gives 1.375 + 0.5 = 1.875 s
			// before the tap is enabled.
			yield return new WaitForSeconds(points[point_num].z/-1000 + 0.5f);
			// From here Update's crossing check can register a miss, and a tap freezes the ball.
			stop = true;
			isreplay = false;
			flick = false;
			isstb = true;
		}
		
		// Runs for every mode. In run-out mode it measures from the ground ball created above.
		distance = (tempWicket.transform.position - tempBall.transform.position).magnitude/40f;
	}

	/// <summary>
	/// Does nothing until playing is set. Each frame it checks the run-out miss condition, scores
	/// raised hit or miss flags, reads pause and swipe input, and runs the run-out throw timer.
	/// </summary>
	public void Update(){
		if(playing) {
			// The ball moves toward more negative z, so being below the target's z means it has
			// rolled past untouched. For example, a target at -1375 is passed on the way to -1575.
			// run_out keeps this from firing again.
			if(tempBall.transform.position.z<points[point_num].z && stop && !run_out) {
				run_out = true;
				Global.ismiss = true;
				// Raising Global.ismiss routes this through the same miss handling below in the
				// same frame. Setting flick blocks any throw of the passed ball.
				flick = true;
				stop = false;
				isstb = false;
				isttb = false;
			}
			if(Global.isout==true) {
				Global.isout = false;
				// reset is started for every out, including those in a replay. Only non-replay
				// outs change the score, streak and indicators.
				StartCoroutine(reset());
				if(!isreplay) {
					if(PlayerPrefs.GetInt("sound")==0) {
						audio.PlayOneShot(out_wickets);
						comm_num = UnityEngine.Random.Range(0,6);
						audio.PlayOneShot(out_crowd);
						audio.PlayOneShot(out_comm[comm_num]);
					}
					out_popup = true;
					score = score + 10;
					out_count += 1;
					success+=1;
					// The second wicket in a row shows the hat-trick marker. The third adds a
					// 100-point bonus on top of the 10 and restarts the streak. For example, three
					// straight wickets give 10 + 10 + 110 = 130 points.
					if(out_count == 2)
						ishattrick = true;
					else if(out_count==3) {
						out_count = 0;
						ishattrick = false;
						hattrick_done = true;
						score = score + 100;
					}
					// The timed mode does not mark wickets in balls, while a miss below marks its
					// slot in every mode.
					if(Global.CURRENT_MODE=="FieldingMode" || Global.CURRENT_MODE=="RunoutMode")
						balls[ball_num%5] = 2;
				}
			}
			if(Global.ismiss==true) {
				Global.ismiss = false;
				StartCoroutine(reset());
				if(PlayerPrefs.GetInt("sound")==0 &&  !isreplay) {
					audio.PlayOneShot(miss_crowd);
					comm_num = UnityEngine.Random.Range(0,3);
					audio.PlayOneShot(miss_comm[comm_num]);
				}
				if(!isreplay) {
					miss_popup = true;
					out_count = 0;
					ishattrick = false;
					misses+=1;
					balls[ball_num%5] = 1;
				}
			}
			if(Application.platform == RuntimePlatform.Android) {
				if (Input.GetKeyDown (KeyCode.Escape)) {
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					// paused_flick is saved only when not already paused. OnGUI forces flick to
					// true while paused, so a second back press would otherwise save true and lock
					// input after Resume.
					if(!isGameOver){
						if(!isGamePaused)
							paused_flick = flick;
						isGamePaused = true;
						Time.timeScale = 0;
					}
				}
			}
			if(Application.isEditor) {
				if (Input.GetMouseButtonDown (0)) {
					startPos = Input.mousePosition;
					// In run-out mode, pressing while the ball waits freezes it. A zero-time
					// iTween move to its own position and a zero-time rotation stop the roll, and
					// the prompt switches and the 3 s throw timer starts.
					if(Global.CURRENT_MODE=="RunoutMode" && stop) {
						isttb = true;
						isstb = false;
						stop = false;
						iTween.MoveTo (tempBall, tempBall.transform.position, 0);
						iTween.RotateTo(tempBall,iTween.Hash("x",0f,"y",0f, "z",0f, "time",0f));
						distance = (tempWicket.transform.position - tempBall.transform.position).magnitude/40f;
					}
				}
				if (Input.GetMouseButtonUp (0)) {
					endPos = Input.mousePosition;
					StartCoroutine(doAction());
				}
			}
			// Only the first touch is read. A swipe is complete when it ends, and doAction decides
			// whether it counts as a throw.
			if(Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				TouchPhase phase = Input.GetTouch(0).phase;
				if(phase == TouchPhase.Began) {
					startPos = touch.position;
					if(Global.CURRENT_MODE=="RunoutMode" && stop) {
						isttb = true;
						isstb = false;
						stop = false;
						iTween.MoveTo (tempBall, tempBall.transform.position, 0);
						iTween.RotateTo(tempBall,iTween.Hash("x",0f,"y",0f, "z",0f, "time",0f));
						distance = (tempWicket.transform.position - tempBall.transform.position).magnitude/40f;
					}
				}
				if(phase == TouchPhase.Ended) {
					endPos = touch.position;
					StartCoroutine(doAction());
				}
			}
			// Counts down only after the tap and before a throw. It uses Time.deltaTime, so it
			// stops while paused. When the timer runs out, the ball counts as a miss, just as if
			// it had rolled past.
			if(isttb && !isstb && !stop && Global.CURRENT_MODE=="RunoutMode") {
				if(myTimer>0)
					myTimer -= Time.deltaTime;
				if(myTimer<=0){
					myTimer = 3f;
					run_out = true;
					Global.ismiss = true;
					flick = true;
					stop = false;
					isstb = false;
					isttb = false;
				}
			}
		}
	}
	/// <summary>
	/// Throws using whatever startPos and endPos were last stored.
	/// </summary>
	public void OnTouchEnd(){
		StartCoroutine(doAction());
	}
	/// <summary>
	/// Turns the last swipe into a throw. The swipe must be longer than 50 pixels and point upward,
	/// and no throw may be in progress. The method records the inputs for replay, applies one main
	/// impulse and nine timed sideways pushes, and then steers the camera after the ball.
	/// </summary>
	private IEnumerator doAction(){
		force = endPos - startPos;
		if(force.magnitude > 50 && force.y > 0 && !flick) {
			rep_ballloc = tempBall.transform.position;
			rep_force = force;
			rep_swingFactor = swingFactor;
			rep_swingType = swingType;
			// Setting these preferences to 1 hides the instruction overlay that OnGUI draws until
			// the first valid throw.
			if(Global.CURRENT_MODE=="BeatTheClockMode")
				PlayerPrefs.SetInt("f_btc",1);
			else if(Global.CURRENT_MODE=="FieldingMode")
				PlayerPrefs.SetInt("f_fm",1);
			flick = true;
			replay_btn = false;
			isttb = false;
			total_kicks+=1;
			myTimer = 3f;
			// Clamping limits the swipe to 0..100 upward and -150..150 sideways, in pixels, before
			// it is turned into force.
			force.y = Mathf.Clamp(force.y, 0, 100f);
			force.x = Mathf.Clamp(force.x, -150f, 150);
			if(PlayerPrefs.GetInt("sound")==0)
				audio.PlayOneShot(ball_throw);
			// When the swipe points away from the ball's side, the ball's x is subtracted, so the
			// push aims back toward the centre. For example, ball x -300 with swipe x +100 gives
			// (100 + 300) * 100 = 40000. The z push is -100*z, so deeper balls are thrown harder:
			// z -1375 gives 137500.
			if((force.x < 0 && tempBall.transform.position.x < 0) || (force.x > 0 && tempBall.transform.position.x > 0))
				tempBall.rigidbody.AddForce((force.x+tempBall.transform.position.x)*100, (force.y + tempBall.transform.position.z)*20, -100*tempBall.transform.position.z);
			else
				tempBall.rigidbody.AddForce((force.x-tempBall.transform.position.x)*100, (force.y + tempBall.transform.position.z)*20, -100*tempBall.transform.position.z);
			// Two downward pushes at 0.3 s and 0.4 s bring the ball down. The nine sideways pushes
			// grow with swingFactor; for example, 1.5 gives 150 at 0.1 s and 825 at 0.4 s.
			StartCoroutine(AddSwingEffect(0.3f, 500));
			StartCoroutine(AddSwingEffect(0.4f, 700));
			StartCoroutine(effect(0.1f, (int)(swingFactor*100)));
			StartCoroutine(effect(0.2f, (int)(swingFactor*150)));
			StartCoroutine(effect(0.22f, (int)(swingFactor*200)));
			StartCoroutine(effect(0.25f, (int)(swingFactor*250)));
			StartCoroutine(effect(0.3f, (int)(swingFactor*350)));
			StartCoroutine(effect(0.31f, (int)(swingFactor*400)));
			StartCoroutine(effect(0.33f, (int)(swingFactor*450)));
			StartCoroutine(effect(0.37f, (int)(swingFactor*500)));
			StartCoroutine(effect(0.4f, (int)(swingFactor*550)));
			// The camera is pointed at the ball's x three times, at 0.5, 0.7 and 0.9 s, to follow
			// its flight.
			yield return new WaitForSeconds (0.5f);
			cammove(tempBall.transform.position.x);
			yield return new WaitForSeconds(0.2f);
			cammove(tempBall.transform.position.x);
			yield return new WaitForSeconds(0.2f);
			cammove(tempBall.transform.position.x);
		}
	}
	
	public IEnumerator AddSwingEffect(float delayFactor, int forceFactor) {
		yield return new WaitForSeconds(delayFactor);
		tempBall.rigidbody.AddForce(Vector3.down*forceFactor);
	}

	/// <summary>
	/// Reads swingType when it fires, not when it is started, so the swing direction depends on the
	/// value at that moment. replay_func therefore restores swingType before starting these pushes.
	/// </summary>
	public IEnumerator effect(float delayFactor, int forceFactor) {
		yield return new WaitForSeconds(delayFactor);
		if(swingType==0)
			tempBall.rigidbody.AddForce(Vector3.left*forceFactor);
		else
			tempBall.rigidbody.AddForce(Vector3.right*forceFactor);
	}
	
	/// <summary>
	/// Moves the camera along x to val and to z -775 over 10 s, keeping its height.
	/// </summary>
	public void cammove(float val) {
		iTween.MoveTo(gameObject, iTween.Hash("x",val, "z",-775f, "time",10f));
	}

	/// <summary>
	/// Replays the last valid throw. It restores the recorded swing, moves the current ball to
	/// where the throw started, places the camera for the chosen view, waits 2 s, applies the same
	/// forces as doAction, and then moves the camera after the ball.
	/// </summary>
	public IEnumerator replay_func() {
		// This local copy of the recorded swipe hides the field force. The clamps below leave the
		// recorded value untouched, so another replay starts from the same input.
		Vector2 force = rep_force;
		swingFactor = rep_swingFactor;
		swingType = rep_swingType;
		tempBall.transform.position = rep_ballloc;
		clock.SetActive(false);
		// Repeats doAction's validity test without the flick check, because flick is forced true
		// while the replay screen is up.
		if(force.magnitude > 50 && force.y > 0) {
			// camview 0 views from the left, 1 from above and behind, and 2 from the right,
			// matching the three replay-screen buttons.
			if(camview == 0) {
				transform.rotation = Quaternion.Euler(new Vector3(5, 65, 0));
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),2f);
			}else if(camview == 1) {	
				transform.rotation = Quaternion.Euler(new Vector3(22, 0, 0));
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x, 70f,tempBall.transform.position.z - 150),2f);
			} else if(camview == 2) {
				transform.rotation = Quaternion.Euler(new Vector3(5, -65, 0));
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 300, -2f,tempBall.transform.position.z),2f);
			}
			yield return new WaitForSeconds(2f);
			force.y = Mathf.Clamp(force.y, 0, 100f);
			force.x = Mathf.Clamp(force.x, -150f, 150f);
			
			if((force.x < 0 && tempBall.transform.position.x < 0) || (force.x > 0 && tempBall.transform.position.x > 0))
				tempBall.rigidbody.AddForce((force.x+tempBall.transform.position.x)*100, (force.y + tempBall.transform.position.z)*20, -100*tempBall.transform.position.z);
			else
				tempBall.rigidbody.AddForce((force.x-tempBall.transform.position.x)*100, (force.y + tempBall.transform.position.z)*20, -100*tempBall.transform.position.z);
			StartCoroutine(AddSwingEffect(0.3f, 500));
			StartCoroutine(AddSwingEffect(0.4f, 700));
			StartCoroutine(effect(0.1f, (int)(swingFactor*100)));
			StartCoroutine(effect(0.2f, (int)(swingFactor*150)));
			StartCoroutine(effect(0.22f, (int)(swingFactor*200)));
			StartCoroutine(effect(0.25f, (int)(swingFactor*250)));
			StartCoroutine(effect(0.3f, (int)(swingFactor*350)));
			StartCoroutine(effect(0.31f, (int)(swingFactor*400)));
			StartCoroutine(effect(0.33f, (int)(swingFactor*450)));
			StartCoroutine(effect(0.37f, (int)(swingFactor*500)));
			StartCoroutine(effect(0.4f, (int)(swingFactor*550)));
			// Each view re-aims the camera several times at the ball's new position while it
			// flies, with its own spacing and offsets.
			if(camview == 0){
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),6f);
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x - 300, -2f,tempBall.transform.position.z),5f);
			}else if(camview == 1){
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x , 60f,tempBall.transform.position.z - 80),6f);
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x , 50f,tempBall.transform.position.z - 60),5f);
				yield return new WaitForSeconds(0.4f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x , 40f,tempBall.transform.position.z - 40),4f);
			} else if(camview == 2){
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 300, -2f,tempBall.transform.position.z),6f);
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 300, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 290, -2f,tempBall.transform.position.z),5f);
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo (gameObject, new Vector3(tempBall.transform.position.x + 280, -2f,tempBall.transform.position.z),5f);
			}
		}
	}


	/// <summary>
	/// Starts after each out or miss. It waits 3 s while the popup shows, counts the ball unless it
	/// was a replay, clears popups, draws a new swing, then destroys the ball and wicket and stages
	/// the next ball for the mode.
	/// </summary>
	public IEnumerator reset() {
		yield return new WaitForSeconds(3f);
		// Replayed balls are not counted, so a replay never advances the over.
		if(!isreplay)
			ball_num ++;
		out_popup = false;
		miss_popup = false;
		hattrick_done = false;
		replay_btn = true;
		// Ends a replay and restores the normal camera tilt.
		if(isreplay) {
			isreplay = false;
			gameObject.transform.rotation = Quaternion.Euler(new Vector3(5, 0, 0));
		}
		pop_progress = 0;		
		hat_progress = 0;
		Global.out_count = 0;
		Global.miss_count = 0;
		Destroy(tempBall);
		Destroy(tempWicket);
		swingType = UnityEngine.Random.Range(0,2);
		swingFactor = UnityEngine.Random.Range(0f,2.01f);
		// Run-out mode repeats the scripted shot from Start with six targets per side. Indices
		// 6–11 are the positive-x entries after the rewrite below, and 0–5 the negative ones.
		if(Global.CURRENT_MODE == "RunoutMode") {
			run_out = false;
			isreplay = true;
			int shot = UnityEngine.Random.Range(0,2);
			Destroy(temp_second_wicket);
			tempBall = Instantiate(ball,new Vector3 (0f, 35f, -839f),Quaternion.identity) as GameObject;
			tempWicket = Instantiate (wicket) as GameObject;
			temp_second_wicket = Instantiate(wicket,new Vector3 (-10.5f, 15.82f, -939.7f),Quaternion.identity) as GameObject;
			if(shot==0) {
				point_num = UnityEngine.Random.Range(6,12);
				iTween.MoveTo(gameObject,iTween.Hash("x",-215f, "y",75f, "z",-308f, "time",1f));
				iTween.RotateTo(gameObject,iTween.Hash("x",8f, "y",145f, "z",0f, "time",1f));
			}else{
				point_num = UnityEngine.Random.Range(0,6);
				iTween.MoveTo(gameObject,iTween.Hash("x",215f, "y",75f, "z",-308f, "time",1f));
				iTween.RotateTo(gameObject,iTween.Hash("x",8f, "y",220f, "z",0f, "time",1f));
			}
			Debug.Log(point_num);
			yield return new WaitForSeconds(0.5f);
			tempBall.rigidbody.AddForce(0f,-20000f,80000f);
			yield return new WaitForSeconds(1f);
			tempBall.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			tempBall.rigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
			if(PlayerPrefs.GetInt("sound")==0) {
				comm_num = UnityEngine.Random.Range(0,3);
				audio.PlayOneShot(shot_comm[comm_num]);
				audio.PlayOneShot(shot_play);
			}
			if(shot==0)
				tempBall.rigidbody.AddForce(80000f,0f,-60000f);
			else
				tempBall.rigidbody.AddForce(-80000f,0f,-60000f);
			points[0] = new Vector3 (-300, -40.95f, -1375);
			points[1] = new Vector3 (-200, -40.95f, -1350);
			points[2] = new Vector3 (-275, -40.95f, -1475);
			points[3] = new Vector3 (-325, -40.95f, -1200);
			points[4] = new Vector3 (-325, -40.95f, -1500);
			points[5] = new Vector3 (-150, -40.95f, -1500);
			points[6] = new Vector3 (300, -40.95f, -1375);
			points[7] = new Vector3 (200, -40.95f, -1350);
			points[8] = new Vector3 (275, -40.95f, -1475);
			points[9] = new Vector3 (325, -40.95f, -1200);
			points[10] = new Vector3 (325, -40.95f, -1500);
			points[11] = new Vector3 (150, -40.95f, -1500);
			yield return new WaitForSeconds(0.8f);
			Destroy(tempBall);
			tempBall = Instantiate (ball,new Vector3 (0f, -40.95f, -527f),Quaternion.identity) as GameObject;
			distance = (tempWicket.transform.position - tempBall.transform.position).magnitude/40f;
			iTween.MoveTo (gameObject, iTween.Hash ("x",points[point_num].x, "y",15, "z",points[point_num].z-150, "time",0f));
			iTween.RotateTo(gameObject,iTween.Hash("x",5f, "y",0f, "z",0f, "time",0f));
			iTween.RotateTo(tempBall,iTween.Hash("x",1000f, "y",1000f, "z",1000f, "time",10f));
			if(shot==0)
				iTween.MoveTo (tempBall, iTween.Hash ("x",points[point_num].x+70, "y",-40.95f, "z",points[point_num].z-200, "time",10f));
			else
				iTween.MoveTo (tempBall, iTween.Hash ("x",points[point_num].x-70, "y",-40.95f, "z",points[point_num].z-200, "time",10f));
			yield return new WaitForSeconds(points[point_num].z/-1000 + 0.5f);
			stop = true;
			isreplay = false;
			flick = false;
			isstb = true;
		}else {
			flick = false;
			point_num = UnityEngine.Random.Range(0,15);
			tempBall = Instantiate (ball,points[point_num],Quaternion.identity) as GameObject;
			tempWicket = Instantiate (wicket) as GameObject;
			distance = (tempWicket.transform.position - tempBall.transform.position).magnitude/40f;
			iTween.MoveTo(gameObject,iTween.Hash("x",points[point_num].x, "y",15, "z",points[point_num].z-150, "time",1f));
			// The clock pickup is shown with a one-in-three chance and hidden otherwise.
			if(Global.CURRENT_MODE=="BeatTheClockMode") {
				clock_show = UnityEngine.Random.Range(0,3);
				if(clock_show == 0)
					clock.SetActive(true);
				else
					clock.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws the whole interface and also drives game rules. It scales the 1280x800 layout to the
	/// screen, then shows exactly one of the game-over screen, the pause screen or the in-game HUD.
	/// In the HUD it counts down the timed mode and closes overs, and either can end the game.
	/// </summary>
	void OnGUI(){
		// Every Rect below is in the fixed 1280x800 layout. This matrix stretches it to the real
		// screen on each axis separately.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / native_width, Screen.height / native_height, 1));
		// Shows only during the 1.5 s between ready and playing in Start.
		if(!playing && ready)
			GUI.DrawTexture(new Rect(native_width/2-start_text.width/2,native_height/2 - start_text.height/2,start_text.width,start_text.height),start_text);
		if(miss_popup && !isGameOver && !isGamePaused) {
			// Lerp clamps t to 1, so the popup stops growing at full size. pop_progress is shared by
			// both popups and reset() sets it back to 0.
			pop_progress += Time.deltaTime/2f;
			pop_width = Mathf.Lerp(0,misspop.width,pop_progress);
			pop_height = Mathf.Lerp(0,misspop.height,pop_progress);
			GUI.DrawTexture(new Rect(native_width/2-pop_width/2,native_height/2 - pop_height/2,pop_width,pop_height),misspop);
		}
		if(out_popup && !isGameOver && !isGamePaused) {
			pop_progress += Time.deltaTime/2f;
			pop_width = Mathf.Lerp(0,outpop.width,pop_progress);
			pop_height = Mathf.Lerp(0,outpop.height,pop_progress);
			GUI.DrawTexture(new Rect(native_width/2-pop_width/2,native_height/2 - pop_height/2,pop_width,pop_height),outpop);
		}
		// The over-change popup grows over 2 s.
		if(over_change) {
			over_progress += Time.deltaTime/2f;
			pop_width = Mathf.Lerp(0,over_ch.width,over_progress);
			pop_height = Mathf.Lerp(0,over_ch.height,over_progress);
			GUI.DrawTexture(new Rect(native_width/2-pop_width/2,native_height/2 - pop_height/2,pop_width,pop_height),over_ch);
			// Once over_progress reaches 1, Lerp returns the exact texture size. That closes the
			// popup and rearms the counter.
			if(pop_width==over_ch.width && pop_height==over_ch.height) {
				over_change = false;
				over_progress = 0;
			}
		}
		// Setting flick on every pass keeps swipes from throwing behind the game-over screen.
		if(isGameOver) {
			flick = true;
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			GUI.DrawTexture(new Rect(native_width/2 - gameover.width/2,60,gameover.width,gameover.height),gameover);
			GUI.DrawTexture(new Rect(native_width/2 - summary.width/2,210,summary.width,summary.height),summary);
			if(Global.CURRENT_MODE == "BeatTheClockMode") {
				// Each clock pickup added 10 s to the starting 90. For example, two pickups give
				// 110 s, shown as "01Mins50 Sec" after the fixed leading "0".
				int your_time = 90 + (total_time*10);
				GUI.Label(new Rect(60,330,native_width,native_height),"TOTAL TIME: 0" + (your_time/60) + "Mins" + (your_time%60) + " Sec",gm_text);
				if(success<10) GUI.Label(new Rect(-11,400,native_width,native_height),"WICKETS: 0" + success,gm_text);
				else GUI.Label(new Rect(-11,400,native_width,native_height),"WICKETS: " + success,gm_text);
				if(misses<10) GUI.Label(new Rect(-2,470,native_width,native_height),"MISSES: 0" + misses,gm_text);
				else GUI.Label(new Rect(-2,470,native_width,native_height),"MISSES: " + misses,gm_text);
				GUI.Label(new Rect(-7,540,native_width,native_height),"YOUR SCORE: " + score + " PTS",gm_text);
				GUI.Label(new Rect(0,610,native_width,native_height),"BEST SCORE: " + (PlayerPrefs.GetInt("btc_high")) + " PTS",gm_text);
			} else if(Global.CURRENT_MODE == "FieldingMode") {
				// Integer division counts only completed overs. For example, 13 balls give 2.
				int max_overs = ball_num/5;
				GUI.Label(new Rect(-7,330,native_width,native_height),"OVERS PLAYED: 0" + max_overs + " Overs",gm_text);
				if(success<10)
					GUI.Label(new Rect(-11,400,native_width,native_height),"WICKETS: 0" + success,gm_text);
				else
					GUI.Label(new Rect(-11,400,native_width,native_height),"WICKETS: " + success,gm_text);
				if(misses<10)
					GUI.Label(new Rect(-2,470,native_width,native_height),"MISSES: 0" + misses,gm_text);
				else
					GUI.Label(new Rect(-2,470,native_width,native_height),"MISSES: " + misses,gm_text);
				GUI.Label(new Rect(-7,540,native_width,native_height),"YOUR SCORE: " + score + " PTS",gm_text);
				GUI.Label(new Rect(0,610,native_width,native_height),"BEST SCORE: " + (PlayerPrefs.GetInt("field_high")) + " PTS",gm_text);
			} else if(Global.CURRENT_MODE == "RunoutMode") {
				int max_overs = ball_num/5;
				GUI.Label(new Rect(-7,330,native_width,native_height),"OVERS PLAYED: 0" + max_overs + " Overs",gm_text);
				if(success<10)
					GUI.Label(new Rect(-11,400,native_width,native_height),"WICKETS: 0" + success,gm_text);
				else
					GUI.Label(new Rect(-11,400,native_width,native_height),"WICKETS: " + success,gm_text);
				if(misses<10)
					GUI.Label(new Rect(-2,470,native_width,native_height),"MISSES: 0" + misses,gm_text);
				else
					GUI.Label(new Rect(-2,470,native_width,native_height),"MISSES: " + misses,gm_text);
				GUI.Label(new Rect(-7,540,native_width,native_height),"YOUR SCORE: " + score + " PTS",gm_text);
				GUI.Label(new Rect(0,610,native_width,native_height),"BEST SCORE: " + (PlayerPrefs.GetInt("runout_high")) + " PTS",gm_text);
			}
			// Both buttons show an interstitial ad and set isload, so the loading texture at the
			// end of OnGUI covers the screen until the new scene loads.
			if(GUI.Button(new Rect(native_width/2 - 175,native_height-100,142,57), string.Empty, mainmenu)) {
				AdsManager.ShowAdmobInterstitial();
				isload = true;
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				Application.LoadLevel("Main_Menu");
			} else if(GUI.Button(new Rect(native_width/2 + 20,native_height-100,212,57), string.Empty, restart)) {
				AdsManager.ShowAdmobInterstitial();
				isload = true;
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				Application.LoadLevel(Application.loadedLevelName);				
			}
		} else if(isGamePaused) {
			flick = true;
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			GUI.Label(new Rect(native_width/2 -200,600,native_width,native_height),"YOUR SCORE IS " + score + " PTS",labelStyle);
			GUI.DrawTexture(new Rect(native_width/2 - gamepaused.width/2,native_height/2 - gamepaused.height/2 - 60,gamepaused.width,gamepaused.height),gamepaused);
			if(GUI.Button(new Rect(native_width/2+150,450,196,57), string.Empty, resume)) {
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				flick = paused_flick;
				isGamePaused = false;
				Time.timeScale = 1;
			} else if(GUI.Button(new Rect(native_width/2-350,450,142,57), string.Empty, mainmenu)) {
				AdsManager.ShowAdmobInterstitial();
				isload = true;
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				Application.LoadLevel("Main_Menu");
			} else if(GUI.Button(new Rect(native_width/2-130,450,212,57), string.Empty, restart)) {
				AdsManager.ShowAdmobInterstitial();
				isload = true;
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				Application.LoadLevel(Application.loadedLevelName);
			}
		}else{
			// The small replay badge is shown during replays, but not in run-out mode, where
			// isreplay also marks the scripted shot.
			if(isreplay && Global.CURRENT_MODE!="RunoutMode")
				GUI.DrawTexture(new Rect(native_width-replay_small.width-20,20,replay_small.width,replay_small.height),replay_small);
			// Each of the three buttons picks a camera view, ends the replay screen and starts
			// replay_func.
			if(replay_screen) {
				flick = true;
				GUI.DrawTexture(new Rect(0,0,dark.width,dark.height),dark);
				GUI.DrawTexture(new Rect(native_width/2 - replay_large.width/2,native_height/2 - replay_large.height/2 - 60,replay_large.width,replay_large.height),replay_large);
				if(GUI.Button(new Rect(native_width/2 - 301,450,103,112), string.Empty, cam_left)) {
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					camview = 0;
					isreplay = true;
					replay_screen = false;
					StartCoroutine(replay_func());
				}
				if(GUI.Button(new Rect(native_width/2 - 25,450,103,112), string.Empty, cam_top)) {
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					camview = 1;
					isreplay = true;
					replay_screen = false;
					StartCoroutine(replay_func());
				}
				if(GUI.Button(new Rect(native_width/2 + 250,450,103,112), string.Empty, cam_rite)) {
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					camview = 2;
					isreplay = true;
					replay_screen = false;
					StartCoroutine(replay_func());
				}
			}
			if(!isreplay && !replay_screen) {
				if(GUI.Button(new Rect(native_width-130,native_height- 130,100,100), string.Empty,pause)) {
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					paused_flick = flick;
					isGamePaused = true;
					Time.timeScale = 0f;
				} if(replay_btn && GUI.Button(new Rect(native_width-130,native_height - 260,100,100),string.Empty,replay)) {
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					replay_screen = true;
				}
			}
			if(ishattrick && !isreplay && !replay_screen)
				GUI.DrawTexture(new Rect(10,native_height-on_hattrick.height/2 - 10,on_hattrick.width/2,on_hattrick.height/2),on_hattrick);
			// The hat-trick banner grows to full size over 1 s and stays until the next reset
			// clears hattrick_done.
			if(hattrick_done) {
				hat_progress += Time.deltaTime;
				hat_width = Mathf.Lerp(0,hattrick_true.width,hat_progress);
				hat_height = Mathf.Lerp(0,hattrick_true.height,hat_progress);
				GUI.DrawTexture(new Rect(native_width/2 - hat_width/2,native_height/2 - hat_height/2,hat_width,hat_height),hattrick_true);
			}
			if(!isreplay && !replay_screen){
				// Shows swingFactor with two truncated decimals. For example, 1.5 shows "1.50",
				// and the arrow texture shows the swing direction.
				if(swingType==0) {
					GUI.DrawTexture(new Rect(native_width-left.width,native_height/2 - left.height/2 - 15,left.width,left.height),left);
					GUI.Label(new Rect(native_width-120,native_height/2 - 20,182,136),Mathf.FloorToInt(swingFactor).ToString() + "." + Mathf.FloorToInt((swingFactor%1)*100).ToString("00"),distance_text);
				}else {
					GUI.DrawTexture(new Rect(native_width-rite.width-8,native_height/2 - rite.height/2 - 15,rite.width,rite.height),rite);
					GUI.Label(new Rect(native_width-135,native_height/2 - 20,182,136),Mathf.FloorToInt(swingFactor).ToString() + "." + Mathf.FloorToInt((swingFactor%1)*100).ToString("00"),distance_text);
				}
				GUI.DrawTexture(new Rect(20,native_height/2 - 64,128,128),distance_bg);
				// Shows distance with one truncated decimal. For example, 23.46 shows "23.4m".
				GUI.Label(new Rect(38,native_height/2 - 5,128,64),Mathf.FloorToInt(distance).ToString() + "." + Mathf.FloorToInt((distance %1)*10).ToString() + "m",distance_text);
				
			}
			if(Global.CURRENT_MODE == "BeatTheClockMode") {
				if(PlayerPrefs.GetInt("f_btc")==0 && playing)
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),ins);
				// Consumes the clock-pickup signal once, adding 10 s to the clock and one to the
				// pickup tally.
				if(Global.isclock) {
					Global.isclock = false;
					rem_time = rem_time + 10;
					total_time = total_time + 1;
				}
				// rem_time counts down once a frame, on the Repaint pass, and only while this branch
				// draws, so the clock stops during replays and the replay screen. At 1 or below it
				// ends the game.
				if(rem_time > 1 && playing && !isreplay && !replay_screen) {
					if(Event.current.type == EventType.Repaint)
						rem_time = rem_time-Time.deltaTime;
					GUI.DrawTexture(new Rect(native_width-160,70,160,50),score_bg);
					GUI.Label(new Rect(native_width-110,20,110,50),"TIME",labelStyle);
					if(Mathf.FloorToInt(rem_time%60)<10)
						GUI.Label (new Rect(native_width-150,66,130,50), "0" + Mathf.FloorToInt(rem_time/60) + " : 0" + Mathf.FloorToInt(rem_time%60),valstyle);
					else
						GUI.Label (new Rect(native_width-150,66,130,50), "0" + Mathf.FloorToInt(rem_time/60) + " : " + Mathf.FloorToInt(rem_time%60),valstyle);
					// Plays countDownSounds[n-1] once as the clock reaches each whole second n
					// from 12 down to 1 in the last minute. This needs at least 12 clips.
					if(Mathf.FloorToInt(rem_time%60) <= 12 && Mathf.FloorToInt(rem_time%60) >= 1 && Mathf.FloorToInt(rem_time/60) == 0 && cd_num != Mathf.FloorToInt(rem_time%60)) {
						cd_num = Mathf.FloorToInt(rem_time%60);
						if(PlayerPrefs.GetInt("sound")==0)
							audio.PlayOneShot(countDownSounds[cd_num-1]);
					}
				}
				// This block sits in the branch that runs only while isGameOver is false, so the
				// score is saved and the sounds play once. The next pass shows the game-over
				// screen instead.
				if(rem_time <= 1) {
					if(score>btc_high)
						PlayerPrefs.SetInt("btc_high",score);
					isGameOver = true;
					Time.timeScale = 0f;
					if(PlayerPrefs.GetInt("sound")==0) {
						audio.PlayOneShot(go_crowd);
						audio.PlayOneShot(bg_music);
					}
					Debug.Log("GAME OVER");
				}
				// high holds the best score loaded in Start. A new best saved at game over is not
				// shown until the next match.
				high = btc_high;
			}else if(Global.CURRENT_MODE == "FieldingMode") {
				high = field_high;
				if(PlayerPrefs.GetInt("f_fm")==0 && playing)
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),ins);
				if(!isreplay && !replay_screen){
					if(balls[0]==1) GUI.DrawTexture(new Rect(native_width-310,100,50,50),rball);
					else if(balls[0]==2) GUI.DrawTexture(new Rect(native_width-310,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-310,100,50,50),eball);
					if(balls[1]==1) GUI.DrawTexture(new Rect(native_width-250,100,50,50),rball);
					else if(balls[1]==2) GUI.DrawTexture(new Rect(native_width-250,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-250,100,50,50),eball);
					if(balls[2]==1) GUI.DrawTexture(new Rect(native_width-190,100,50,50),rball);
					else if(balls[2]==2) GUI.DrawTexture(new Rect(native_width-190,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-190,100,50,50),eball);
					if(balls[3]==1) GUI.DrawTexture(new Rect(native_width-130,100,50,50),rball);
					else if(balls[3]==2) GUI.DrawTexture(new Rect(native_width-130,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-130,100,50,50),eball);
					if(balls[4]==1) GUI.DrawTexture(new Rect(native_width-70,100,50,50),rball);
					else if(balls[4]==2) GUI.DrawTexture(new Rect(native_width-70,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-70,100,50,50),eball);
				}
				// ball_num crossing a multiple of 5 changes the over, and that triggers this once.
				// The misses in the finished over are counted. For example, 3 misses end the game,
				// and so does reaching over 7, which means six full overs have been played.
				if (pre_over != ball_num/5 + 1) {
					pre_over = ball_num/5 + 1;
					if(balls[0]==1)
						count++;
					if(balls[1]==1)
						count++;
					if(balls[2]==1)
						count++;
					if(balls[3]==1)
						count++;
					if(balls[4]==1)
						count++;
					if(count>=3 || pre_over >= 7) {
						count = 0;
						if(score>field_high)
							PlayerPrefs.SetInt("field_high",score);
						isGameOver = true;
						Time.timeScale = 0f;
						if(PlayerPrefs.GetInt("sound")==0) {
							audio.PlayOneShot(go_crowd);
							audio.PlayOneShot(bg_music);
						}
						Debug.Log("GAME OVER");			
					}else {
						balls[0] = 0;
						balls[1] = 0;
						balls[2] = 0;
						balls[3] = 0;
						balls[4] = 0;
						count = 0;
						over_progress = 0;
						over_change = true;					
					}
				}
				if(!isreplay && !replay_screen){
					GUI.DrawTexture(new Rect(native_width-205,20,205,50), score_bg);
					GUI.Label(new Rect(native_width-180,15,110,50),"OVER: " + pre_over.ToString(),valstyle);
				}
			}else if(Global.CURRENT_MODE == "RunoutMode") {
				high = runout_high;
				if(isstb)
					GUI.DrawTexture(new Rect(10,native_height/2+300,stb.width,stb.height),stb);
				if(isttb)
					GUI.DrawTexture(new Rect(10,native_height/2+300,ttb.width,ttb.height),ttb);
				if(!isreplay && !replay_screen){
					if(balls[0]==1) GUI.DrawTexture(new Rect(native_width-310,100,50,50),rball);
					else if(balls[0]==2) GUI.DrawTexture(new Rect(native_width-310,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-310,100,50,50),eball);
					if(balls[1]==1) GUI.DrawTexture(new Rect(native_width-250,100,50,50),rball);
					else if(balls[1]==2) GUI.DrawTexture(new Rect(native_width-250,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-250,100,50,50),eball);
					if(balls[2]==1) GUI.DrawTexture(new Rect(native_width-190,100,50,50),rball);
					else if(balls[2]==2) GUI.DrawTexture(new Rect(native_width-190,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-190,100,50,50),eball);
					if(balls[3]==1) GUI.DrawTexture(new Rect(native_width-130,100,50,50),rball);
					else if(balls[3]==2) GUI.DrawTexture(new Rect(native_width-130,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-130,100,50,50),eball);
					if(balls[4]==1) GUI.DrawTexture(new Rect(native_width-70,100,50,50),rball);
					else if(balls[4]==2) GUI.DrawTexture(new Rect(native_width-70,100,50,50),wball);
					else GUI.DrawTexture(new Rect(native_width-70,100,50,50),eball);
				}
				if (pre_over != ball_num/5 + 1) {
					pre_over = ball_num/5 + 1;
					if(balls[0]==1)
						count++;
					if(balls[1]==1)
						count++;
					if(balls[2]==1)
						count++;
					if(balls[3]==1)
						count++;
					if(balls[4]==1)
						count++;
					if(count>=3 || pre_over >= 7) {
						count = 0;
						if(score>runout_high)
							PlayerPrefs.SetInt("runout_high",score);
						isGameOver = true;
						Time.timeScale = 0f;
						// These stop Update's crossing check and the tap handling once the game is
						// over.
						run_out = true;
						stop = false;
						if(PlayerPrefs.GetInt("sound")==0) {
							audio.PlayOneShot(go_crowd);
							audio.PlayOneShot(bg_music);
						}
						Debug.Log("GAME OVER");			
					}else {
						balls[0] = 0;
						balls[1] = 0;
						balls[2] = 0;
						balls[3] = 0;
						balls[4] = 0;
						count = 0;
						over_progress = 0;
						over_change = true;					
					}
				}
				if(!isreplay && !replay_screen){
					GUI.DrawTexture(new Rect(native_width-205,20,205,50), score_bg);
					GUI.Label(new Rect(native_width-180,15,110,50),"OVER: " + pre_over.ToString(),valstyle);
				}
			}
			// The score is padded to five digits and the best score to seven. For example, a score
			// of 7 shows "00007" and a best of 250 shows "0000250".
			if(!isreplay && !replay_screen){
				GUI.DrawTexture(new Rect(0,70,180,50),score_bg);
				GUI.DrawTexture(new Rect(0,200,240,50),score_bg);
				GUI.Label(new Rect(20,20,400,50),"SCORE",labelStyle);
				if (score < 10) GUI.Label (new Rect (25,66,400,50), "0000" + score.ToString (),valstyle);
				else if (score > 9 && score < 100) GUI.Label (new Rect (25,66,400,50), "000" + score.ToString (),valstyle);
				else if (score > 99 && score < 1000) GUI.Label (new Rect (25,66,400,50), "00" + score.ToString (),valstyle);
				else if (score > 999) GUI.Label (new Rect (25,66,400,50), "0" + score,valstyle);
				GUI.Label(new Rect(20,150,400,50),"BEST SCORE",labelStyle);
				if (high < 10) GUI.Label (new Rect (25,195,400,50), "000000" + high.ToString (),valstyle);
				else if (high > 9 && high < 100) GUI.Label (new Rect (25,195,400,50), "00000" + high.ToString (),valstyle);
				else if (high > 99 && high < 1000) GUI.Label (new Rect (25,195,400,50), "0000" + high.ToString (),valstyle);
				else if (high > 999) GUI.Label (new Rect (25,195,400,50), "000" + high,valstyle);
			}
		}
		// Drawn last so the loading texture covers everything once a scene change has been
		// requested.
		if(isload)
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),loadingbg);
	}
}
