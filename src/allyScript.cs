/*
 * Drives an animal that wanders near its spawn point. When its health reaches zero it either
 * becomes an ally (a 50% chance) or respawns at its start position 1.3 s later. Allies follow the
 * "Player" object and chase aggressive BotController targets that enter their trigger. The wander
 * state flags are flipped by rare per-frame random rolls, so how often behaviour changes depends
 * on the frame rate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class allyScript : MonoBehaviour
{
    public bool isAlly;
    public bool needFight;
    public int lvlNeed;
    public GameObject peria;
    public float turnSpeed;
    /// <summary>
    /// Update flips these flags only on a roll of 0 or 200 out of 201, which is about a 1 in 201
    /// chance per frame for each.
    /// </summary>
    bool changeRot;
    bool changeStand;
    bool changeWalkRot;
    public Animation anim;
    GameObject pl;
    GameObject enemy;
    public float damage;
    Vector3 startPos;
    public Texture[] horseTexture;
    public SkinnedMeshRenderer mat;
    public string[] stayAnims;

    public bool iFuckedWithYou;
    public bool iAmYourChild;
    // Start is called before the first frame update
    void Start()
    {
        pl = GameObject.Find("Player");
        startPos = transform.position;
        // Only rolls 0 and 1 set changeStand, and rolls 2 to 9 leave its default of false, so this
        // changes nothing except about one spawn in ten starting out walking.
        int roll = UnityEngine.Random.Range(0, 10);
        if(roll == 0) {
            changeStand = false;
        }
        if(roll == 1) {
            changeStand = true;
        }

        // Picks a random texture. An empty horseTexture array makes index 0 throw.
        mat.material.mainTexture = horseTexture[UnityEngine.Random.Range(0, horseTexture.Length)];
        // A child is drawn at 0.6 scale.
        if(iAmYourChild) {
            iFuckedWithYou = true;
            transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
    }
    public void GetHit()
    {
        anim.CrossFade("L");
        // The coroutine is started by name, so the string must match the Per method.
        StartCoroutine("Per");
    }
    IEnumerator Per()
    {
        peria.SetActive(true);
        yield return new WaitForSeconds(1f);
        peria.SetActive(false);
    }
    public float healthCurrent = 30;
    void Update()
    {

        // Health is set to 10 so this block runs only once per defeat. Each defeat also awards 10
        // xpCurrency.
        if(healthCurrent <= 0) {
            healthCurrent = 10;
            GameManager.Instance.playerInfo.xpCurrency += 10;
            if(UnityEngine.Random.Range(0f, 1f) <= .5) {
                isAlly = true;
                GameManager.Instance.allyCounter++;
                // The "ally" tag is what OnCollisionEnter checks when these animals collide with
                // each other.
                tag = "ally";
                Debug.Log("became ally");
            } else {
                StartCoroutine("death");
                Debug.Log("died");
            }
        }
        // Keeps the model upright by zeroing pitch and roll and keeping only yaw.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        if (isAlly)
        {
            // An enemy is only pursued while the ally is within 100 units of the player. Otherwise
            // the ally falls back to plain following.
            if (enemy != null && Vector3.Distance(transform.position, pl.transform.position) < 100)
            {
                if (enemy.GetComponent<BotController>().agressive && enemy.GetComponent<BotController>().healthCurrent > 0)
                {
                    transform.rotation = Quaternion.LookRotation(enemy.transform.position - transform.position, Vector3.up);
                    if (Vector3.Distance(transform.position, enemy.transform.position) > 3)
                    {
                        anim.CrossFade("WalkFoward");
                        // Moves at 1.7 × 6 = 10.2 units per second while chasing.
                        transform.position += transform.forward * 1.7f * 6 * Time.deltaTime;
                    }
                    else
                    {
                        anim.CrossFade("Hop");
                        // There is a 1 in 100 chance per frame of dealing damage, so at 60 fps
                        // that is about 0.6 hits per second.
                        int roll = UnityEngine.Random.Range(0, 100);
                        if (roll == 0)
                        {
                            enemy.GetComponent<BotController>().healthCurrent -= damage;
                        }
                    }
                }
                else
                {
                    // A target that is no longer aggressive or has no health left is dropped, and
                    // the ally heads back to the player.
                    enemy = null;
                    transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);
                    if (Vector3.Distance(transform.position, pl.transform.position) > 8)
                    {
                        transform.position += transform.forward * 1.7f * 6 * Time.deltaTime;
                        anim.CrossFade("WalkFoward");
                    }
                    else
                    {
                        // Picks a random idle clip whenever the walk clip is not playing.
                        if (!anim.IsPlaying("WalkFoward"))
                        {
                            anim.CrossFade(stayAnims[UnityEngine.Random.Range(0, stayAnims.Length)]);
                        }
                    }
                }
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);
                if (Vector3.Distance(transform.position, pl.transform.position) > 8)
                {
                    anim.CrossFade("WalkFoward");
                    // Follows at only 1.7 units per second when there is no enemy, compared with
                    // 10.2 while chasing.
                    transform.position += transform.forward * 1.7f * 1 * Time.deltaTime;
                }
                else
                {
                    if (!anim.IsPlaying("WalkFoward"))
                    {
                        anim.CrossFade(stayAnims[UnityEngine.Random.Range(0, stayAnims.Length)]);
                    }
                }
            }
        }
        else
        {
            int roll = UnityEngine.Random.Range(0, 201);
            if (roll == 0)
            {
                changeStand = false;
            }
            if (roll == 200)
            {
                changeStand = true;
            }
            if (changeStand)
            {
                int rollRot = UnityEngine.Random.Range(0, 201);
                if (rollRot == 0)
                {
                    changeRot = false;
                }
                if (rollRot == 200)
                {
                    changeRot = true;
                }
                int rollWalkRot = UnityEngine.Random.Range(0, 201);
                if (rollWalkRot == 0)
                {
                    changeWalkRot = false;
                }
                if (rollWalkRot == 200)
                {
                    changeWalkRot = true;
                }


                // Turns at turnSpeed degrees per second only while changeWalkRot is set, and
                // changeRot chooses the direction.
                if (changeWalkRot)
                {

                    if (changeRot)
                    {
                        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y - turnSpeed * Time.deltaTime, 0);
                    }
                }
                anim.Play("WalkFoward");
                // Wandering walks forward at 1 unit per second.
                transform.position += transform.forward * Time.deltaTime;
                // Beyond 10 units from the spawn point, it adds a turn at twice turnSpeed so it
                // circles rather than walking straight away.
                if (Vector3.Distance(transform.position, startPos) > 10)
                {
                    transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y - turnSpeed * 2 * Time.deltaTime, 0);
                }
            }
            else
            {
                if (!anim.IsPlaying("WalkFoward"))
                {
                    anim.CrossFade(stayAnims[UnityEngine.Random.Range(0, stayAnims.Length)]);
                }
            }
        }
    }


    private void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.CompareTag("ally")) {
            // Pushes this body back along the reversed collision impulse when it touches another
            // ally.
            GetComponent<Rigidbody>().AddForce(coll.impulse*-1);
        }
    }
    private void OnTriggerStay(Collider coll)
    {
        if(isAlly)
        {
            if (coll.CompareTag("Animal"))
            {
                // Keeps the first Animal found. Any Animal leaving the trigger clears enemy, even
                // if it was a different one.
                if (enemy == null)
                {
                    enemy = coll.gameObject;
                }
            }
        }
    }
    private void OnTriggerExit(Collider coll)
    {
        if (isAlly)
        {
            if (coll.CompareTag("Animal"))
            {
                enemy = null;
            }
        }
    }
    /// <summary>
    /// Until this finishes, health stays at 10, so Update does not trigger another defeat.
    /// </summary>
    IEnumerator death()
    {
        yield return new WaitForSeconds(1.3f);
        transform.position = startPos;
        healthCurrent = 30;
    }

}
