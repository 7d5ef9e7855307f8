/*
 * Runs a boss fight. Start finds the scene objects it needs, loops the idle animation and plays
 * the buzz tween. Two seconds later it laughs and shows the health bar, then caches the bar's five
 * segments 0.3 s after that. OnTriggerEnter starts hit for each good bullet and broadcasts
 * ApplyDamage to a touching player. hit removes one health and hides one segment; at zero it
 * starts bossDeath, which clears clones, hides the HUD and cannon, runs the player and camera
 * cutscene calls, then reveals the key before ending the cutscene.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Boss1 : MonoBehaviour
{
    public GameObject mutoid;

    public Animation mutoidAnim;

    /// <summary>
    /// Starting hit count. hit maps values 4 down to 0 onto segments e down to a, so the bar only
    /// shows all five segments while this stays 5.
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

    public int damage = 1;

    public GameObject bossCannon;

    public AudioSource SoundBossDeath;

    public AudioSource songKeyMusic;

    public AudioSource soundBossLaugh;

    public AudioSource soundBossHit;

    public GameObject mainPlayer;

    public Transform thisTransform;

    public GameObject hud;

    /// <summary>
    /// The bhealth fields used by hit are filled only at the end of this coroutine, about 2.3 s
    /// after it begins.
    /// </summary>
    public virtual IEnumerator Start()
    {
        letterbox = GameObject.Find("bg3");
        cam = GameObject.Find("cam2");
        iTweenEvent.GetEvent(base.gameObject, "buzz").Play();
        thisTransform = base.transform;
        mainPlayer = GameObject.Find("dude");
        mutoidAnim["idle"].wrapMode = WrapMode.Loop;
        mutoidAnim.Play("idle");
        yield return new WaitForSeconds(2);
        soundBossLaugh.Play();
        bossHealth = GameObject.Find("bossHealth");
        // GameObject.Find skips inactive objects, so the bar is activated before its segments are
        // looked up below.
        bossHealth.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        bhealtha = GameObject.Find("bhealtha");
        bhealthb = GameObject.Find("bhealthb");
        bhealthc = GameObject.Find("bhealthc");
        bhealthd = GameObject.Find("bhealthd");
        bhealthe = GameObject.Find("bhealthe");
    }

    public virtual IEnumerator Buzz()
    {
        Debug.Log("buzz");
        iTweenEvent.GetEvent(base.gameObject, "buzz").Play();
        yield return new WaitForSeconds(2);
        soundBossLaugh.Play();
    }

    public virtual void far()
    {
        Debug.Log("far");
        iTweenEvent.GetEvent(base.gameObject, "facePlayer").Play();
        iTweenEvent.GetEvent(base.gameObject, "far").Play();
    }

    public virtual IEnumerator reset()
    {
        Debug.Log("reset");
        iTweenEvent.GetEvent(base.gameObject, "reset").Play();
        yield return new WaitForSeconds(0.2f);
        iTweenEvent.GetEvent(base.gameObject, "faceRight").Play();
        iTweenEvent.GetEvent(base.gameObject, "buzz").Play();
        yield return new WaitForSeconds(2);
        soundBossLaugh.Play();
    }

    /// <summary>
    /// Each hit sets canHit false for one second, so bullets landing in that window take no health.
    /// </summary>
    public virtual IEnumerator hit()
    {
        if (canHit)
        {
            mutoidAnim.CrossFade("hit");
            canHit = false;
            // Worked example: from 5, the first hit leaves 4 and hides bhealthe; the fifth leaves
            // 0, hides bhealtha and starts bossDeath.
            health = health - 1;
            Instantiate(poof, poofattach.transform.position, poofattach.transform.rotation);
            soundBossHit.Play();
            if (health == 4)
                bhealthe.gameObject.SetActiveRecursively(false);
            if (health == 3)
                bhealthd.gameObject.SetActiveRecursively(false);
            if (health == 2)
                bhealthc.gameObject.SetActiveRecursively(false);
            if (health == 1)
                bhealthb.gameObject.SetActiveRecursively(false);
            if (health == 0)
            {
                bhealtha.gameObject.SetActiveRecursively(false);
                // bossDeath runs as its own coroutine, so the one-second recovery below still runs
                // alongside it.
                StartCoroutine_Auto(bossDeath());
            }
            yield return new WaitForSeconds(1);
            canHit = true;
            mutoidAnim.CrossFade("idle");
        }
    }

    public virtual IEnumerator bossDeath()
    {
        // Removes every object tagged destroyall before the cutscene, so leftover clones do not
        // act during it.
        GameObject[] clones = GameObject.FindGameObjectsWithTag("destroyall");
        foreach (GameObject clone in clones)
            Destroy(clone);
        SoundBossDeath.Play();
        iTweenEvent.GetEvent(base.gameObject, "still").Play();
        iTweenEvent.GetEvent(base.gameObject, "spin").Play();
        controls = GameObject.Find("joyStick");
        hud = GameObject.Find("hudForExport");
        cameraWithYoffset camScript = cam.GetComponent<cameraWithYoffset>();
        hud.gameObject.SetActiveRecursively(false);
        this.bossCannon.gameObject.SetActiveRecursively(false);
        PlatformController dude = mainPlayer.GetComponent<PlatformController>();
        dude.cutsceneMain();
        camScript.boss();
        // Timeline: death spin and boss camera for five seconds, then the key tween, key music and
        // key camera for five more, after which the player's cutscene ends.
        yield return new WaitForSeconds(5);
        iTweenEvent.GetEvent(key, "keyMove").Play();
        iTweenEvent.GetEvent(key, "spin").Play();
        // The boss track is destroyed only if it is found, so a missing bossMusic object is simply
        // skipped.
        GameObject bossMusic = GameObject.Find("bossMusic");
        if (bossMusic)
            Destroy(bossMusic);
        songKeyMusic.Play();
        camScript.key();
        yield return new WaitForSeconds(5);
        dude.cutsceneEnd();
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("goodBullet"))
            StartCoroutine_Auto(hit());
        // Touching the boss hurts the player by damage, sent to every component under the player
        // that has ApplyDamage.
        if (other.gameObject.CompareTag("Player"))
            other.gameObject.BroadcastMessage("ApplyDamage", damage);
    }

    public virtual void Main()
    {
    }
}
