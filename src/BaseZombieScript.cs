/*
 * Drives a pooled zombie enemy. onSpawn resets its health and state, finds the player and HUD, and
 * starts a per-frame coroutine that steers a NavMeshAgent toward the player. Inside stopDistance
 * the zombie turns to face the player and starts startFire, which damages the player every
 * attackRate seconds. Damage comes in through setDamage, called from explosion and mine triggers
 * or from outside. The first hit that takes health to zero or below raises OnEnemyKilled, stops
 * movement and attacks, plays the death effects, and hands the object back through Recycle after
 * recycleDelay. Subclasses hook into OnStartingFire, OnGunFired and playDeathAnimation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;

public class BaseZombieScript : MonoBehaviour
{
    public static event System.Action OnEnemyKilled;

	public GameObject headArea;
    public Animation anim;
    public AnimationClip clip;

    private float MAX_HEALTH;

    public float rotationSpeed;

    public float moveSpeed;

    private GameObject target;
    private float health;
	private float stopDistance;
    private PlayerScript playerScript;
	private bool isFiring;
	private bool isAlive;

    private Transform targetTransform;
    private NavMeshAgent self;
	private float distance;

    public float attackRate;
    public float attackDamage;
    public float recycleDelay;

    public AudioSource deathSound;
    public AudioSource attackSound;
    private HudScript hud;

	private float offsetForShake = -1f;

    void Start()
    {
        
    }

    /// <summary>
    /// Called each time the zombie comes out of the pool, so every per-life field is reset here
    /// rather than in Start.
    /// </summary>
    public void onSpawn(float pHealth, float pStopDistamce)
    {
        Constants.totalSpawn += 1;
        
        if (Constants.totalEnemies < Constants.totalSpawn)
        {
            // Destroy takes effect at the end of the frame, so the rest of this call still runs.
            GameObject.Destroy(this.gameObject);
        }

        MAX_HEALTH = health = pHealth;
		stopDistance = pStopDistamce;
		isAlive = true;
		isFiring = false;

		gameObject.collider.enabled = true;
        headArea.SetActive(true);
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

        // The agent, player and PlayerScript lookups happen on the first spawn only and are reused
        // on later spawns of the same object.
        if (self == null)
        {
            self = gameObject.GetComponent<NavMeshAgent>();
            target = GameObject.FindGameObjectWithTag("Player");
            targetTransform = target.transform;
            playerScript = target.GetComponent<PlayerScript>();        
        }

        if(self != null)
        {
            self.enabled = true;
            self.stoppingDistance = stopDistance;
		    // Started by name so that stopMovement can end it with StopCoroutine by name, which
		    // only works for coroutines started with a string.
		    StartCoroutine("moveToTargetNavMesh");
        }

        if (anim != null)
        {
            anim.wrapMode = WrapMode.Loop;
            anim.clip = anim.GetClip("run");
            anim.Play();
        }
    }

    IEnumerator moveToTargetNavMesh()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

			//shake the screen and come back to its position
			offsetForShake *= -1f;
			// The sign flips every frame, so the tiny sideways nudge alternates and cancels out
			// over each pair of frames.
			transform.Translate( 0.000001f * offsetForShake, 0, 0 );

            if (target != null)
            {
                if(!playerScript.isPlayerDead())
                {
                    distance = Vector3.Distance(targetTransform.position, transform.position);

                    // Chase outside stopDistance and stop attacking; inside it, turn and attack once.
                    // isFiring stops startFire from restarting every frame.
                    if (distance > stopDistance)
                    {
                        if (isFiring)
                        {
                            stopFiring();
                        }
                        self.destination = targetTransform.position;
                    }
					else if ( !isFiring )
                    {
                        transform.LookAt(targetTransform.position);
                        startFiring();
                    }
                }
                else
                {
                    if (isFiring)
                    {
                        stopFiring();
                    }
                }
            }

            // At normal game speed _sync returns null, so the loop runs once per frame; while
            // paused it waits inside Methods.PauseRoutine.
            yield return Methods._sync(this);
        }
    }

	private void stopFiring()
	{
		isFiring = false;
		StopCoroutine( "startFire" );
	}

	private void startFiring()
	{
		isFiring = true;
        OnStartingFire();
		StartCoroutine( "startFire" );
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name.Equals("A_Explosion"))
        {
            setDamage(Constants.AIRSTRIKE_DAMAGE);
        }
        else if (collider.name.Equals("Mine"))
        {
            var mineScript = collider.GetComponent<MineItemScript>();
            setDamage(mineScript.Damage);
            mineScript.onRecycle();
        }
    }

    private void updateHealthBar()
    {

    }

	/// <summary>
	/// Health keeps dropping below zero on later hits, but the isAlive check lets the kill handling
	/// below run only once.
	/// </summary>
	public void setDamage(float damage)
	{
		health -= damage;

        updateHealthBar();

		if (health <= 0 && isAlive)
		{
            LMC.g_enemyUnitsRemaining--;
            if (OnEnemyKilled != null) OnEnemyKilled();
			isAlive = false;

			transform.collider.enabled = false;
			stopFiring();
			stopMovement();

            if (self != null)
            {
                self.enabled = false;
            }
			
			//distance shot
			float distance = Vector3.Distance( playerScript.gameObject.transform.position, gameObject.transform.position );
			
			// A kill made from more than 35 world units away counts as a distance shot on the HUD.
			if ( distance > 35f )
			{
				hud.ShowDistanceShot();
			}
			
            playDeathAnimation();
			StartCoroutine( "recycleSelf" );
		}
	}

	private void stopMovement()
	{
        if (self != null)
        {
		    StopCoroutine( "moveToTargetNavMesh" );
        }
	}

	/// <summary>
	/// Waits recycleDelay seconds so the death animation and sound can play before the object
	/// returns to the pool.
	/// </summary>
	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds( recycleDelay );
		this.Recycle();
	}

    public virtual void playDeathAnimation()
    {
        headArea.SetActive(false);

        Methods.playSound(deathSound);
        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");

        if (anim != null)
        {
            anim.Stop();
            anim.wrapMode = WrapMode.Once;
            anim.clip = anim.GetClip("death");
            anim.Play();
        }
    }
	
    IEnumerator startFire()
    {
        // Each pass deals attackDamage once, then waits attackRate seconds; it ends when the
        // player dies or walks out of stopDistance.
        while(!playerScript.isPlayerDead())
        {
            OnGunFired();

            if (anim != null)
            {
                anim.wrapMode = WrapMode.Loop;
                anim.clip = anim.GetClip("attack01");
                anim.Play();
            }

            attackSound.Play();
            playerScript.setDamage(attackDamage);
            playerScript.BloodSplat.Play();
            Constants.isGotHit = true;
            hud.playHitEffect();

            // WaitForSeconds counts scaled time, so attacks stall while Time.timeScale is 0.
            yield return new WaitForSeconds(attackRate);
        }
    }

    public virtual void OnGunFired()
    {
		this.transform.LookAt(playerScript.transform.position);
    }

    public virtual void OnStartingFire()
    {
        
    }

    void animateMuzzle()
    {
		
    }

    void onMuzzleComplete()
    {
		
    }
    
    public GameObject getTarget()
    {
        return target;
    }
}
