/*
 * Runs a boss fight with a top body that throws bombs from set spots and a bottom body that
 * charges across the arena and can be stomped. MainAttack runs three bomb volleys through
 * throwBombs, then hands over to bottomAttack, which turns on the collider so OnTriggerEnter can
 * route foot contacts to hit. Each hit lowers health by one, hides one health bar segment, and
 * calls restartAttack to begin the next cycle. On the final hit, bossDeath runs a timed cutscene:
 * the death animation, finalExplode, and then the key reveal. startHealth must finish before the
 * first hit, because it fills the segment fields that hit hides.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class boss3 : MonoBehaviour
{
	//attack poses
	public GameObject Top;
	public GameObject Bottom;
	public GameObject topSpawn1;
	public GameObject topSpawn2;
	public GameObject topSpawn3;
	public GameObject BottSpawn1;
	public GameObject BottSpawn2;
	
	//spawned objects
	public GameObject bombRunner;
	public GameObject bombSpawn1;
	public GameObject bombSpawn2;
	public GameObject mutoid;
	
	//animations
	public Animation topSpider;
	public Animation bottomSpider;
	
	/// <summary>
	/// Starts at five to match the five segment fields bhealtha to bhealthe, one per hit.
	/// </summary>
	public int health = 5;
	
	public GameObject poof;
	public GameObject poofattach;
	
	public bool canHit = true;
	public GameObject key;
	public GameObject controls;
	public GameObject letterbox;
	public GameObject cam;
	public GameObject bossHealth;
	public GameObject bhealtha;
	public GameObject bhealthb;
	public GameObject bhealthc;
	public GameObject bhealthd;
	public GameObject bhealthe;
	
	/// <summary>
	/// Value sent with the ApplyDamage message to the player on contact.
	/// </summary>
	public int damage = 1;
	public GameObject bossCannon;
	public AudioSource SoundBossDeath;
	public AudioSource songKeyMusic;
	public AudioSource soundBossLaugh;
	public AudioSource soundBossHit;
	public AudioSource soundBossIntro;
	public AudioSource soundBossTrain;
	public GameObject mainPlayer;
	public Transform thisTransform;
	public GameObject hud;
	/// <summary>
	/// Cleared on the first torpedo contact, so the repeating attackSwing is only scheduled once.
	/// </summary>
	public bool canStartAttack = true;
	public GameObject squid;
	
	public GameObject partics;
	public projectileTurret rightBomb;
	public projectileTurret leftBomb;
	
	public GameObject rightBombParts;
	public GameObject leftBombParts;
	
	public	GameObject deadSpider;
	public	Animation deadSpiderAnim;
	
	public GameObject finalPoof;
	public GameObject finalPoofPlace;
	public float finalExplodeTime = 1.0f;
	
	public	GameObject removeRock;
	public	GameObject rock;
	
	/// <summary>
	/// True only for the first cycle, so the bombRunner wave from bomb1 joins MainAttack only from
	/// the second cycle on, after restartAttack clears it.
	/// </summary>
	public bool firstattack = true;
	
	public GameObject deathObject;
	
	// Use this for initialization
	public virtual void Start ()
	{
		letterbox = GameObject.Find("bg3");
		cam = GameObject.Find("cam2");
		thisTransform = transform;
		mainPlayer= GameObject.Find("dude");
				
		
		// Looping keeps the run clip going for the whole charge until bossDeath stops it; the 0.6
		// speed makes the hit clip play slower than authored.
		bottomSpider["run"].wrapMode = WrapMode.Loop;
		bottomSpider["hit"].speed = 0.6f;

	}

	/// <summary>
	/// The 0.3 second wait comes after activating the bar and before looking up its segments.
	/// </summary>
	public virtual IEnumerator startHealth()
	{
		bossHealth = GameObject.Find("bossHealth");
		bossHealth.gameObject.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(0.3f);
		bhealtha = GameObject.Find("bhealtha");
		bhealthb = GameObject.Find("bhealthb");
		bhealthc = GameObject.Find("bhealthc");
		bhealthd = GameObject.Find("bhealthd");
		bhealthe = GameObject.Find("bhealthe");

	}

	/// <summary>
	/// One cycle takes about 12 seconds: three volleys 4 seconds apart at topSpawn1, topSpawn2 and
	/// topSpawn1 again, then the top parks at topSpawn3 and the bottom charge begins.
	/// </summary>
	public virtual IEnumerator MainAttack()
	{
		//do complete attack here
		
				
		rightBombParts.particleEmitter.emit = true;
		leftBombParts.particleEmitter.emit = true;		
		StartCoroutine(throwBombs());
		Debug.Log("pos1");
		Top.transform.position = topSpawn1.transform.position;
		topSpider.Play("Bombthrow");
		if(!firstattack)
		StartCoroutine(bomb1());
		yield return new WaitForSeconds(4);

		

		
		rightBombParts.particleEmitter.emit = true;
		leftBombParts.particleEmitter.emit = true;		
		StartCoroutine(throwBombs());

		Debug.Log("pos2");
		Top.transform.position = topSpawn2.transform.position;
		topSpider.Play("Bombthrow");
		yield return new WaitForSeconds(4);

		
		rightBombParts.particleEmitter.emit = true;
		leftBombParts.particleEmitter.emit = true;		
		StartCoroutine(throwBombs());
		Debug.Log("pos3");
		Top.transform.position = topSpawn1.transform.position;
		topSpider.Play("Bombthrow");
		yield return new WaitForSeconds(4);

		
		Top.transform.position = topSpawn3.transform.position;
		
		bottomAttack();
	}

	/// <summary>
	/// The right particles stop and the left bomb fires at 1.5 seconds; the left particles stop and
	/// the right bomb fires 0.67 seconds later. The 2.17 seconds in total fits inside each 4 second
	/// volley window.
	/// </summary>
	public virtual IEnumerator throwBombs()
	{
		yield return new WaitForSeconds(1.5f);
		rightBombParts.particleEmitter.emit = false;
		leftBomb.shooting();
		yield return new WaitForSeconds(0.67f);
		leftBombParts.particleEmitter.emit = false;
		rightBomb.shooting();

		
	}
	
	/// <summary>
	/// Enabling the collider here is what lets stomps land. hit and bossDeath turn it off again.
	/// </summary>
	public virtual void bottomAttack()
	{
		Bottom.transform.position = BottSpawn1.transform.position;
		iTweenEvent.GetEvent(Bottom, "goleft").Play();
		// A yaw of 270 degrees turns the bottom to face the direction of the goleft tween.
		Bottom.transform.eulerAngles = new Vector3(0, 270,  0);
		bottomSpider.Play("run");
		collider.enabled = true;
		soundBossTrain.Play();
		
		
	}
	
	/// <summary>
	/// The next MainAttack starts 5 seconds after the hit: 2 seconds before the bottom resets to
	/// BottSpawn1, then 3 more before the laugh.
	/// </summary>
	public virtual IEnumerator restartAttack()
	{
		firstattack = false;
		yield return new WaitForSeconds(2);
			
		Bottom.transform.position = BottSpawn1.transform.position;
		yield return new WaitForSeconds(3);
		soundBossLaugh.Play();
		StartCoroutine(MainAttack());
		yield return new WaitForSeconds(3);


	}
	
	/// <summary>
	/// Called every 8 seconds by InvokeRepeating from OnTriggerEnter, until bossDeath cancels it.
	/// </summary>
	public virtual void attackSwing()
	{
		
		transform.position = new Vector3(0, 0, 0);
			
		topSpider.Play("attack");
		partics.particleEmitter.emit = true;
		
		StartCoroutine(stopParts());

		
	
	}
	
	public virtual IEnumerator bomb1()
	{
		// Spawn points alternate 2, 1, 2, 1, 2.
		Instantiate(bombRunner, bombSpawn2.transform.position, bombSpawn2.transform.rotation);
		yield return new WaitForSeconds(2);
		
		Instantiate(bombRunner, bombSpawn1.transform.position, bombSpawn1.transform.rotation);
		yield return new WaitForSeconds(2);
		
		Instantiate(bombRunner, bombSpawn2.transform.position, bombSpawn2.transform.rotation);
		yield return new WaitForSeconds(2);
		
		Instantiate(bombRunner, bombSpawn1.transform.position, bombSpawn1.transform.rotation);
		yield return new WaitForSeconds(2);
		
		Instantiate(bombRunner, bombSpawn2.transform.position, bombSpawn2.transform.rotation);
	}
	
	/// <summary>
	/// Shared by attackSwing and introScene, so each burst of partics lasts one second.
	/// </summary>
	public virtual IEnumerator stopParts()
	{
		yield return new WaitForSeconds(1);
		partics.particleEmitter.emit = false;
	
	}
	
	public virtual IEnumerator hit()
	{
		// canHit is cleared in the two branches below and set again after one second, so several
		// foot contacts in that second count as one hit.
		if(canHit)
		{

		Instantiate(poof, poofattach.transform.position, poofattach.transform.rotation);
		soundBossHit.Play();
		// The health checks run top to bottom and each branch lowers health, so the lowest case
		// must be tested first. Otherwise a hit at 3 would drop to 2 and then match the next check
		// in the same call. Hits at 5, 4 and 3 share the last branch, each hiding its own segment.
		if (health == 1)
		{
			
			StartCoroutine(bossDeath());
			// The last segment is hidden and health reaches 0, so no branch matches on later
			// calls.
			bhealtha.gameObject.SetActiveRecursively(false);
			
			health = 0;
			collider.enabled = false;
			

		}
		if (health == 2)
		{
			
			StartCoroutine(restartAttack());
			bhealthb.gameObject.SetActiveRecursively(false);
			health = 1;
			bottomSpider.Play("hit");
			collider.enabled = false;
			canHit = false;
			
			

		}
		if (health >= 3)
		{
			StartCoroutine(restartAttack());
			(health == 5 ? bhealthe : health == 4 ? bhealthd : bhealthc).gameObject.SetActiveRecursively(false);
			health = health - 1;
			bottomSpider.Play("hit");
			collider.enabled = false;
			canHit = false;

		}
		}
		yield return new WaitForSeconds(1);
		canHit = true;
	
	
	}
	public virtual IEnumerator BossDeathAudio()
	{
		// Looked up by name so the boss track is removed before the death sound plays 1.2 seconds
		// later.
		GameObject bossMusic = GameObject.Find("bossMusic");
		if(bossMusic)
			Destroy(bossMusic);
		
		yield return new WaitForSeconds(1.2f);
		SoundBossDeath.Play();
		
		
	}
	
	public virtual IEnumerator bossDeath()
	{
		// Objects tagged destroyall are removed at once, which clears any spawned hazards left in
		// play.
		GameObject[] clones = GameObject.FindGameObjectsWithTag("destroyall");
		for (int i = 0, l = clones.Length; i < l; i++)
			{
			Destroy(clones[i]);
			}
		StartCoroutine(BossDeathAudio());
		collider.enabled = false;
		
		cameraWithYoffset camScript = cam.GetComponent<cameraWithYoffset>();
		PlatformController dude = mainPlayer.GetComponent<PlatformController>();
		dude.cutsceneMain(); 
		camScript.boss();
		CancelInvoke("attackSwing");
		
		bottomSpider.Stop("run");
		
		// Timeline from the last hit: the death object appears at 3 seconds, the key moves at 9
		// seconds, and the cutscene ends at 14 seconds.
		yield return new WaitForSeconds(3);
		
		deathObject.gameObject.SetActiveRecursively(true);
		
		deadSpiderAnim.Play("die");
		
		StartCoroutine(finalExplode());
		
		yield return new WaitForSeconds(1);
				
		yield return new WaitForSeconds(5);
		
		GameObject deathSound= GameObject.Find("soundBossDeath");
		if(deathSound)
			Destroy(deathSound);
		
		
		iTweenEvent.GetEvent(key, "keyMove").Play();
		iTweenEvent.GetEvent(key, "spin").Play();
		
		songKeyMusic.Play();
		
		
		camScript.key();
				
			
		yield return new WaitForSeconds(5);
				dude.cutsceneEnd(); 
		
		
	}
	public virtual void OnTriggerEnter (Collider other)
	{
			// The three checks are independent, so a single contact can match more than one tag.
			if (other.gameObject.CompareTag ("foot"))
			{
			StartCoroutine (hit ());
			}
			if (other.gameObject.CompareTag ("Player"))
			{
			other.gameObject.BroadcastMessage ("ApplyDamage", damage);
			
			}
			if (other.gameObject.CompareTag ("torpedo") && canStartAttack == true)
			{
				Debug.Log ("invoke the wrath of the Paperpus");
				// The first swing comes 1 second after the torpedo contact and then repeats every
				// 8 seconds.
				InvokeRepeating ("attackSwing", 1, 8);
				canStartAttack = false;
			}
	}
	
	public virtual void introScene()
	{
		StartCoroutine(throwIntroBombs());
		topSpider.Play("intro");
		soundBossIntro.Play();
		partics.particleEmitter.emit = true;
		
		StartCoroutine(stopParts());
		
	}
	public virtual IEnumerator throwIntroBombs()
	{
		// The 4.26 second delay times the first throw within the intro clip. Unlike throwBombs,
		// only the left particles are switched off.
		yield return new WaitForSeconds(4.26f);
		
		leftBomb.shooting();
		yield return new WaitForSeconds(0.7f);
		leftBombParts.particleEmitter.emit = false;

		rightBomb.shooting();


	}
	
	public virtual IEnumerator finalExplode()
	{
		yield return new WaitForSeconds(finalExplodeTime);
		Instantiate(finalPoof, finalPoofPlace.transform.position, finalPoofPlace.transform.rotation);
		yield return new WaitForSeconds(1);
		
		// Turning off kinematic mode hands the rock to physics, so it falls once the second poof
		// appears, one second after the first.
		rock.gameObject.rigidbody.isKinematic = false;
		Instantiate(finalPoof, removeRock.transform.position, removeRock.transform.rotation);

	}

	public virtual void Main ()
	{
	
	}
}
