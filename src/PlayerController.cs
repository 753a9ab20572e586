/*
 * Controls one player-steered pigeon in Unity: stats, movement, actions, animation and the context
 * buttons. While the GameManager state is Play, Update runs movement, then stat decay, animation
 * selection and button toggling from what PTC touches. Every frame it also clamps health, energy,
 * food and poop and refreshes their fill bars. UI handlers such as PlayerAttack, SpellSwipe,
 * PlayerFood, Poop, Feed and buildNest start countdowns (eatf, XPf, attackf, attackfull) that the
 * other methods check to avoid overlapping actions. Movement and actions write a code into
 * animstate, which AnimUpdate turns into an animation clip. Awake must run first because it caches
 * gm, anim and playerBody and loads player data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Scales the energy-based share of runSpeed in UpdateMovement. Start sets it to 0.6 +
    /// Skill_1_lvl / 30, so level 6 gives 0.8; turbo raises it to 1 until timeTurbo runs out.
    /// </summary>
    public float runSpeed_multiplier = 1;
    public int Damage = 10;
    /// <summary>
    /// Start copies Damage here, and Update restores Damage to it whenever speedTimer is at or
    /// below zero, so a raised Damage lasts only while speedTimer counts down.
    /// </summary>
    public int defaultDamage = 10;
	/// <summary>
	/// Hierarchy path under player where takeBranch parents a carried building material.
	/// </summary>
	public const string beak = "PigeonVer1.1/Dummy005/Dummy001/Bone309/Dummy002/Dummy006/Dummy007/Dummy008/Bone279/Bone280";
    public Vector3 speed;

    public float dmg_multiplier = 1;


	public GameObject nest1, nest2, nest3, nest4, nest5, nest6;


    /// <summary>
    /// Start copies this into timeLeftt.
    /// </summary>
    public float timeLeft = 20;
    public float LoadTime = 1;
	public Camera poopCamera;

	public float currentTimeScale = 1;

	public Camera mainCamera;

	public GameObject btnFeed, chichFoodBar, aim;

	static PlayerController _instance;

	/// <summary>
	/// Lazily returns the scene's PlayerController, creating a new GameObject with one attached if
	/// none is found; later calls reuse the cached _instance.
	/// </summary>
	public static PlayerController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PlayerController>();
				if (_instance == null)
				{
					GameObject singleton = new GameObject("PlayerController");
					_instance = singleton.AddComponent<PlayerController>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Looks up the scene object by exact name on every call and plays its AudioSource;
	/// GameObject.Find returns null for a missing name, which makes GetComponent throw.
	/// </summary>
	public void SoundPlay(string s)
	{
		GameObject.Find (s).GetComponent<AudioSource> ().Play ();
	}


	/// <summary>
	/// Reads the level from gm.playerInfo, so Awake must have assigned gm before this or SetPLEVEL
	/// is called.
	/// </summary>
	public int GetPLEVEL()
	{
		return gm.playerInfo.PLEVEL;
	}
	public void SetPLEVEL(int x)
	{
		gm.playerInfo.PLEVEL = x;
	}



	public PlayerType playerType;

	public GameObject daPopo, btnAlly, popItSelf;

    /// <summary>
    /// Costs 80 energy and restores half of healthMax, capped at the maximum; e.g. healthMax 100,
    /// health 70, energy 90 gives health 100 and energy 10.
    /// </summary>
    public  void SpellHeal()
    {
        if(energyCurrent >= 80)
        {
            healthCurrent += healthMax/2;
            energyCurrent -= 80;

            if (energyCurrent <0)
            {
                energyCurrent = 0;
            }
            if(healthCurrent > healthMax)
            {
                healthCurrent = healthMax;
            }
        }
            
    }
    /// <summary>
    /// Runs only with no eat, attack or full-attack countdown active and at least 1 energy; hits an
    /// allyScript on a "foe" contact for double damage, then picks animstate 12 in bird mode or 13
    /// on the ground.
    /// </summary>
    public void SpellBeckAttack()
    {
		if (eatf == 0 && attackf == 0 && attackfull == 0 && energyCurrent >= 1) {
			if (attackf < 0.2f && PTC.coltag == "foe") {
				Debug.Log ("Pigeon Attack!");
				if (PTC.colobj != null) {
					PTC.colobj.GetComponent<allyScript> ().healthCurrent -= Damage * 2 * dmg_multiplier;
					PTC.colobj.GetComponent<allyScript> ().GetHit ();
				}
				SoundPlay ("soundPunch");
			}

            if (playerType == PlayerType.Bird)
            {
                animstate = 12;
            }
            else if (playerType == PlayerType.Ground)
            {
                animstate = 13;
            }
			}
    }
    /// <summary>
    /// The material currently held in the beak; while set, the branch button stays hidden and the
    /// nest button can show. buildNest destroys and clears it.
    /// </summary>
    private GameObject takenMaterial;
    /// <summary>
    /// Latch that lets Update call gm.Lose once per death; the death coroutine resets it.
    /// </summary>
    private bool oneDeath;
    public GameObject player, textLoading;
    /// <summary>
    /// Update overwrites runSpeed each frame in UpdateMovement; Awake first saves its inspector
    /// value into maxspeed as the base speed.
    /// </summary>
    public float runSpeed, runSpeed_multiplierBefore, speedFocus, turnSpeed, attackSpeed;
    /// <summary>
    /// Works in two stages: the first call enters aim mode and the second, while the poop camera is
    /// on, drops one load.
    /// </summary>
    public  void Poop()
    {

		Debug.Log (Time.timeScale);

        if (poopCamera.enabled == false)
        {
			// Multiplies rather than sets the time scale, so the result depends on the scale
			// before the call; ExitPoop and daPopoAction reset it to 1.
			Time.timeScale *= 0.15f;
			currentTimeScale = 0.15f;
			poopCamera.enabled = true;
			mainCamera.enabled = false;
			btnClsePoop.SetActive (true);

			if (poopCurrent == 0) {
				btnPoop.SetActive (false);
			}
				
			aim.SetActive(true);
        }
        else if (poopCamera.enabled)
        {
			
            // poopMax is cast to int before dividing, so poopMax 10 costs 3 per drop: 10 → 7 → 4 →
            // 1 → 0 after clamping.
            poopCurrent-=(int)poopMax/3;

            if(poopCurrent < 0)
            {
                poopCurrent = 0;
            }
			// Started by name so the coroutine runs on this component; the camera swap back
			// happens inside it.
			StartCoroutine ("daPopoAction");

            if(poopCurrent == 0)
            {
                btnPoop.SetActive(false);
            }
        }
    }
	/// <summary>
	/// Leaves aim mode without spending poop, restoring normal time, the main camera and the hidden
	/// aim UI.
	/// </summary>
	public void ExitPoop() {
		Time.timeScale = 1;
		currentTimeScale = 1;
		aim.SetActive (false);
		daPopo.SetActive (false);
		btnClsePoop.SetActive (false);
		poopCamera.enabled = false;
		mainCamera.enabled = true;
	}

	/// <summary>
	/// Shows the drop effect scaled by 1 + poopRad (poopRad 2 gives three times size).
	/// WaitForSeconds uses scaled time, so at a scale of 0.15 the one-second wait lasts about 6.7
	/// real seconds before the aim-mode state is undone.
	/// </summary>
	private IEnumerator daPopoAction() {
		daPopo.SetActive (true);

		popItSelf.SetActive (true);
		popItSelf.transform.localScale = Vector3.one * (1+poopRad);

		yield return new WaitForSeconds (1);

		Time.timeScale = 1;
		currentTimeScale = 1;
		daPopo.SetActive (false);
		poopCamera.enabled = false;
		mainCamera.enabled = true;
		btnClsePoop.SetActive (false);
		aim.SetActive (false);
	}

    /// <summary>
    /// Switches to bird mode; MovePlayer then turns gravity off and keeps the bird moving forward,
    /// and the turbo button replaces the fly button.
    /// </summary>
    public  void Fly()
    {
       
        playerType = PlayerType.Bird;
        animstate = 9;
        
        btnTurbo.SetActive(true);
        btnFly.SetActive(false);
		isGround = false;
    }
    /// <summary>
    /// Switches to ground mode with the landing animation; MovePlayer turns gravity back on only
    /// while no eat or attack countdown is running.
    /// </summary>
    public  void Ground()
    {
       
        playerType = PlayerType.Ground;
        animstate = 13;
		isGround = true;
        btnTurbo.SetActive(false);
    }
    /// <summary>
    /// Costs 45 energy and needs no eat or attack countdown. attackf is set to attacktimer (0.8
    /// from Awake), which already passes the 0.2 check, so an "Animal" contact takes double damage
    /// at once. The player is then pushed forward at attackSpeed.
    /// </summary>
    public  void SpellSwipe()
    {
        if(energyCurrent >= 45 && eatf == 0 && attackf == 0)
        {
			SoundPlay ("soundPlayerAttack");
            energyCurrent -=45;

            if (energyCurrent < 0)
            {
                energyCurrent = 0;
            }
            attackf = attacktimer;

            if (attackf > 0.2f && PTC.coltag == "Animal")
            {
                if (PTC.colobj != null)
                {
                    PTC.colobj.GetComponent<BotController>().healthCurrent -= Damage*2*dmg_multiplier;
                }
				SoundPlay ("soundPunch");
            }
            animstate = 4;
            player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
        }
    }
    /// <summary>
    /// The stick turns the player by JoyPos.x * turnSpeed * 2 degrees per call; e.g. x 0.5 and
    /// turnSpeed 3 give 3 degrees. The walk or flap animation is set only when idle and the stick
    /// is not pushed forward or back (|y| &lt; 0.1).
    /// </summary>
    public void RotatePlayer()
    {
         
         if (eatf == 0 && attackf == 0 && Mathf.Abs(gm.JoyPos.y) < 0.1f)
         {
            if (Mathf.Abs(gm.JoyPos.x) < 0.6f)
            {
                if(playerType == PlayerType.Ground)
                animstate = 5;
                else
                animstate = 8;
            }
			else if (playerType == PlayerType.Ground)
                animstate = 5; 
		    else
                animstate = 8;
            
         }
        player.transform.Rotate(new Vector3(0, (gm.JoyPos.x * turnSpeed) *2 , 0), Space.Self);
        
    }
	/// <summary>
	/// Bird mode always drifts forward at runSpeed, climbs while the stick is up and dives while it
	/// is below -0.2. Ground mode builds vel from the stick and moves only when no countdown is
	/// active.
	/// </summary>
	public void MovePlayer()
    {
        
        if (playerType == PlayerType.Bird)
        {
            player.GetComponent<Rigidbody>().useGravity = false;

            // PTC is fetched again from the "trforward" object on every bird-mode call, so
            // airborne contacts come from that collider.
            PTC = GameObject.Find("trforward").GetComponent<PlayerTriggerCollider>();
            player.transform.Translate(transform.forward * runSpeed * Time.deltaTime);
            if (eatf == 0 && attackf == 0)
            {
				if (gm.JoyPos.y > 0.8f)
				{
					animstate = 6;
					player.transform.Translate(Vector3.up * runSpeed * 0.8f * Time.deltaTime * gm.JoyPos.y);
					player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y * 0.2f);
				} else if (gm.JoyPos.y > 0)
				{
					player.transform.Translate(Vector3.up * runSpeed * 0.8f * Time.deltaTime * gm.JoyPos.y);
					player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y * 0.2f);
				}
				else if (gm.JoyPos.y < -0.2f)
				{
					animstate = 10;
					player.transform.Translate(Vector3.down * runSpeed * 0.9f * Time.deltaTime * -gm.JoyPos.y);
					// Sets a fixed downward velocity of 0.17 * runSpeed while diving, on top of
					// the translation.
					playerBody.velocity = new Vector3(playerBody.velocity.x, runSpeed * -0.17f, playerBody.velocity.z);
					player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * -gm.JoyPos.y * 0.2f);
				}

                }
            
        } else if (playerType == PlayerType.Ground)
        {
            if (eatf == 0 && attackf == 0 && attackfull == 0)
            {
                vel = Vector3.zero;
                player.GetComponent<Rigidbody>().useGravity = true;
				if (gm.JoyPos.y > 0.8f)
				{
                    animstate = 1;
					// At full forward stick the speed is runSpeed * deltaTime * y * speedFocus.
					// Between 0 and 0.8 it is divided by 1.5 (y 0.5 gives one third of the full
					// factor), and backward stick moves at a third.
					vel += transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y*speedFocus;
				}
                else if (gm.JoyPos.y < 0.8f && gm.JoyPos.y > 0)
                {
                    animstate = 2;
					vel += transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y*speedFocus/1.5f;
				}
                else if (gm.JoyPos.y < 0)
                {
                      
                    animstate = 5;
					vel += transform.forward * runSpeed * Time.deltaTime * (gm.JoyPos.y/3)*speedFocus;
				}

                if (vel != Vector3.zero)
                {
                    // Counts seconds spent moving on the ground; each time the count passes 1 it
                    // resets and awards 5 XP.
                    XPforRun += Time.deltaTime;
                }

                if (XPforRun > 1)
                {
                    XPforRun = 0;
					gm.playerInfo.XP += 5;
                }
                player.transform.Translate(vel);
            }
        }


    }
    /// <summary>
    /// Basic attack: 5 energy, clamped at zero, with no energy minimum. An "Animal" contact takes
    /// Damage * dmg_multiplier, and attackf blocks other actions until AnimUpdate counts it down.
    /// </summary>
    public  void PlayerAttack()
    {
        if (eatf == 0 && attackf == 0)
        {
			SoundPlay("soundPlayerAttack");
            energyCurrent -=5;

            if(energyCurrent < 0)
            {
                energyCurrent = 0;
            }
            attackf = attacktimer;

            if (attackf > 0.2f && PTC.coltag == "Animal")
            {
                if (PTC.colobj != null)
                {
                    
                    PTC.colobj.GetComponent<BotController>().healthCurrent -= Damage * dmg_multiplier;
                }
				SoundPlay("soundPunch");
            }
            animstate = 4;
        }
    }
    public Transform trForward,trCenter;
    public int scoresToNewLife;
    public Text textTotem;
    public int scoresTotem;
    public bool isGround;
    /// <summary>
    /// TurboBottom is shown only while a turbo is running.
    /// </summary>
    public GameObject btnGRND, btnFly, btnTurbo, btnAttack, btnPoop,TurboBottom;
	public float speedTimer;
    public GameObject textDeath;
    /// <summary>
    /// Update clamps each current value to its maximum and feeds the ratios to the fill bars.
    /// </summary>
    public float healthMax, healthCurrent, energyMax, energyCurrent, foodMax, foodCurrent;
    public float timeTurbo, timeTurboMax;
    public float poopMax, poopCurrent;
    public bool isTurbo;
    /// <summary>
    /// Last whole health value at which the low-health pulse fired; used to pulse again only when
    /// health drops further.
    /// </summary>
    int hpCheck;
    public int poopRad;
    /// <summary>
    /// Works only off the ground with at least 15 energy; Update counts timeTurbo down in unscaled
    /// time, so poop slow-motion does not stretch the boost.
    /// </summary>
    public void PlayerTurbo()
    {
        if (playerType != PlayerType.Ground && energyCurrent >= 15)
        {
			energyCurrent -= 15;
            timeTurbo = timeTurboMax;
            isTurbo = true;
        }
    }
    /// <summary>
    /// Starts the eating window: eatf and XPf are set to 2. AnimUpdate drains them at 16 per
    /// second, so the 0.2 checks in AnimalEvents stay true for about 0.11 seconds.
    /// </summary>
    public  void PlayerFood()
    {
        if (btnFood.activeSelf && eatf == 0 && attackf == 0)
        {
            animstate = 3;
            eatf = eattimer;
            XPf = XPtimer;
        }
    }
    /// <summary>
    /// Runs after Awake. It sets the skill-based speed multiplier, records the base Damage and
    /// copies timeLeft. The mission progress UI is shown only in GAMEMODE 0 on levels 1, 3 and 5.
    /// </summary>
    void Start()
    {
        runSpeed_multiplier = 0.6f + PlayerPrefs.GetInt("Skill_1_lvl") / 30f;
        isGround = true;
        defaultDamage = Damage;
		timeLeftt = timeLeft;

		if (PlayerPrefs.GetInt ("GAMEMODE") == 0) {
			if(GameManager.Instance.playerInfo.LevelCurrent == 1 || GameManager.Instance.playerInfo.LevelCurrent == 3 || GameManager.Instance.playerInfo.LevelCurrent == 5)
			GameManager.Instance.misonProgress.SetActive (true);
		}

    }
    /// <summary>
    /// Runs every Play frame and sets each context button from PTC's current tag and object. While
    /// an eating window is open it also applies the food effects.
    /// </summary>
    public  void AnimalEvents()
    {
		if (PTC.coltag != null)
        {
			// Feeding is offered only at chicks and only with some poop to give.
			if (PTC.coltag == "chicks" && poopCurrent > 0)
            {
				btnFeed.SetActive(true);
				
                    }
			else
			{
				btnFeed.SetActive(false);
			}


		}
        else
        {
			btnFeed.SetActive(false);
        }

		// Building is offered on a building place while carrying material, unless the place
		// already has a finished "Nest" or "Nest(Clone)" child.
		if ((PTC.coltag != null) && (PTC.coltag == "BuildingPlace") && (takenMaterial != null)
            && (!PTC.colobj.transform.FindChild("Nest") && (!PTC.colobj.transform.FindChild("Nest(Clone)"))))

        {
            
            btnBuildNest.SetActive(true);
        }
        else
        {
            btnBuildNest.SetActive(false);
        }
        

        // Enemies and animals can be attacked, except the objects named botHuman and botMan and
        // their clones.
        if (PTC.colobj != null && (PTC.coltag == "foe" || PTC.coltag == "Animal")
            && PTC.colobj.name != "botHuman" && PTC.colobj.name != "botHuman(Clone)" && PTC.colobj.name != "botMan" && PTC.colobj.name != "botMan(Clone)")
        {
            btnAttack.SetActive(true);
        }
        else
        {
            btnAttack.SetActive(false);
        }

        if (PTC.colobj != null && PTC.coltag == "buildmat" && takenMaterial == null)
        {
            btnBranch.SetActive(true);
        }
        else
        {
            btnBranch.SetActive(false);
        }
        if (PTC.colobj != null && PTC.coltag == "ally")
        {
            btnAlly.SetActive(true);
        }
        else
        {
            btnAlly.SetActive(false);
        }


        if (PTC.coltag == "food" || PTC.coltag == "Nektar")
        {
            if (PTC.colobj != null)
            {
                // Eating is only possible on the ground; in bird mode this branch does nothing.
                if (playerType == PlayerType.Ground)
                {
                    btnFood.SetActive(true);

                    ColliderCheck = true;


                    if (eatf > 0.2f)
                    {
                        EatfCheck = true;

                        if (PTC.coltag == "food")
                        {
                            DestroyCheck = true;

							currentEat++;
							
							// Food can pass foodMax here; at or above the maximum each bite adds
							// one poop, e.g. foodMax 100 and food 99 → 101 gives +1 poop, and
							// Update clamps food back to 100.
							foodCurrent += 2;

							if (foodCurrent >= foodMax) {
								poopCurrent++;
							}

							healthCurrent += 3;
							energyCurrent += 3;
							GameManager.Instance.playerInfo.xpCurrency += 1;
							SoundPlay ("soundEat");
							eatf = 0;
							// Clearing PTC's object and tag stops the later checks in this call
							// from acting on the same contact.
							PTC.colobj = null;
							PTC.coltag = null;
                        }

                        if (PTC.coltag == "Nektar")
                        {
                            DestroyCheck = true;

							currentEat++;
							foodCurrent += 15;
							healthCurrent += 15;
							energyCurrent += 6;
							SoundPlay ("soundEat");
							eatf = 0;
							PTC.colobj = null;
							PTC.coltag = null;
                        }
                    }

                    // Second stage of the window: food objects are destroyed and flag isDew,
                    // nectar flags isNektar, and the gold button appears so AddGold can pay out.
                    if (XPf > 0.2f)
                    {
                        XPCheck = true;

                        isNonFood = false;

                        if (PTC.coltag == "food")
                        {
                            DestroyCheckXP = true;

                            Destroy(PTC.colobj);
                            isNonFood = false;
                            isDew = true;
                            GameManager.Instance.bntGold.SetActive(true);
							SoundPlay("soundEat");
							XPf = 0;
							PTC.colobj = null;
							PTC.coltag = null;

						}

						if (PTC.coltag == "Nektar")
						{
							DestroyCheckXP = true;
							isNonFood = false;

							isNektar = true;
							GameManager.Instance.bntGold.SetActive(true);



							Destroy (PTC.colobj);
							SoundPlay ("soundEat");
							eatf = 0;
							PTC.colobj = null;
							PTC.coltag = null;
						}
						btnFood.SetActive(false);
						// Turns PTC's trigger collider back on whenever no food contact is being
						// handled.
						PTC.GetComponent<BoxCollider>().enabled = true;
					}
                }
			}
			else

			{
				PTC.GetComponent<BoxCollider>().enabled = true;
				btnFood.SetActive(false);
			}

		}
        else
        {
			PTC.GetComponent<BoxCollider>().enabled = true;
			btnFood.SetActive(false);
        }
    }

    /// <summary>
    /// Parents a "buildmat" contact to the beak bone with zero offset and a 90° yaw. Disabling its
    /// collider stops it registering as a contact again.
    /// </summary>
    public  void takeBranch()
    {
        if (PTC.coltag == "buildmat" && PTC.colobj != null)
        {
            PTC.colobj.transform.parent = player.transform.Find(beak); 
            PTC.colobj.transform.localPosition = Vector3.zero;
            PTC.colobj.transform.localRotation = Quaternion.Euler(0, 90, 0);
            PTC.colobj.GetComponent<BoxCollider>().enabled = false;
            takenMaterial = PTC.colobj;
        }
      }

	/// <summary>
	/// Hands all current poop to the chicks' food counter and empties the poop store.
	/// </summary>
	public void Feed() {
		if (PTC.coltag == "chicks" && PTC.coltag != null) {
			PTC.colobj.GetComponent<ChicksController> ().food += poopCurrent;
			poopCurrent = 0;
			btnFeed.SetActive (false);
		}
	}

    /// <summary>
    /// Adds one carried material to the nest on the current building place. Each call dims the
    /// place's particles to alpha 0.1 and consumes takenMaterial.
    /// </summary>
    public  void buildNest()
    {
        if (PTC.coltag == "BuildingPlace" && PTC.colobj != null)
        {
            Color col = PTC.colobj.transform.Find("Cube").transform.GetComponent<ParticleSystem>().startColor;
            PTC.colobj.transform.Find("Cube").transform.GetComponent<ParticleSystem>().startColor = new Color(col.r, col.g, col.b, 0.1f);
            // Only searches when no nest is cached yet; it checks Nest1 to Nest5 (Clone) children,
            // since i stops before 6.
            for (int i = 1; (nest == null && i < 6); i++)
            {
                if (PTC.colobj.transform.Find("Nest" + i.ToString() + "(Clone)") != null)
                {
                    nest = PTC.colobj.transform.Find("Nest" + i.ToString() + "(Clone)").gameObject;
                }
            }

            if (nest == null)
            {
                // First material: places a nest1 copy with count 1 and removes every other
                // building place that has no Nest1(Clone) child.
                nest = Instantiate(nest1);
                nest.transform.parent = PTC.colobj.transform;
                nest.transform.localPosition = Vector3.zero;
               
                    nest.GetComponent<counter>().count = 1;

                GameObject[] Places = GameObject.FindGameObjectsWithTag("BuildingPlace");
                foreach(GameObject place in Places)
                {
                    if (place.transform.Find("Nest1(Clone)") == null)
                    {
                        Destroy(place);
                    }
                }

            }
            else
            {
                // Later materials raise the count. Counts 2, 4, 6, 8 and 10 replace the model with
                // nest2 to nest6.
                nest.GetComponent<counter>().count = nest.GetComponent<counter>().count + 1;
                if (nest.GetComponent<counter>().count == 2)
                {
                    Destroy(nest);
                    nest = Instantiate(nest2);
                    nest.transform.parent = PTC.colobj.transform;
                    nest.transform.localPosition = Vector3.zero;
                }
                else
                if (nest.GetComponent<counter>().count == 4)
                {
                    Destroy(nest);
                    nest = Instantiate(nest3);
                    nest.transform.parent = PTC.colobj.transform;
                    nest.transform.localPosition = Vector3.zero;
                }
                else
                if (nest.GetComponent<counter>().count == 6)
                {
                    Destroy(nest);
                    nest = Instantiate(nest4);
                    nest.transform.parent = PTC.colobj.transform;
                    nest.transform.localPosition = Vector3.zero;
                }
                else
                if (nest.GetComponent<counter>().count == 8)
                {
                    Destroy(nest);
                    nest = Instantiate(nest5);
                    nest.transform.parent = PTC.colobj.transform;
                    nest.transform.localPosition = Vector3.zero;
                }
                else
                if (nest.GetComponent<counter>().count == 10)
                {
                    Destroy(nest);
                    nest = Instantiate(nest6);
                    nest.transform.parent = PTC.colobj.transform;
                    // At count 10 the place's collider is turned off and the nest is renamed
                    // "Nest", which AnimalEvents uses to stop offering the build button.
                    PTC.colobj.GetComponent<BoxCollider>().enabled = false;
                    nest.transform.localPosition = Vector3.zero;
                    nest.name = "Nest";
                    nest.GetComponent<BoxCollider>().enabled = true;
                }
            }

            Destroy(takenMaterial);
            takenMaterial = null;
        }
    }

    /// <summary>
    /// Shared animation code written by movement and actions and read by AnimUpdate: 0 idle, 1/2/5
    /// walk, 3 eat, 4 hop, 6/8 flap, 7/20 attack fly, 9 soar, 10 dive flap, 12 down, 13 landing.
    /// </summary>
    public  int animstate;
     
    public  Text TEXTMISS;
    public  Text TEXTINFO;
    /// <summary>
    /// Called every Play frame. It drains the action countdowns, lets active attack timers override
    /// animstate, and plays the clip for the current code.
    /// </summary>
    public  void AnimUpdate()
    {

		if (Input.GetKeyDown(KeyCode.P))
        {
            poopCurrent = poopMax;
        }

		if (Input.GetKeyDown(KeyCode.Z))
        {
            // Pressing Z erases every PlayerPrefs key, including the skill level read in Start.
            PlayerPrefs.DeleteAll();
        }
        // Eat and XP windows drain 16 times faster than the attack timers, which count real scaled
        // seconds.
        eatf -= Time.deltaTime*16;

        if (eatf < 0)
        {
            eatf = 0;
        }
        XPf -= Time.deltaTime*16;

        if (XPf < 0)
        {
            XPf = 0;
        }
      
        attackf -= Time.deltaTime;
        if (attackf < 0)
        {
            attackf = 0;
        }
        else
        {
            animstate = 4;
        }

        attackfBack -= Time.deltaTime;
        if(attackfBack < 0)
        {
            attackfBack = 0;
        }
        else
        {
            animstate = 6;
        }

        attackfull -= Time.deltaTime;
        if(attackfull < 0)
        {
            attackfull = 0;
        }

        // All clip speeds reset to 1 each frame so that only the chosen state's speed change stays
        // in effect.
        foreach (AnimationState st in anim)
        {
            st.speed = 1;

        }


        if (isJump)
        {
            jumpf -= Time.deltaTime;
            animstate = 7;
            if (jumpf < 0)
            {
                jumpf = 0;
                isJump = false;
            }
        }
        // While alive every code maps to a clip; after death only code 12 plays, running the
        // "Down" clip at double speed.
        if (healthCurrent > 0)
        {
            if (animstate == 0)
                anim.CrossFade("Idle");
            else
            if (animstate == 1)
            {
                foreach (AnimationState st in anim)
                {
                    st.speed = 2;

                }
                    anim.CrossFade("WalkFoward");
            }
                
            else
            if (animstate == 2)
                anim.CrossFade("WalkFoward");

            else
            if (animstate == 3)
                    anim.Play("Eat");
                else
			if (animstate == 10)
				anim.CrossFade("Flap1");
			else
            if (animstate == 4)
                {
                foreach (AnimationState st in anim)
                {
                    st.speed = 1;

                }
                anim.CrossFade("Hop");
            }
                else
            if (animstate == 20)
            {
                foreach (AnimationState st in anim)
                {
                    st.speed = 1;

                }
                anim.CrossFade("Atack Fly");
            }
            else
                if (animstate == 5)
            {
                
                   anim.Play("WalkFoward");
            }
                else
                if (animstate == 6)
            {
                foreach (AnimationState st in anim)
                {
                    st.speed = 3;

                }
                anim.CrossFade("Flap2");
            }
            else
            if (animstate == 7)
                anim.Play("Atack Fly");
            else
            if (animstate == 8)
            {
                foreach (AnimationState st in anim)
                {
                    st.speed = 1.5f;

                }
                anim.Play("Flap2");
            }
            else
            if (animstate == 9)
                anim.Play("Soar");
            else
            if (animstate == 13)
                
                    {
                anim.Play("Landing");
                foreach (AnimationState st in anim)
                {
                    st.speed = 1.5f;

                }
            }
          }
        else
       if (animstate == 12)
        {
            anim.Play("Down");
            foreach (AnimationState st in anim)
            {
                st.speed = 2;

            }
        }
      }
    public  void UpdateStatsNow()
    {
        UpdateStats();
    }
    public fadeStats inHp, ibEn, inFd, inWt;

    private Vector3 trForwardScale;
    /// <summary>
    /// Restores trForward's scale every frame, flattening its depth to 0.01 for one frame each
    /// second. It also runs hunger, which removes 2 food every 6 seconds, so foodMax 100 empties in
    /// 300 seconds. At zero food each tick costs 1 health and triggers the red fade.
    /// </summary>
    private void UpdateStats()
    {
        trForward.localScale = trForwardScale;

        trForwardTimer += Time.deltaTime;

        if (trForwardTimer > 1)
        {
            trForwardTimer = 0;
            trForward.localScale = new Vector3(trForwardScale.x, trForwardScale.y, 0.01f);
        }
        

        hungerTimer += Time.deltaTime;

        

        if (hungerTimer > 6)
        {
            hungerTimer = 0;
            
            foodCurrent -=2;

            if (foodCurrent <= 0)
            {
                healthCurrent --;
                ADS_COunter.Instance.ptime = 220;
                inFd.sas = 3;
                GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
                foodCurrent = 0;
          }
        }
        
        // Refreshes the level label from player info every Play frame.
        counterLEVEL.text = gm.playerInfo.PLEVEL.ToString();
    }

    GameManager gm;
    float maxspeed;
    public  Transform stPos;
    private void UpdateMovement()
    {


        // Speed is the energy percentage times the multiplier over 20, plus the base speed; e.g.
        // 50% energy and multiplier 0.6 give maxspeed + 1.5.
        runSpeed = energyCurrent * 100 / energyMax * runSpeed_multiplier / 20 + maxspeed; 


        // Both branches call RotatePlayer, so turning happens only when x is non-zero.
        if (gm.JoyPos.x < 0)
        {
            RotatePlayer();
        }
        else if (gm.JoyPos.x > 0)
        {
            RotatePlayer();
        }

        MovePlayer();
        
        if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0 && eatf == 0)
        {
            if (playerType == PlayerType.Bird)
            {
                animstate = 8;
            }
            else
            {
                animstate = 0;
            }
        }

        energyTimer += Time.deltaTime;
        // Idle regeneration runs every 0.15 seconds: +0.3 on the ground (about 2 per second) and
        // +0.05 in the air.
        if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0)
        {
            if (energyTimer > 0.15f)
            {
                energyTimer = 0;
                if (playerType == PlayerType.Bird)
                {
                    energyCurrent += 0.05f;
                }
                else
                {
                    energyCurrent += 0.3f;
                }

                if (energyCurrent >= energyMax)
                {
                    energyCurrent = energyMax;
                }

            }
        }
        else
        {
            // While the stick is moved only a bird drains energy, 0.5 per second; walking costs
            // nothing.
            if (gm.JoyPos.y > 0.5f)
            {
                if (energyTimer > 1)
                {
                    energyTimer = 0;
                    if (playerType == PlayerType.Bird)
                    {
                        energyCurrent -= 0.5f;
                    }


                    if (energyCurrent <= 0)
                    {
                        energyCurrent = 0;
                    }
                }
            }
            else
         if (gm.JoyPos.y < 0.5f)
            {
                if (energyTimer > 1)
                {
                    energyTimer = 0;
                    if (playerType == PlayerType.Bird)
                    {
                        energyCurrent -= 0.5f;
                    }


                    if (energyCurrent <= 0)
                    {
                        energyCurrent = 0;
                    }
                }
            }
        }
        // The fly button is shown only on the ground with more than 30 energy.
        if (energyCurrent <= 30)
        {
            if (playerType == PlayerType.Ground)
            {
                btnFly.SetActive(false);
            }
             }
        else
        {
            if (playerType == PlayerType.Ground)
            {
                btnFly.SetActive(true);
            }
        }

       
    }
    void UpdateDebug()
    {
    }
      float  energyTimer;
    bool swimbool;
    float hungerTimer, trForwardTimer;
    float oot;
    private float jumpf;
    public float jumptimer;
    public bool inair;
    public Transform trJump;
    public float jumpSpeed;

    float eattimer, XPtimer, eatf, XPf, attacktimer, attackf, attackfBack, attackfull;

    public GameObject[] animals;
    public Button btnHeal, btnSwipe, btnBeckAttack;
    public GameObject btnDown;
    public GBNHZshow lanridor;
    /// <summary>
    /// Sets up state before Start. It places the player at stPos, caches gm, the pigeon Animation
    /// and the Rigidbody, and sets fixed timers. After gm.LoadPlayerData it fills all stats, so the
    /// maxima should be in place first.
    /// </summary>
    void Awake()
    {
        player.transform.position = stPos.position;
        player.transform.rotation = stPos.rotation;
        jumptimer = 0.8f;
        maxspeed = runSpeed;
        trForwardScale = trForward.localScale;
        animals = GameObject.FindGameObjectsWithTag("Animal");
        player.GetComponent<Rigidbody>().useGravity = true;
        gm = GetComponent<GameManager>();
        anim = GameObject.Find("PigeonVer1.1").GetComponent<Animation>();
        playerBody = player.GetComponent<Rigidbody>();
        animstate = 0;
        eattimer = 2;
        XPtimer = 2;
        attacktimer = 0.8f;
        gm.LoadPlayerData();

        healthCurrent = healthMax;
        energyCurrent = energyMax;
        foodCurrent = foodMax;
        // The poop capacity is fixed at 10 regardless of inspector or loaded values.
        poopMax = 10;
        poopCurrent = 0;

        if(gm.playerInfo.PLEVEL <= 1)
        {
            gm.playerInfo.PLEVEL = 1;
        }

        // Only true when healthMax itself is zero or less; energy then comes from saved PENERGY.
        if (healthCurrent <= 0)
        {
            healthCurrent = healthMax;
            energyCurrent = gm.playerInfo.PENERGY;
            foodCurrent = foodMax;

            if (gm.playerInfo.PLEVEL <= 1)
            {
                gm.playerInfo.PLEVEL = 1;
            }
        }


    }

    /// <summary>
    /// Restores normal time and starts the respawn sequence in the death coroutine.
    /// </summary>
    public void NewLife()
    {
		tmp.text += "IT's ALIF";
     
        Time.timeScale = 1;
        StartCoroutine(death());
    }
    /// <summary>
    /// After 1.2 seconds it plays the respawn sound and fades. It then refills the stats, swaps the
    /// lose screen for the game screen and resumes Play. After 3.5 more seconds it hides the fade
    /// image and clears oneDeath so a later death is handled again. Finally it reports currentLevel
    /// as an event.
    /// </summary>
    IEnumerator death()
    {

        yield return new WaitForSeconds(1.2f);
        SoundPlay("soundRespawn");
		tmp.text += "EnteredCOur";
        FadeDeath.GetComponent<FadeRed>().StartFade();
        yield return new WaitForSeconds(0.1f);
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        foodCurrent = foodMax;
        GameManager.Instance.screenGame.SetActive(true);
       
        gm.screenLose.SetActive(false);
        GameManager.Instance.gameState = GameManager.GameState.Play;
        Time.timeScale = 1;
        yield return new WaitForSeconds(3.5f);
        FadeDeath.GetComponent<Image>().enabled = false;

        oneDeath = false;

        FindObjectOfType<LANRIDORFlurry>().pSetEventKeyVal("Player died at level", currentLevel.ToString());
    }
    public  Image barHealth,barEnergy,barFood,barPoop,barFat;
    public int countAds;

   
   
    /// <summary>
    /// Plays the win sound, hides the "GameMenu" object and hands off to gm.Win.
    /// </summary>
    public void WINWIN()
    {
		SoundPlay ("soundWin");
		GameObject.Find ("GameMenu").SetActive (false);
		gm.Win ();
    }
    /// <summary>
    /// Pays 50 currency for a dew pickup and 75 for nectar, and both can pay in one call. Every
    /// fourth payout calls ShowNow on the GBNHZshow object and resets countAds.
    /// </summary>
    public void AddGold()
    {
        isNonFood = true;
        if (isDew)
        {
			GameManager.Instance.playerInfo.xpCurrency += 50;
            isDew = false;
            SoundPlay("soundLvl");
            GameManager.Instance.bntGold.SetActive(false);
			countAds++;
			if (countAds >= 4) {
				GameObject.Find ("GBNHZshow").GetComponent<GBNHZshow> ().ShowNow ();
				countAds = 0;
			}
		}
	
        if (isNektar)
        {
			GameManager.Instance.playerInfo.xpCurrency += 75;
			isNektar = false;
            SoundPlay("soundLvl");
			countAds++;
			GameManager.Instance.bntGold.SetActive(false);
			if (countAds >= 4) {
				GameObject.Find ("GBNHZshow").GetComponent<GBNHZshow> ().ShowNow ();
				countAds = 0;
			}
			}
	
	}

    public int currentWofs;
    public int currentEat;
    public int currentLevel;
    public int currentHair, currentBear,  currentColor, currentHorse, currentChild, currentFox, currentStag;
   
    void UpdateMissionCheck()
    {

    }
    private UpgradeManager SP;
    public Text counterLEVEL;
    public PlayerTriggerCollider PTC, PTCBack;
    public bool isFly;
    public GameObject btnFood, btnBranch, btnBuildNest, btnClsePoop;

    Vector3 vel;
    bool isJump;
    public float timeLeftt;

	public string[] stayAnims;

	public Animation anim;

    bool bload;
    float times;
    /// <summary>
    /// Blocks raycasts on the fader image and advances times by 0.001 per call.
    /// </summary>
    void Loading()
    {
        FaderImage.raycastTarget = true;
        times += 0.001f;
    }

    public GameObject FadeDeath;
    public Image FaderImage;
    float alpha;

	float XPforRun;

	int txt;

	bool ColliderCheck, EatfCheck, XPCheck, DestroyCheck, DestroyCheckXP;

	public bool isNektar, isDew;

    public GameObject nest;
    Rigidbody playerBody;
    public Text tmp;
    public bool isNonFood = true;

    /// <summary>
    /// Movement runs before the stats, animation and contact checks, so they see this frame's
    /// animstate and PTC. The clamping and bar updates run in every game state.
    /// </summary>
    void Update()
    {
        if (gm.gameState == GameManager.GameState.Play)
        {
            UpdateMovement();
		}

		textTotem.text = scoresTotem.ToString();


		// When gm.PL's Rigidbody falls at 4 units per second or faster while in ground mode, the
		// player switches to flying and the fall is capped at 0.5.
		if (gm.PL.GetComponent<Rigidbody>().velocity.y <= -4 && playerType == PlayerType.Ground)
        {
            Fly();
			playerBody.velocity = new Vector3(playerBody.velocity.x, -0.5f, playerBody.velocity.z);
        }


        if (isTurbo)
        {
			timeTurbo -= Time.unscaledDeltaTime;
            if (timeTurbo > 0)
            {
                runSpeed_multiplier = 1f;
                player.GetComponent<TrailRenderer>().enabled = true;
                TurboBottom.SetActive(true);
            }
            else
            {
                player.GetComponent<TrailRenderer>().enabled = false;
                runSpeed_multiplier = 0.6f + PlayerPrefs.GetInt("Skill_1_lvl") / 30f;
                isTurbo = false;
                TurboBottom.SetActive(false);
            }
        }

       // The down button appears only below a height of -16 and when not in ground mode.
       if (player.transform.position.y > -16)
        {
            btnDown.SetActive(false);
        }
      else if (playerType != PlayerType.Ground)
        {
            btnDown.SetActive(true);
        }

        // At or under 25% health, each drop below the last recorded whole value pulses inHp. E.g.
        // healthMax 100, hpCheck 21 and health 20 give one pulse and hpCheck 20.
        if (healthCurrent*100/healthMax <= 25)
        {
            if(hpCheck > healthCurrent)
            {
                inHp.sas = 3;
                hpCheck = (int)healthCurrent;
            }
       
        }
        else
        {
            hpCheck = (int)healthCurrent;
        }


        if (healthCurrent <= 0 && !oneDeath)
        {
            oneDeath = true;
            animstate = 12;
            gm.Lose();
        }


        if(speedTimer > 0)
        {
            speedTimer -= Time.deltaTime;
        }
        else
        {
            speedTimer = 0;
            Damage = defaultDamage;
        }

		barHealth.fillAmount = healthCurrent / healthMax;
		barEnergy.fillAmount = energyCurrent / energyMax;
		barFood.fillAmount = foodCurrent / foodMax;
		barPoop.fillAmount = poopCurrent / poopMax;

        if (healthCurrent > healthMax)
        {
            healthCurrent = healthMax;
        }
        if (energyCurrent > energyMax)
        {
            energyCurrent = energyMax;
        }
        if (foodCurrent > foodMax)
        {
            foodCurrent = foodMax;
        }
        // The poop button shows only once the store is full and hides once it is empty; in between
        // it keeps its last state.
        if (poopCurrent > poopMax)
        {
            poopCurrent = poopMax;
        }
        if (poopCurrent == poopMax)
        {
            btnPoop.SetActive(true);
        }
        if (poopCurrent == 0)
        {
            btnPoop.SetActive(false);
        }

		if (gm.gameState == GameManager.GameState.Play) {
			UpdateStats ();
			AnimUpdate ();
			AnimalEvents ();
			UpdateMissionCheck ();

			UpdateDebug ();
		}
    }

}
