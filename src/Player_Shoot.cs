/*
 * Runs the player tank. While the mouse button is held and firing is allowed, Update turns the
 * barrel nongSung toward the pointer and flips the tank to that side, while FixedUpdate swings the
 * speedBullet power meter; releasing the button fires the bullet and spends one round. FixedUpdate
 * also eases the holyMom[0] health bar, and the trigger callbacks subtract health. Death, or
 * out_bullet at 0 with enemies left, goes through Mission_Fail, which shows the lose panel a
 * second later and sets Time.timeScale to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Player_Shoot : MonoBehaviour {

	[HideInInspector]
	public bool startShoot_Check = true;
	public Text angle_Value;
	public AudioClip deadClip;
	public AudioClip endGameClip;
	public GameObject you_Here;
	public GameObject startShoot_Online;
	public GameObject startShoot_Ivisible;

	[HideInInspector]
	public bool playerDie;
	/// <summary>
	/// Health out of 100; the bars divide it by 100, and Update treats 0 or less as death.
	/// </summary>
	public float playerHeal = 100;
	public GameObject nongSung;
	public GameObject posShoot;
	public GameObject posShootE_Dir;
	public GameObject bullet;
	/// <summary>
	/// Rounds left: 50 on basic level 10 while jet mode is closed, else 30; at 0, shooting stops.
	/// </summary>
	[HideInInspector]
	public int valueBullet;
	
	/// <summary>
	/// Shot power, swung by FixedUpdate between 0.2 and 35.2 while the button is held; WaitTime
	/// resets it.
	/// </summary>
	[HideInInspector]
	public float speedBullet;
	/// <summary>
	/// anguler_fame holds last frame's angle, so the turning sound starts only while the angle
	/// grows.
	/// </summary>
	float anguler;
	float anguler_fame;
	[HideInInspector]
	public int fistShoot;
	[HideInInspector]
	public bool pauGame;
	public GameObject efecShoot;
	public GameObject efecMoveTank;
	public GameObject boom;
	public GameObject banel_MissionFail;
	float timeDelay;

	public Sprite deadBody;


	private Transform bullet_Rotation_Set;

	public AudioClip shootClip;

	public AudioSource tankRotationClip;

	[HideInInspector]
	public bool upS = true;

	private bool downS = true;
	private bool upForce = true;
	private bool setForce;
	private bool downForce;
	private GameObject forceOnline;
	private Image ImForce;

	[HideInInspector]
	public bool upShoot_Touch;
	[HideInInspector]
	public bool downShoot_Touch;
	[HideInInspector]
	public bool Shoot_Touch;
	[HideInInspector]
	public int setForce_Touch = 2;

	public GameObject[] holyMom;

	/// <summary>
	/// A release sets this false, so one press fires one shot.
	/// </summary>
	public bool checkBullet = true;
	private bool move_gun = true;
	[HideInInspector]
	public bool start_Count_Down_Time;
	[HideInInspector]
	public  bool shoot;
	[HideInInspector]
	public int out_bullet;

	UI_Manager uI_Manager;
	private float speed = 1;


	/// <summary>
	/// posFirst is the press start, then the previous frame's pointer, used by the limit release
	/// test.
	/// </summary>
	[HideInInspector]
	public Vector3 posFirst;
	[HideInInspector]
	public Vector3 pos;
	/// <summary>
	/// The first press clears this and hides the you_Here marker.
	/// </summary>
	[HideInInspector]
	public bool youHere = true;
	bool fisrt_Touch = true;
	bool sacleBullet = true;
	float healthLost;
	private Player_Shoot player;
	private PoolManager poolManager;
	private int countEnemyAfter;
	private int countEnemyFirst;
	public Text Value_Tank_Defeat_Win;
	public Text Value_Tank_Defeat_Lose;
	public Text Value_Tank_Lost_lose;
	public Text Value_Coin_Win;
	Game_Manager_Level game_Manager_Level;

	public GameObject quay;
	public GameObject dir_;
	float playerLR;
	[HideInInspector]
	public bool smothRo = true;
	Vector3 gunPositionFisrt;
	float timeSpace_TimeYOU = 0;
	private bool updateGun_mouseUp;
	private bool updateGun_mouseUpCheck = true;
	/// <summary>
	/// dirPlayer records which limit was hit: 1 for negative z, -1 for negative w.
	/// </summary>
	[HideInInspector]
	public bool RotationIsLimit;
	private bool updateGun_mouseUpCheckUp = true;
	[HideInInspector]
	public int dirPlayer;

	[HideInInspector]
	public bool roTank;
	void Awake(){

		game_Manager_Level = FindObjectOfType<Game_Manager_Level> ();
		speedBullet = 0.2f;
		anguler = 0;
		fistShoot = 0;
		forceOnline = GameObject.FindGameObjectWithTag ("Force_Online");
		ImForce = forceOnline.GetComponent<Image>();
		ImForce.fillAmount = speedBullet * Time.deltaTime;
		uI_Manager = FindObjectOfType<UI_Manager> ();
		setForce = false;
		if (UI_Home.level_Basic_isOpen && !UI_Home.level_Jet_isOpen && UI_Home.currentLever_Basic == 10) {
			valueBullet = 50;
		} else {
			valueBullet = 30;
		}
		out_bullet = valueBullet;
		bullet_Rotation_Set = bullet.GetComponent<Transform> ();

		tankRotationClip = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Stores the starting enemy count for the result texts and the barrel's start point for the
	/// flip offsets.
	/// </summary>
	void Start () {
		shoot = true;
		startShoot_Online.SetActive (true);
		startShoot_Ivisible.SetActive (false);
		countEnemyFirst = game_Manager_Level.countEnemy;
		roTank = false;
		playerLR = transform.localScale.x;
		gunPositionFisrt = nongSung.transform.position;
		out_bullet = valueBullet;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Bobs the marker up for a quarter second at speed 1, then down for the next; the timer
		// wraps after 0.5 s.
		if(youHere){
			timeSpace_TimeYOU += 1 * Time.deltaTime;
		}
		if (timeSpace_TimeYOU < 0.25f) {
			you_Here.transform.Translate(new Vector3(0,1,0) * speed * Time.deltaTime);
		}else if(timeSpace_TimeYOU > 0.25f && timeSpace_TimeYOU <= 0.5f){
			you_Here.transform.Translate(new Vector3(0,-1,0) * speed * Time.deltaTime);
		}

		if (timeSpace_TimeYOU > 0.5f) {
			timeSpace_TimeYOU = 0;
		}

		if (startShoot_Check) {
			startShoot_Online.SetActive (true);
			startShoot_Ivisible.SetActive (false);
			if (!youHere && !playerDie) {
				dir_.SetActive (true);
				quay.SetActive (true);
			}
			startShoot_Check = false;
		}	

		if (playerDie == false) {

			// Aiming needs an unpaused game, shoot still true and checkBullet.
			if (!pauGame && shoot && checkBullet) {
				if (Input.GetMouseButton (0)) {

					youHere = false;
					you_Here.SetActive (false);
					setForce = true;
					if(fisrt_Touch){
						posFirst = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						dir_.SetActive (true);
						quay.SetActive (true);
						fisrt_Touch = false;
					}

					pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					if (updateGun_mouseUp) {
						updateGun_mouseUp = false;
					}
					// localRotation.z is a quaternion component: for a z-only turn, 0.5 to 0.9 is
					// about 60° to 128°, where the snap flips are skipped.
					if(nongSung.transform.localRotation.z > 0.5f && nongSung.transform.localRotation.z <0.9f){
						smothRo = false;
					}else{
						smothRo = true;
					}
					if (smothRo) {
					// Pointer moved past the pivot on the side away from the muzzle: flip the
					// tank, shift the barrel 0.2 from its start, and snap it to a preset chosen by
					// pointer height.
					if (posShoot.transform.position.x > nongSung.transform.position.x) {
						if (pos.x < nongSung.transform.position.x) {
							transform.localScale = new Vector3 (-1, 1, 0);
							nongSung.transform.position = new Vector3 (gunPositionFisrt.x - 0.2f, gunPositionFisrt.y, 0);
							if(pos.y >= posShoot.transform.position.y){
								nongSung.transform.rotation = new Quaternion (0, 0, 0.7f, 0.7f);
							}else if(pos.y < this.transform.position.y + 0.2f){
								nongSung.transform.rotation = new Quaternion (0, 0, 1, -0.1f);
							}else{
								nongSung.transform.rotation = new Quaternion (0, 0, 0.8f, 0.6f);
							}

							RotationIsLimit = false;
							upS = true;
							bullet.transform.position = posShoot.transform.position;
						}
					}

					// Turning back to the right; here the low preset applies within 2 units above
					// the tank.
					if (posShoot.transform.position.x < nongSung.transform.position.x) {
						if (pos.x > nongSung.transform.position.x) {
							transform.localScale = new Vector3 (1, 1, 0);
							nongSung.transform.position = new Vector3 (gunPositionFisrt.x + 0.2f, gunPositionFisrt.y, 0);
							if(pos.y >= posShoot.transform.position.y){
								nongSung.transform.rotation = new Quaternion (0, 0, 0.7f, 0.7f);
							}else if(pos.y <= this.transform.position.y + 2){
								nongSung.transform.rotation = new Quaternion (0, 0, -0.1f, 1);
							}else{
								nongSung.transform.rotation = new Quaternion (0, 0, 0.6f, 0.8f);
							}
							
							RotationIsLimit = false;
							upS = true;
							bullet.transform.position = posShoot.transform.position;
						}
					}
				}

					// Aims along the pointer-to-pivot direction; the 300 factor leaves that
					// direction unchanged, and keeping only z and w keeps the turn in 2D.
					if (upS) {
					
						 Quaternion rotationToB = Quaternion.LookRotation (-(pos - nongSung.transform.position) * 300, nongSung.transform.TransformDirection (Vector3.up));
						nongSung.transform.localRotation =  new Quaternion(0,0 ,rotationToB.z, rotationToB.w);
						bullet.transform.position = posShoot.transform.position;
						anguler = Vector3.Angle(posShoot.transform.position - nongSung.transform.position, Vector3.up);
						if(!tankRotationClip.isPlaying && anguler_fame < anguler && UI_Home.sound_On == 1){
							tankRotationClip.Play();
						}
						
						// Past a limit the barrel stops following; updateGun_mouseUp is raised at
						// most once per press.
						if(nongSung.transform.localRotation.z < -0.1f){
							if(updateGun_mouseUpCheck){
								updateGun_mouseUp = true;
								updateGun_mouseUpCheck = false;
							}

							upS = false;
							RotationIsLimit = true;
							dirPlayer = 1;
						}else if(nongSung.transform.localRotation.w < -0.15f){
							if(updateGun_mouseUpCheck){
								updateGun_mouseUp = true;
								updateGun_mouseUpCheck = false;
							}

							upS = false;
							RotationIsLimit = true;
							dirPlayer =- 1;
						}
					}

					// Following resumes only when the pointer rose since last frame from above the
					// muzzle and sits at or right of the pivot (dirPlayer 1), or at least 1.1
					// units left of it (-1).
					if(RotationIsLimit){
						if(pos.y > posFirst.y){
							if(posFirst.y > posShoot.transform.position.y){
								if(dirPlayer == 1){
									if(pos.x >= nongSung.transform.position.x){
										
										upS = true;
										RotationIsLimit = false;
									}else{
										upS = false;
									}
								}
								if(dirPlayer == -1){
									if(pos.x <= nongSung.transform.position.x - 1.1f){
										upS = true;
										RotationIsLimit = false;
									}else{
										upS = false;
									}
								}
							}
						}
					}

					// With roTank set, z above 0.7 faces the tank left and below faces it right,
					// mirroring the barrel's y scale; exactly 0.7 leaves roTank set.
					if(nongSung.transform.localRotation.z > 0.7f && roTank){
						transform.localScale = new   Vector3(-1, 1, 0);
						nongSung.transform.position = new Vector3(gunPositionFisrt.x - 0.2f, gunPositionFisrt.y, 0);
						nongSung.transform.localScale = new  Vector3(nongSung.transform.localScale.x, -nongSung.transform.localScale.y, 0);
						roTank = false;
					}
					if(nongSung.transform.localRotation.z < 0.7f && roTank){
						transform.localScale = new   Vector3(1, 1, 0);
						nongSung.transform.position = new Vector3(gunPositionFisrt.x + 0.2f, gunPositionFisrt.y, 0);
						nongSung.transform.localScale = new  Vector3(nongSung.transform.localScale.x, -nongSung.transform.localScale.y, 0);
						roTank = false;
					}
					// Shows the truncated angle of the muzzle from straight up, so 47.8° shows as
					// 47°.
					if (transform.localScale == new Vector3 (1, 1, 0) ||transform.localScale == new Vector3 (1, 1, 1)) {
						Vector3 gunDirection = -(nongSung.transform.position - posShoot.transform.position);
						float angle = Vector3.Angle(gunDirection, Vector3.up);
						angle_Value.text = ((int)angle).ToString() + "°";
					}
					if(transform.localScale == new Vector3 (-1, 1, 0) || transform.localScale == new Vector3 (-1, 1, 1)){

						Vector3 gunDirection = -(nongSung.transform.position - posShoot.transform.position);
						
						float angle = Vector3.Angle(gunDirection, Vector3.up);
						Debug.Log("GL: " + angle);
						angle_Value.text = ((int)angle).ToString() + "°";
						
					}
					
					anguler_fame = anguler;
					posFirst.y = pos.y;
					posFirst.x = pos.x;
					sacleBullet = true;
				}	

				// Release fires: per-press flags reset, a jet level starts its countdown once, one
				// round is spent, and the bullet activates.
				if (Input.GetMouseButtonUp (0) && checkBullet) {
					updateGun_mouseUp = true;
					updateGun_mouseUpCheck = true;
					updateGun_mouseUpCheckUp = true;
					dir_.SetActive (false);
					quay.SetActive (false);
					sacleBullet = true;
					if (UI_Home.level_Jet_isOpen && !start_Count_Down_Time) {
						start_Count_Down_Time = true;
					}

					valueBullet--;
					uI_Manager.Update_Bullet ();
					startShoot_Ivisible.SetActive (true);
					startShoot_Online.SetActive (false);
					if (UI_Home.sound_On == 1) {
						AudioSource.PlayClipAtPoint (shootClip, Camera.main.transform.position);
					}

					if(tankRotationClip.isPlaying){
						tankRotationClip.Stop();
					}
					fisrt_Touch = true;
					setForce = false;
					bullet.SetActive (true);
					fistShoot = 1;
					efecShoot.SetActive (true);
					// Recoil: t = 3×deltaTime, so at 60 fps the tank moves 0.05 of 0.5, which is
					// 0.025 units left.
					transform.position = new Vector2 (Mathf.Lerp (transform.position.x, transform.position.x - 0.5f, 3 * Time.deltaTime), transform.position.y);
					efecMoveTank.SetActive (true);
					StartCoroutine (WaitTime (0.25f));
					setForce_Touch = 2;
					checkBullet = false;
				}
			}
		
	}
else {
			Mission_Fail();
				}

			if (game_Manager_Level.you_Win) {
					Value_Tank_Defeat_Win.text = countEnemyFirst.ToString ();
					Value_Coin_Win.text = game_Manager_Level.Value_Coin.ToString ();
		}
		 
			// One-time death guarded by playerDie: PlayerDie's visuals without its button flag and
			// texts, then the lose flow.
			if(playerHeal <= 0 && playerDie == false){
			  playerDie = true;
			  dir_.SetActive (false);
			  quay.SetActive (false);
			  gameObject.GetComponent<SpriteRenderer>().sprite = deadBody;
			  nongSung.GetComponent<SpriteRenderer>().enabled = false;
			  boom.SetActive(true);
			  holyMom[1].SetActive(false);
			  Game_Manager_Level.outGame = true;
			  if (UI_Home.sound_On == 1) {
							AudioSource.PlayClipAtPoint (deadClip, Camera.main.transform.position);
		}
			  StartCoroutine(WaitTime(0.8f));
			  Mission_Fail();
			}
			// At zero rounds the pause button turns off and aiming stops.
			if(valueBullet == 0){
				uI_Manager.Off_PauseGameButton();
				shoot = false;
			}
			
			if(out_bullet == 0 && game_Manager_Level.countEnemy > 0){
				  Mission_Fail();
			}
	}

	
	/// <summary>
	/// Power meter: it moves 0.5 per fixed step, up to 35.2 and back to 0.2, about 70 steps each
	/// way; with a 0.02 s step the fill peaks near 1.
	/// </summary>
	void FixedUpdate(){
		if (setForce ) {
			if(upForce){
				speedBullet +=  0.5f;
				ImForce.fillAmount = speedBullet * 1.5f*  Time.deltaTime;
				if(speedBullet > 35){
					upForce = false;
					downForce = true;
				}
			}
			
			if(downForce){
				speedBullet -= 0.5f;
				ImForce.fillAmount = speedBullet * 1.5f * Time.deltaTime;
				if(speedBullet <= 0.2f){
					downForce = false;
					upForce = true;
				}
			}
		}
		// healthLost is the missing fraction the bar shows. It grows 1 per second toward the real
		// loss and snaps back on healing. At 60 health the bar shrinks to 0.6 over about 0.4 s.
		if(!playerDie){
			if(playerHeal / 100 <= 1 - healthLost){
				healthLost += Time.deltaTime * 1.0f;
			}else{
				healthLost =  1 - playerHeal/100;
		}
		holyMom[0].transform.localScale = Vector2.Scale(new Vector2(1 - healthLost, 1),new Vector2(1, 1));
		}
	}

	/// <summary>
	/// Left-tagged triggers push the tank right and Right-tagged ones push it left, by 3×deltaTime
	/// of 0.5 units per call.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if(other.gameObject.tag == "Check_giat_Left"){
			transform.position = new Vector2 (Mathf.Lerp (transform.position.x, transform.position.x + 0.5f, 3 * Time.deltaTime), transform.position.y);
		}
		if(other.gameObject.tag == "Check_giat_Right"){
			transform.position = new Vector2 (Mathf.Lerp (transform.position.x, transform.position.x - 0.5f, 3 * Time.deltaTime), transform.position.y);
		}
	}

	/// <summary>
	/// Damage: Bullet_Enemy 2, BulletBoss 1, Petrol 50; a Bom sets health to 0 and is deactivated.
	/// Health may go below 0.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Bullet_Enemy"){
		playerHeal-=2;
		}

		if(other.gameObject.tag == "Petrol"){
			playerHeal -= 50;
		}
		if(other.gameObject.tag == "Bom"){
			playerHeal = 0;
			other.gameObject.SetActive(false);
		}

		if(other.gameObject.tag == "BulletBoss"){
			playerHeal-=1;
		}
	}

	void Mission_Fail(){
		StartCoroutine (WaitTime2 (1f));

			}

	/// <summary>
	/// Death sequence that fills the lose texts but neither shows the fail panel nor stops time.
	/// </summary>
	void PlayerDie() {
		uI_Manager.buttonAnroind_On = false;
		playerDie = true;
		Value_Tank_Defeat_Lose.text = (countEnemyFirst -  game_Manager_Level.countEnemy).ToString();
		countEnemyAfter = game_Manager_Level.countEnemy;
		Value_Tank_Lost_lose.text = countEnemyAfter.ToString();
		dir_.SetActive (false);
		quay.SetActive (false);
		gameObject.GetComponent<SpriteRenderer> ().sprite = deadBody;
		nongSung.GetComponent<SpriteRenderer> ().enabled = false;
		boom.SetActive (true);
		holyMom[1].SetActive(false);
		Game_Manager_Level.outGame = true;
		if (UI_Home.sound_On == 1) {
						AudioSource.PlayClipAtPoint (deadClip, Camera.main.transform.position);
				}
		StartCoroutine (WaitTime (0.8f));
		
		
	}
	/// <summary>
	/// Clears the shot and explosion effects and resets power; after death the explosion shows for
	/// 0.8 s.
	/// </summary>
	IEnumerator WaitTime(float _time){
		yield return  new WaitForSeconds(_time);
		efecShoot.SetActive (false);
		efecMoveTank.SetActive (false);
		boom.SetActive (false);
		speedBullet = 0.2f;
		ImForce.fillAmount = speedBullet * Time.deltaTime;

	}
	/// <summary>
	/// Lose texts: 5 enemies at start with 2 left shows 3 defeated and 2 lost. Then the panel
	/// shows, the end clip plays at 0.2 volume if music is on, and time stops.
	/// </summary>
	IEnumerator WaitTime2(float _time){
		yield return new WaitForSeconds(_time);
		uI_Manager.buttonAnroind_On = false;
		Value_Tank_Defeat_Lose.text = (countEnemyFirst -  game_Manager_Level.countEnemy).ToString();
		countEnemyAfter = game_Manager_Level.countEnemy;
		Value_Tank_Lost_lose.text = countEnemyAfter.ToString();
		banel_MissionFail.SetActive (true);
		uI_Manager.Off_PauseGameButton ();
		if (UI_Home.music_On == 1) {
						AudioSource.PlayClipAtPoint (endGameClip, Camera.main.transform.position, 0.2f);
				}
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Full heal; the next FixedUpdate snaps the bar back up through its else branch.
	/// </summary>
	public void Increase() {
		playerHeal = 100;
	}
}
