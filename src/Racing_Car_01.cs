/*
 * Drives a player car on four wheel colliders from keyboard, tilt and on-screen touch areas, and
 * draws its HUD, pause dialog and parking result screens with immediate-mode GUI. Awake stamps a
 * reference time, and Update runs the countdown in StartGame until the static start flag is set;
 * then it steers, applies torque by speed band, burns fuel, flashes the indicators through
 * coroutines and shows a level timer. OnCollisionEnter takes health on obstacle hits and, on
 * reaching the parking bay, awards points by health band, raises one result flag and freezes time.
 * OnGUI reads those flags to show the matching result image with restart and menu buttons. Score
 * and settings pass between runs through PlayerPrefs keys and static fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Racing_Car_01 : MonoBehaviour {
/// <summary>
/// These styles are drawn with empty button text, so each style's background images are all the
/// player sees of the button.
/// </summary>
public GUIStyle MainMenuBtn;
public GUIStyle RestartBtn;
public GUIStyle ResumeBtn;


//UI buttons

public Texture2D SpeedBtn;
public Texture2D HealthBtn;
public Texture2D FuelBtn;

//Points button

public Texture2D PointsBtn;

//Pause button and Pause display
public GUIStyle pauseStyle;
/// <summary>
/// Set in Start to the top-right corner: 90% across, 2% down, a square 7% of screen width wide.
/// </summary>
private Rect pausePos;

/// <summary>
/// Set by the pause button and cleared by Resume; while true, OnGUI draws the pause dialog on every
/// pass.
/// </summary>
public bool pauseBoolean = false;

public Texture2D pauseDialogue;

/// <summary>
/// Twice the rigidbody speed, truncated, and recomputed each Update; the HUD shows four times this,
/// so 7.6 m/s gives 15 and is shown as 60.
/// </summary>
private int CurSpeed = 0;

private float MaxSpeed = 100.0f;
private float MinSpeed = 0.0f;
private int[] Gears = { 15, 20, 30, 40, 65, 80, 100 };
private int CurGear = 0;

//Torque 
private float Torque = 50;
private float MaxTorque = 1000;

private float Freno = -20;

//Health Value
public int health; //On Inspector set the health to 100


public GameObject Body;
/// <summary>
/// All four colliders get the same motor and brake torque through SetMotorTorque and
/// SetBrakeTorque; only the two front ones steer.
/// </summary>
public WheelCollider WheelFL;
public WheelCollider WheelFR;
public WheelCollider WheelRL;
public WheelCollider WheelRR;
/// <summary>
/// Visible wheel meshes, spun each frame from the matching collider's rpm.
/// </summary>
public Transform WheelFL_2;
public Transform WheelFR_2;
public Transform WheelRL_2;
public Transform WheelRR_2;

public float SteerAngleWheelFront;
private float RotVal1;
private float RotVal2;
/// <summary>
/// Base steering angle, chosen by speed band in Update and scaled by 1.4 times the steering input.
/// </summary>
public float SteerAngle;


/// <summary>
/// Helper transforms found by name in Start; Update writes a rotation into one of them and uses it
/// as the slerp target for the car body.
/// </summary>
Transform toCenter = null;
public Transform toLeft = null;
public Transform toRight = null;
public float preVelocityMag = 0.0f;

/// <summary>
/// Horizontal axis in the editor and accelerometer x on a device.
/// </summary>
private float SteerInput;

public bool anim = true;

/// <summary>
/// CarRect is the bottom-right throttle touch area and CarRectB the bottom-left reverse area, both
/// squares one tenth of screen width. At 1280x720, CarRect starts at (1088, 528), CarRectB at (64,
/// 528), and each is 128 px wide.
/// </summary>
private Rect CarRect;
private Rect CarRectB;

/// <summary>
/// Left indicator touch area, 200 px left of the screen centre; the right one is 150 px right of
/// it, on the same row as the car areas.
/// </summary>
private Rect indicatorRect;
private Rect indicatorRect1;

public Light indiL;
public Light indiR;

public int pointNo = 0;
public static int currentWaypoint = 0;

Transform[] waypoints;

public Racing_Car_01 playerScript;
public SmoothFollow cameraScript;
public GameObject mainCamera;
public AudioSource CarSound;
public AudioSource CarCollideSound;

/// <summary>
/// Static, so it survives scene reloads; Awake clears it, and while false Update only runs
/// StartGame.
/// </summary>
public static bool start =false;

public GUIText text;

/// <summary>
/// Reference time for the countdown and the level timer. Awake puts it one second in the past, and
/// StartGame moves it four seconds into the future at "Go!", after which time minus Time.time is
/// the time left.
/// </summary>
public static float time = 0;
public GUIText timeText;
/// <summary>
/// Read from the "Knockout" key; only the value 2 turns on the timer display.
/// </summary>
public int level = 0;
public static int count = 0;
public static string timeStr;
/// <summary>
/// "Idle" while driving and "Pause" while paused; OnGUI returns at once for any other value.
/// </summary>
public static string race_mode = "Idle";

public GameObject Smoke;


/// <summary>
/// Reset every frame, so the slerp covers only a deltaTime share of the turn. At 60 fps, lean is
/// about 0.0167, and the body turns about 1.7% of the way toward its target each frame.
/// </summary>
public float lean= 0.0f;
public Quaternion origin;
public Quaternion destination;

public float speed = 0.01f;

/// <summary>
/// Result flags: OnCollisionEnter sets exactly one of them, and OnGUI maps them in order to
/// parking[0] through parking[4].
/// </summary>
public bool park = false;
public bool park1 = false;
public bool park2 = false;
public bool noPts = false;
public bool gmaeOVer = false;

/// <summary>
/// Indexed 0 to 4 by the result screens, so it needs at least five textures.
/// </summary>
public Texture2D[] parking;

private float w,h;

/// <summary>
/// Static total, loaded from "ScorePrefs" in Start and written back on every parking result.
/// </summary>
public static int scoring;
/// <summary>
/// Starts at 100, goes down while the throttle is applied, and ends the game in OnGUI when it
/// reaches 0.
/// </summary>
public float fuel = 100;

public GUIStyle labels;
public GUIStyle labels1;

public int max;

/// <summary>
/// Read by the flasher coroutines; clearing a flag ends that side's loop at its next tick.
/// </summary>
public bool leftIndicatorEnabled = false;
public bool rightIndicatorEnabled = false;
public float indicatorDelayBetweenFlashes= 0.5f;

public GameObject leftindicator;
public GameObject rightindicator;
/// <summary>
/// Handles to the running flashers; starting a side again stops its old coroutine first, so at most
/// one loop runs per side.
/// </summary>
private Coroutine leftFlasher;
private Coroutine rightFlasher;
/// <summary>
/// Sets up per-run state, screen-relative touch and HUD rectangles, the pause button skin, the
/// countdown text and the audio. Rects are computed once here, so they don't follow later changes
/// in screen size.
/// </summary>
public virtual void Start () {
			
			// Cleared to 0 here; OnGUI sets it to 1 while a result screen is shown.
			PlayerPrefs.SetInt("Parking",0);
			race_mode = "Idle";
			
						
						// This flips the renderer's current state rather than setting it, so an
						// indicator mesh that is visible in the scene starts hidden.
						if(leftIndicatorEnabled==false)
						leftindicator.renderer.enabled=!leftindicator.renderer.enabled;
						
						if(rightIndicatorEnabled==false) rightindicator.renderer.enabled = !rightindicator.renderer.enabled;

						
						// Score carries over from earlier runs through PlayerPrefs.
						scoring = PlayerPrefs.GetInt("ScorePrefs");
						
						print("Points are" + scoring);
						
						PlayerPrefs.SetInt("HIT_CAR", 0);
						// Overrides any inspector value, so every run starts at full health.
						health = 100;
						print("Health:" + health);
						
						// GameObject.Find returns null when no object has that name, so a scene
						// without "centre", "Left" or "Right" throws here on .transform.
						if(toCenter==null)
						toCenter = GameObject.Find("centre").transform;

						toLeft = GameObject.Find ( "Left" ).transform;
						toRight = GameObject.Find ( "Right" ).transform;


						// Example at 1280x720: x = 1280 - 192 = 1088, y = 720 - 192 = 528, and
						// both sides are 128 px.
						CarRect = new Rect(Screen.width - Screen.width * 0.15f, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
						CarRectB = new Rect(Screen.width - Screen.width * 0.95f, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);	
			
						indicatorRect = new Rect((Screen.width/2)-200, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
						indicatorRect1 = new Rect((Screen.width/2)+150, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
			
						// Hover and pressed states share the same texture, loaded by name from a
						// Resources folder.
						pauseStyle.normal.background = (Texture2D)Resources.Load("Paus");
						pauseStyle.hover.background = (Texture2D)Resources.Load("Paus SLC");
						pauseStyle.active.background = (Texture2D)Resources.Load("Paus SLC");
			
						w = Screen.width;
						h = Screen.height;
			
						// At 1280x720 this gives x 1152, y 14.4 and a square side of 89.6 px.
						pausePos = new Rect(w*0.9f, h * 0.02f, w * 0.07f, w * 0.07f);
			
			
						cameraScript 	= (SmoothFollow)mainCamera.transform.GetComponent ( "SmoothFollow" );
						playerScript	= transform.GetComponent ( "Racing_Car_01" ) as Racing_Car_01;
			
			
						// Font size is 30% of screen height, and x works out to 0.5, the middle of
						// the viewport, because GUIText positions are viewport fractions.
						text.fontSize = (int)(Screen.height * 0.3);
						text.text = string.Empty;
						float x = (Screen.width * 0.5f / Screen.width);
						Vector3 pos = text.transform.position;
						text.transform.position = new Vector3( x, pos.y, pos.z);
			
						timeText.fontSize = (int)(Screen.height * 0.1);
						timeText.text = string.Empty;
			
						level = PlayerPrefs.GetInt("Knockout");
			
						max = (int)(Screen.width * 0.0275);
			
						CurSpeed = 0;
			
						// A SoundSLC value of 0 means sound on: both sources start playing. Any
						// other value pauses them.
						if(PlayerPrefs.GetInt("SoundSLC")==0)
						{
								CarSound.audio.Play();
								CarCollideSound.audio.Play();
						}
						else
						{
								CarSound.audio.Pause();
								CarCollideSound.audio.Pause();
						}
			}
/// <summary>
/// Runs before Start. Putting time one second back makes the first countdown number 1 instead of 0,
/// and resetting the static start flag stops a reloaded scene from skipping the countdown.
/// </summary>
public virtual void Awake () {
		 		time = Time.time -1;
				start = false;
			}
/// <summary>
/// Parking on "stay1" scores by health band: 100 gives 1000, 75 to 99 gives 750, 50 to 74 gives
/// 500, and 1 to 48 gives 0. Each band also freezes time. "stay1" is not among the damage names, so
/// reaching the bay costs no health. The fuel and zero-health checks run on any collision.
/// </summary>
public virtual void OnCollisionEnter (Collision collision) {

			if (health==100&&collision.gameObject.name=="stay1") //After colliding with the parking bay
			{
				
						Debug.Log("Vehicle Parked with" + health + "Health");
						scoring = scoring +  1000;
						print ( "Points " + scoring);
						PlayerPrefs.SetInt("ScorePrefs",scoring);
						
						park=true;
						park1=false;
						park2=false;
						noPts=false;
						gmaeOVer=false;
						
						CurSpeed = 0;
						
						Time.timeScale = 0;
						
				}
			// Obstacles are matched by exact GameObject name. Each hit costs 10 health, so ten
			// hits from 100 reach 0, and that same collision then triggers the health <= 0 branch
			// below.
			if(collision.gameObject.name == "B1"||collision.gameObject.name == "Concrete_Barrier_029"||collision.gameObject.name == "1"
			||collision.gameObject.name == "2"||collision.gameObject.name == "3"||collision.gameObject.name == "BL1"
			||collision.gameObject.name == "GameObject")
			{
					CarCollideSound.audio.Play();
					Debug.Log("Hit player");
						health = health - 10;
						print(health);
			}
		
		if(fuel<=1)
		{
				gmaeOVer=true;
						
						CurSpeed = 0;
						
						Time.timeScale = 0;
		}
			
			// Example: with health 80, reaching the bay adds 750, sets park1 and shows parking[1].
			if (health <= 99 && health >= 75 &&collision.gameObject.name=="stay1") {//At this value player will get picked
				Time.timeScale = 0;
						Debug.Log("Vehicle Parked with" + health + "Health");
						scoring = scoring + 750;
						print ( "Points " + scoring);
						PlayerPrefs.SetInt("ScorePrefs",scoring);
						
						park=false;
						park1=true;
						park2=false;
						noPts=false;
						gmaeOVer=false;
						
						CurSpeed = 0;
				}
			if (health <= 74 && health >= 50 && collision.gameObject.name=="stay1") {//At this value player will get peerly picked
						Debug.Log("Vehicle Parked with" + health + "Health");
						scoring = scoring + 500;
						print ( "Points " + scoring);
						PlayerPrefs.SetInt("ScorePrefs",scoring);
						
						park=false;
						park1=false;
						park2=true;
						noPts=false;
						gmaeOVer=false;
						
						CurSpeed = 0;
						
						Time.timeScale = 0;
				}
			// This band adds no points but still writes the score and shows the parking[3] screen.
			if (health < 49 && health >= 1 &&collision.gameObject.name=="stay1") {//At this value player will get scolded
						scoring = scoring + 0;
						print ( "Points " + scoring);
						PlayerPrefs.SetInt("ScorePrefs",scoring);
						
						park=false;
						park1=false;
						park2=false;
						noPts=true;
						gmaeOVer=false;
						
						CurSpeed = 0;
						
						Time.timeScale = 0;
				}
			// Health at or below zero ends the game here, with a 100 point penalty. The total is
			// clamped back to 0 in OnGUI.
			if (health <= 0) { //This value will be not picked
						Debug.Log("game over at" + health + "Health");
						scoring = scoring - 100;
						PlayerPrefs.SetInt("ScorePrefs",scoring);

						
						park=false;
						park1=false;
						park2=false;
						noPts=false;
						gmaeOVer=true;
						
						CurSpeed = 0;
						Time.timeScale = 0;
				}
			}
/// <summary>
/// Unity calls OnGUI several times per frame, once for each GUI event, so every step here,
/// including the PlayerPrefs writes and sound pauses, repeats on each pass.
/// </summary>
public virtual void OnGUI () {
				
						if(race_mode == "Idle")
				{
						labels.normal.textColor = Color.red;
						labels.fontStyle = FontStyle.Bold;
						labels.fontSize=24;
						
						
						labels1.normal.textColor = Color.red;
						labels1.fontStyle = FontStyle.Bold;
						labels1.fontSize = 20;
						
						
						// Four HUD rows (points, health, speed, fuel). Each texture sits at x =
						// 0.015 of width, starting 0.025 of height down and stepping 0.06 of
						// height per row, 0.239 of width wide. Each value label sits at x = 0.13
						// of width, 0.01 of height lower than its texture.
						GUI.DrawTexture(new Rect(Screen.width*0.065f-Screen.width * 0.05f , Screen.height*0.05f-Screen.height * 0.025f , Screen.width*0.1f * 2.39f, Screen.height*0.065f), PointsBtn);
						GUI.Label(new Rect((Screen.width*0.18f)-Screen.width * 0.05f , (Screen.height*0.06f)-Screen.height * 0.025f , (Screen.width*0.1f * 2.39f), Screen.height*0.065f), scoring.ToString(), labels1);
						
						GUI.DrawTexture(new Rect(Screen.width*0.065f-Screen.width * 0.05f , Screen.height*0.11f-Screen.height * 0.025f , Screen.width*0.1f * 2.39f, Screen.height*0.065f), HealthBtn);
						
						// The clamp writes back into the field, so health never stays below 0 once
						// drawn.
						if (health < 1) {
								health = 0;
			
							}
						GUI.Label(new Rect((Screen.width*0.18f)-Screen.width * 0.05f , (Screen.height*0.12f)-Screen.height * 0.025f , (Screen.width*0.1f * 2.39f), Screen.height*0.065f), health.ToString(), labels1);
						
						GUI.DrawTexture(new Rect(Screen.width*0.065f-Screen.width * 0.05f , Screen.height*0.17f-Screen.height * 0.025f , Screen.width*0.1f * 2.39f, Screen.height*0.065f), SpeedBtn);
						GUI.Label(new Rect((Screen.width*0.18f)-Screen.width * 0.05f , (Screen.height*0.18f)-Screen.height * 0.025f , (Screen.width*0.1f * 2.39f), Screen.height*0.065f), (CurSpeed*4).ToString(), labels1);
						
						
						GUI.DrawTexture(new Rect(Screen.width*0.065f-Screen.width * 0.05f , Screen.height*0.23f-Screen.height * 0.025f , Screen.width*0.1f * 2.39f, Screen.height*0.065f), FuelBtn);
						
						GUI.Label(new Rect((Screen.width*0.18f)-Screen.width * 0.05f , (Screen.height*0.24f)-Screen.height * 0.025f , (Screen.width*0.1f * 2.39f), Screen.height*0.065f), fuel.ToString("F2"), labels1);
				}
				
			// In "Idle", result screens and the pause button are drawn. "Pause" skips to the
			// dialog. Any other mode returns, which also skips the score and fuel clamps at the
			// end.
			switch(race_mode )
			{
				case "Idle":
				
				AdsManager.ShowHeyzapInterstitial();
				
						if(race_mode == "Idle")
						{
								// Each result screen covers most of the display. Restart loads a
								// scene chosen by the "World" key (0 for HighWay01, 1 for City01)
								// and then unfreezes time. Buttons sit at x = 0.15 and 0.55 of
								// width and y = 0.635 of height, and are 0.28 of height tall.
								if(park == true)
								{
										PlayerPrefs.SetInt("Parking",1);
										GUI.DrawTexture(new Rect(20,50,Screen.width-40, Screen.height-40), parking[0]);
										
										if ( GUI.Button(new Rect(Screen.width*0.45f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, RestartBtn) ) {
												if(PlayerPrefs.GetInt("World") == 0)
												{Application.LoadLevel( "HighWay01" );}
												if(PlayerPrefs.GetInt("World") == 1)
												{Application.LoadLevel( "City01" );}
												Time.timeScale = 1;
												
										}
										if (GUI.Button(new Rect(Screen.width*0.85f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, MainMenuBtn))
						Application.LoadLevel("MainMenu");
						
						// The if above covers only LoadLevel, so this pause runs on every GUI pass
						// while the screen is shown, whether or not a button was pressed.
						CarSound.audio.Pause();
								}
								
								if (park1 == true)
								{
										PlayerPrefs.SetInt("Parking",1);
										GUI.DrawTexture(new Rect(20,50,Screen.width-40, Screen.height-40), parking[1]);
										
										if ( GUI.Button(new Rect(Screen.width*0.45f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, RestartBtn) ) {
												if(PlayerPrefs.GetInt("World") == 0)
												{Application.LoadLevel( "HighWay01" );}
												if(PlayerPrefs.GetInt("World") == 1)
												{Application.LoadLevel( "City01" );}
												Time.timeScale = 1;
										}
										if (GUI.Button(new Rect(Screen.width*0.85f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, MainMenuBtn))
						Application.LoadLevel("MainMenu");
						
						// As with the first screen, this runs on every pass while park1 is set.
						CarSound.audio.Pause();
								}
								
								if (park2 == true)
								{
										PlayerPrefs.SetInt("Parking",1);
										GUI.DrawTexture(new Rect(20,50,Screen.width-40, Screen.height-40), parking[2]);
										
										if ( GUI.Button(new Rect(Screen.width*0.45f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, RestartBtn) ) {
												if(PlayerPrefs.GetInt("World") == 0)
												{Application.LoadLevel( "HighWay01" );}
												if(PlayerPrefs.GetInt("World") == 1)
												{Application.LoadLevel( "City01" );}
												Time.timeScale = 1;
										}
										if (GUI.Button(new Rect(Screen.width*0.85f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, MainMenuBtn))
						Application.LoadLevel("MainMenu");
						
						// Runs on every pass while park2 is set.
						CarSound.audio.Pause();
								}
								
								if (noPts == true)
								{
										PlayerPrefs.SetInt("Parking",1);
										GUI.DrawTexture(new Rect(20,50,Screen.width-40, Screen.height-40), parking[3]);
										
										if ( GUI.Button(new Rect(Screen.width*0.45f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, RestartBtn) ) {
												if(PlayerPrefs.GetInt("World") == 0)
												{Application.LoadLevel( "HighWay01" );}
												if(PlayerPrefs.GetInt("World") == 1)
												{Application.LoadLevel( "City01" );}
												Time.timeScale = 1;
										}
										if (GUI.Button(new Rect(Screen.width*0.85f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, MainMenuBtn))
						Application.LoadLevel("MainMenu");
						
						// Runs on every pass while noPts is set.
						CarSound.audio.Pause();
								}
								
								if(gmaeOVer == true)
								{
										PlayerPrefs.SetInt("Parking",1);
										GUI.DrawTexture(new Rect(20,50,Screen.width-40, Screen.height-40), parking[4]);
										
										if ( GUI.Button(new Rect(Screen.width*0.45f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, RestartBtn) ) {
												if(PlayerPrefs.GetInt("World") == 0)
												{Application.LoadLevel( "HighWay01" );}
												if(PlayerPrefs.GetInt("World") == 1)
												{Application.LoadLevel( "City01" );}
												Time.timeScale = 1;
										}
										if (GUI.Button(new Rect(Screen.width*0.85f-Screen.width*0.3f, Screen.height*0.435f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, MainMenuBtn))
						Application.LoadLevel("MainMenu");
						
						// Runs on every pass while gmaeOVer is set.
						CarSound.audio.Pause();
								}
								
								// Pressing pause freezes time and sets pauseBoolean. The break
								// below then leads straight into the dialog block, so the dialog
								// draws in this same pass.
								if (GUI.Button(pausePos, string.Empty, pauseStyle))
			{
					Time.timeScale = 0;
					race_mode = "Pause";
					pauseBoolean = true;
					PlayerPrefs.SetInt("GameStatus", 1);
			}

						}
						
				break;
				
				case "Pause":
				break;

				default:
				return;
				}
					// Dialog buttons share a row at y = 0.535 of height: Resume at x 0.15, Main
					// Menu at 0.35 and Restart at 0.55 of width.
					if (pauseBoolean == true)
			{	
					race_mode = "Pause";
					print(race_mode);
					GUI.DrawTexture(new Rect(20,50,Screen.width-40, Screen.height-40), pauseDialogue);
					
					if (GUI.Button(new Rect(Screen.width*0.85f-Screen.width*0.3f, Screen.height*0.335f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, RestartBtn))
					{
							if(PlayerPrefs.GetInt("World") == 0)
							{Application.LoadLevel( "HighWay01" );}
							if(PlayerPrefs.GetInt("World") == 1)
							{Application.LoadLevel( "City01" );}
							Time.timeScale = 1;
							race_mode = "Idle";
							
					}
					
					// Resume restores normal time and the "Idle" mode, and picks up the car sound
					// where it paused.
					if ( GUI.Button(new Rect(Screen.width*0.45f-Screen.width*0.3f, Screen.height*0.335f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, ResumeBtn) ) {
						pauseBoolean = false;
						Time.timeScale = 1;
							race_mode = "Idle";
							CarSound.audio.UnPause();
					}
					
					if (GUI.Button(new Rect(Screen.width*0.65f-Screen.width*0.3f, Screen.height*0.335f-(Screen.height*-0.2f), Screen.width*0.1f * 2.39f, Screen.height*0.2f*1.4f), string.Empty, MainMenuBtn))
							{
									Application.LoadLevel("MainMenu");
							race_mode = "Idle";
							}
					
					// Resume clears the flag above, so the sound it resumed goes on.
					if (pauseBoolean == true) CarSound.audio.Pause();
			}
			
			// Reached only in the "Idle" and "Pause" modes; this keeps the running score from
			// showing below 0.
			if (scoring <= 0)
			{
					scoring = 0;
			}
			
			// Running dry raises the game-over flag, and its screen draws on the next GUI pass.
			if(fuel <= 0)
			{
					fuel = 0;
					gmaeOVer=true;
					Time.timeScale=0;
			}
			}
public virtual void Update () {
			// While time is frozen (paused or a result screen) nothing drives, scores or burns fuel.
			if (Time.timeScale == 0) return;
			if (start==true) {
							
						// Keyboard axis in the editor and tilt on a device; SteerInput drives the
						// body lean below.
						if(Application.isEditor)
												SteerInput = Input.GetAxis("Horizontal");
								else
												SteerInput = Input.acceleration.x;

						// The three helper rotations are reset every frame before one of them is
						// chosen as the target, so no lean carries over from the last frame.
						origin = transform.rotation;
						toCenter.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
						destination = toCenter.rotation;
						toLeft.rotation = Quaternion.Euler(new Vector3(0, 75, toLeft.rotation.eulerAngles.x));
						toRight.rotation = Quaternion.Euler(new Vector3(0, -75, toRight.rotation.eulerAngles.x));
						lean = 0;
						speed = 1f;
						// Angular velocity is cut to a quarter each frame, which damps spin from
						// collisions and physics.
						rigidbody.angularVelocity = rigidbody.angularVelocity * 0.25f;

						// Either the keyboard or the tilt passes the test. The target yaw is the
						// current yaw plus 10 times SteerInput, and the roll is -15 times
						// SteerInput, so an input of -0.5 gives a 5° yaw to the left and a 7.5°
						// roll.
						if(Input.GetAxis("Horizontal") < -0.015f || Input.acceleration.x < -0.015f)
						{
								toLeft.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + 10 * SteerInput, 0 - SteerInput * 15));
								destination = toLeft.rotation;
								animation.Play("RWTLA");
						}
						else if(Input.GetAxis("Horizontal") > 0.015f || Input.acceleration.x > 0.015f)
						{
								toRight.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + 10 * SteerInput, 0 - SteerInput * 15));
								destination = toRight.rotation;
								animation.Play("LWTLA");
						}
						else
						{
								toCenter.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
								destination = toCenter.rotation;
								animation.Play("LWTIS");
						}

						lean += Time.deltaTime * speed;
						transform.rotation = Quaternion.Slerp(origin, destination, lean);

						// Truncated to an int, so every speed band below compares whole steps of
						// half a metre per second.
						CurSpeed = (int)(rigidbody.velocity.magnitude * 2f);

						// Drive torque is applied only while the up key is held and all four
						// wheels are below 800 rpm; otherwise it is set to zero. The checks below
						// add up, so the last matching one sets the torque. Fuel is taken for
						// every check that matches: above 15 it loses 0.08 per frame.
						if(WheelRL.rpm < 800 && WheelRR.rpm < 800 && WheelFR.rpm < 800 && WheelFL.rpm < 800)
						{
								if(Input.GetKey("up"))
								{
										CurGear = 1;
										SetMotorTorque(15);
										SetBrakeTorque(0);
										fuel -= 0.01f;
								}
								else
										SetMotorTorque(0);
								// The speed checks need the up key too, so torque and fuel use
								// stop when it is released.
								if(Input.GetKey("up") && CurSpeed > 10)
								{
										CurGear = 2;
										SetMotorTorque(15);
										fuel -= 0.01f;
								}
								if(Input.GetKey("up") && CurSpeed > 12)
								{
										CurGear = 3;
										SetMotorTorque(20);
										fuel -= 0.02f;
								}
								if(Input.GetKey("up") && CurSpeed > 14)
								{
										CurGear = 4;
										SetMotorTorque(25);
										fuel -= 0.02f;
								}
								if(Input.GetKey("up") && CurSpeed > 15)
								{
										CurGear = 4;
										SetMotorTorque(30);
										fuel -= 0.02f;
								}
						}
						else
						{
								SetMotorTorque(0);
						}

						// Checked after the forward bands, so holding down replaces any forward
						// torque with -25 for this frame.
						if(Input.GetKey("down"))
								SetMotorTorque(-25);

						if(Input.GetKeyDown(KeyCode.U))
						{
								if(!leftIndicatorEnabled)
								{
										rightIndicatorEnabled = false;
										leftIndicatorEnabled = true;
										if(leftFlasher != null) StopCoroutine(leftFlasher);
										leftFlasher = StartCoroutine(LeftIndicatorFlasher());
								}
								else
								{
										leftIndicatorEnabled = false;
										rightIndicatorEnabled = false;
								}
						}

						if(Input.GetKeyDown(KeyCode.I))
						{
								if(!rightIndicatorEnabled)
								{
										leftIndicatorEnabled = false;
										rightIndicatorEnabled = true;
										if(rightFlasher != null) StopCoroutine(rightFlasher);
										rightFlasher = StartCoroutine(RightIndicatorFlasher());
								}
								else
								{
										rightIndicatorEnabled = false;
										leftIndicatorEnabled = false;
								}
						}

						// Touch positions have their origin at the bottom left and GUI rects at
						// the top left, hence the y flip.
						foreach(Touch touch in Input.touches)
						{
								if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
								{
										Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

										// Reverse applies only while both rear wheels turn faster
										// than 10 rpm.
										if(CarRectB.Contains(touchPos) && WheelRL.rpm > 10 && WheelRR.rpm > 10)
												SetMotorTorque(-35);

										// An indicator area switches once a touch, as the finger comes down.
										if(indicatorRect.Contains(touchPos) && touch.phase == TouchPhase.Began)
										{
												if(!leftIndicatorEnabled)
												{
														rightIndicatorEnabled = false;
														leftIndicatorEnabled = true;
														if(leftFlasher != null) StopCoroutine(leftFlasher);
														leftFlasher = StartCoroutine(LeftIndicatorFlasher());
												}
												else
												{
														leftIndicatorEnabled = false;
														rightIndicatorEnabled = false;
												}
												// This flips the light once more, on top of the
												// coroutine's own toggling.
												indiL.enabled = !indiL.enabled;
										}

										if(indicatorRect1.Contains(touchPos) && touch.phase == TouchPhase.Began)
										{
												if(!rightIndicatorEnabled)
												{
														leftIndicatorEnabled = false;
														rightIndicatorEnabled = true;
														if(rightFlasher != null) StopCoroutine(rightFlasher);
														rightFlasher = StartCoroutine(RightIndicatorFlasher());
												}
												else
												{
														rightIndicatorEnabled = false;
														leftIndicatorEnabled = false;
												}
												indiR.enabled = !indiR.enabled;
										}

										// The touch throttle stops at 600 rpm instead of 800.
										// Engine pitch follows the same last-match rule as torque,
										// so above 15 it ends at 2.5.
										if(CarRect.Contains(touchPos) && WheelRL.rpm < 600 && WheelRR.rpm < 600 && WheelFR.rpm < 600 && WheelFL.rpm < 600)
										{
												CurGear = 1;
												SetMotorTorque(15);
												SetBrakeTorque(0);
												fuel -= 0.01f;
												CarSound.pitch = 1;

												if(CurSpeed > 10)
												{
														CurGear = 2;
														SetMotorTorque(15);
														CarSound.pitch = 1;
														fuel -= 0.01f;
												}
												if(CurSpeed > 12)
												{
														CurGear = 3;
														SetMotorTorque(20);
														CarSound.pitch = 1.5f;
														fuel -= 0.02f;
												}
												if(CurSpeed > 14)
												{
														CurGear = 4;
														SetMotorTorque(25);
														CarSound.pitch = 2;
														fuel -= 0.02f;
												}
												if(CurSpeed > 15)
												{
														CurGear = 4;
														SetMotorTorque(30);
														fuel -= 0.02f;
														CarSound.pitch = 2.5f;
												}
										}
								}
								else
								{
										// Any touch that ends sets a brake of 25, which stays
										// until a throttle start sets the brake back to 0.
										SetBrakeTorque(25);
										CarSound.pitch = 0;
								}
						}

						if(Application.isEditor)
						{
								// Uses the SteerAngle left from the previous frame, since it is
								// updated just below. With SteerAngle 18 and full input, the
								// wheels turn 25.2°.
								WheelFR.steerAngle = 1.4f * SteerAngle * Input.GetAxis("Horizontal");
								WheelFL.steerAngle = 1.4f * SteerAngle * Input.GetAxis("Horizontal");
						}
						else
						{
								WheelFR.steerAngle = 1.4f * SteerAngle * Input.acceleration.x;
								WheelFL.steerAngle = 1.4f * SteerAngle * Input.acceleration.x;
						}

						// These checks run in order, so the last matching one sets the angle: 18 up
						// to 15, then 15, 12 and 8 above 25.
						if(CurSpeed > 10) SteerAngle = 18;
						if(CurSpeed > 15) SteerAngle = 15;
						if(CurSpeed > 20) SteerAngle = 12;
						if(CurSpeed > 25) SteerAngle = 8;
						if(CurSpeed <= 10) SteerAngle = 18;

						// Set while the horizontal axis is beyond ±0.2 and cleared inside that
						// dead zone.
						if(Input.GetAxis("Horizontal") > 0.2f && !anim)
								anim = true;
						else if(Input.GetAxis("Horizontal") < -0.2f && !anim)
								anim = true;
						else if(Input.GetAxis("Horizontal") > -0.2f && Input.GetAxis("Horizontal") < 0.2f)
								anim = false;

						// rpm / 60 * 360 is degrees per second, and deltaTime makes it degrees
						// this frame: 120 rpm is 720°/s, or 12° at 60 fps.
						WheelFL_2.Rotate(WheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
						WheelFR_2.Rotate(WheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
						WheelRR_2.Rotate(WheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
						WheelRL_2.Rotate(WheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);

						print(CurSpeed);

						preVelocityMag = rigidbody.velocity.magnitude;

						// Once Time.time is within 3 s of the moved reference, which is 1 s after
						// "Go!", the countdown text is hidden.
						if(Time.time - time >= -3)
						{
								text.gameObject.SetActive(false);
								if(level == 2)
										timeText.gameObject.SetActive(true);
						}

						if(level == 2 && time - Time.time > 0)
						{
								// Example: 3.47 s left gives minutes 0, seconds 3 and tenths 4,
								// shown as "0:3:4".
								int minutes = (int)((time - Time.time) / 60f);
								int seconds = (int)((time - Time.time) % 60f);
								int tenths = (int)((time - Time.time) * 10 % 10);
								timeStr = string.Format("{0}:{1}:{2}", minutes, seconds, tenths);
								timeText.text = timeStr;

								float x = (Screen.width * 0.5f - timeText.GetScreenRect().width / 2) / Screen.width;
								Vector3 pos = timeText.transform.position;
								pos.x = x;
								timeText.transform.position = pos;
						}
					} else
  						StartGame();
			
			// This runs outside the start check, so it applies every unfrozen frame. It costs one
			// point per frame, so one second at 60 fps above the threshold loses 60 points.
			if (CurSpeed >= 12)
				scoring -=1;
			
			if(fuel<=0)
					fuel = 0;
		}
public virtual void FixedUpdate () {
			
		}
/// <summary>
/// Because Awake set time one second back, the whole-second count shows 1, 2 and 3. Once 4 s have
/// passed since that reference, "Go!" shows, start is set and the reference moves 4 s ahead for the
/// timer.
/// </summary>
public virtual void StartGame () {
			if(Time.time - time < 4)
			{
					text.text = string.Empty + (int)(Time.time - time);
					// Centres the text by taking half its on-screen width off the middle, then
					// converts the result to a viewport fraction.
					float x = (Screen.width * 0.5f - text.GetScreenRect().width / 2) / Screen.width;
					Vector3 pos = text.transform.position;
					text.transform.position = new Vector3( x, pos.y, pos.z);
			}
			else if (Time.time - time >= 4)
			{
					text.text = "Go!";
					float x = (Screen.width * 0.5f - text.GetScreenRect().width / 2) / Screen.width;
					Vector3 pos = text.transform.position;
					text.transform.position = new Vector3( x, pos.y, pos.z);
					
					start = true;
					time = Time.time + 4;
			}
		}
/// <summary>
/// Toggles the left lamp every indicatorDelayBetweenFlashes seconds until the flag is cleared.
/// Clearing the flag stops the loop at the next tick, and the lamp goes out.
/// </summary>
public virtual IEnumerator LeftIndicatorFlasher () {
			while(leftIndicatorEnabled)
			{
			leftindicator.renderer.enabled = !leftindicator.renderer.enabled;
			indiL.enabled = !indiL.enabled;
			yield return new WaitForSeconds(indicatorDelayBetweenFlashes);
			}
			leftindicator.renderer.enabled = false;
			indiL.enabled = false;
		}
/// <summary>
/// Mirror of LeftIndicatorFlasher for the right lamp, driven by rightIndicatorEnabled.
/// </summary>
public virtual IEnumerator RightIndicatorFlasher () {
			while(rightIndicatorEnabled)
			{
			rightindicator.renderer.enabled = !rightindicator.renderer.enabled;
			indiR.enabled = !indiR.enabled;
			yield return new WaitForSeconds(indicatorDelayBetweenFlashes);
			}
			rightindicator.renderer.enabled = false;
			indiR.enabled = false;
		}
/// <summary>
/// Every wheel gets the same value, so drive is on all four wheels, and negative values push the
/// car backward.
/// </summary>
private void SetMotorTorque (float value) {
			WheelRL.motorTorque = value;
			WheelRR.motorTorque = value;
			WheelFL.motorTorque = value;
			WheelFR.motorTorque = value;
		}
/// <summary>
/// Applied to all four wheels alike. It stays in effect until another call changes it, since
/// nothing clears it each frame.
/// </summary>
private void SetBrakeTorque (float value) {
			WheelRL.brakeTorque = value;
			WheelRR.brakeTorque = value;
			WheelFL.brakeTorque = value;
			WheelFR.brakeTorque = value;
		}
}
