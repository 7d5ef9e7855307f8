/*
 * Drives a mini-boss. Start sets animation layers, finds the player object and leaves the boss
 * deactivated. Each Update, while not shot, applies the first enabled movement mode: follow (gated
 * by moves), one-way left, one-way right, then a back-and-forth flight path. snowball is the
 * damage entry point. A surviving boss jumps, fires the turret twice and lands while immune; a
 * boss at zero health plays a death sequence, awards score, starts the Blocker's Action coroutine
 * and destroys itself. walkLeft, walkRight, makeMove and makeStop switch modes from outside.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BossMiniC1 : MonoBehaviour
{
    public bool follows;

    public bool oneWayLeft;

    public bool oneWayRight;

    public bool flightPath;

    public bool boss;

    public bool mount;

    public int health = 1;

    public GameObject particlePoof;

    public GameObject targetA;

    public GameObject targetB;

    public float speed = 0.1f;

    public Rigidbody mover;

    public Animation animationTarget;

    public bool shot;

    public AudioSource baddieHitSound;

    public GameObject self;

    public GameObject flatPoof;

    public GameObject baddieTrigger;

    public GameObject PartBurned;

    public GameObject Blocker;

    public AudioSource BlockerSound;

    public bool moves;

    public bool canFollow = true;

    public bool canBeDamaged = true;

    public projectileTurret shooter;

    public GameObject jetpackEmit;

    public GameObject jetpack;

    public GameObject target;

    /// <summary>
    /// Used by Update as the horizontal walking speed in units per second, not as a smoothing time.
    /// </summary>
    public int smoothTime = 2;

    public float xOffset = 1f;

    public float yOffset = 1f;

    private Transform thisTransform;

    private Vector2 velocity;

    public virtual void Start()
    {
        // Higher layers override lower ones, so die beats taunt, hit and attack, which in turn
        // beat the looping run.
        animationTarget["run"].layer = 1;
        animationTarget["attack"].layer = 2;
        animationTarget["hit"].layer = 2;
        animationTarget["taunt"].layer = 2;
        animationTarget["die"].layer = 3;
        animationTarget["taunt"].speed = 1;
        animationTarget["run"].speed = 0.5f;
        // The boss begins inactive; Update and the coroutines do nothing until the object is
        // activated again.
        base.gameObject.SetActiveRecursively(false);
        animationTarget.animation["run"].wrapMode = WrapMode.Loop;
        thisTransform = base.transform;
        target = GameObject.Find("dude");
        moves = true;
        if (flightPath)
            base.transform.eulerAngles = new Vector3(0, 270, 0);
    }

    public virtual void Update()
    {
        if (!shot)
        {
            // With moves false, a follower falls through to the one-way and flight checks below.
            if (follows && !shot && moves)
            {
                // There is a 2-unit dead zone on each side. With the boss at x 10, it walks right
                // only when the player is past 12 and left only when the player is below 8.
                if (target.transform.position.x <= thisTransform.position.x + 2)
                {
                }
                else
                {
                    if (canFollow)
                    {
                        base.transform.position =
                            base.transform.position + new Vector3(smoothTime, 0, 0) * Time.deltaTime;
                        animationTarget.Blend("run");
                    }

                    // Facing still turns toward the player while canFollow is false, so a boss in
                    // its jump sequence keeps looking at them.
                    iTweenEvent.GetEvent(base.gameObject, "faceRight").Play();
                }

                if (target.transform.position.x >= thisTransform.position.x - 2)
                {
                }
                else
                {
                    if (canFollow)
                    {
                        base.transform.position =
                            base.transform.position + new Vector3(-smoothTime, 0, 0) * Time.deltaTime;
                        animationTarget.Blend("run");
                    }

                    iTweenEvent.GetEvent(base.gameObject, "faceLeft").Play();
                }

                if (!canFollow)
                    animationTarget.Blend("idle");
                return;
            }

            if (oneWayLeft)
            {
                base.transform.position = base.transform.position + new Vector3(-smoothTime, 0, 0) * Time.deltaTime;
                animationTarget.Play("run");
                base.transform.eulerAngles = new Vector3(0, 270, 0);
                return;
            }

            if (oneWayRight)
            {
                base.transform.position = base.transform.position + new Vector3(smoothTime, 0, 0) * Time.deltaTime;
                animationTarget.Play("run");
                base.transform.eulerAngles = new Vector3(0, 90, 0);
                return;
            }

            if (flightPath)
            {
                // a runs from 1 to 0 and back once every 1/speed seconds. With speed 0.1 the boss
                // sits on targetA at 0 s, reaches targetB at 5 s and returns at 10 s.
                float a = Mathf.Cos(Time.time * speed * 2 * Mathf.PI) * 0.5f + 0.5f;
                // Position is a blend of the two targets' current positions, so if they move, the
                // path follows them.
                base.transform.position = targetA.transform.position * a + targetB.transform.position * (1 - a);
            }
        }
    }

    public virtual void flyRight()
    {
        animationTarget.Play("Take 001");
        base.transform.eulerAngles = new Vector3(0, 270, 0);
    }

    public virtual void flyLeft()
    {
        animationTarget.Play("Take 001");
        base.transform.eulerAngles = new Vector3(0, 90, 0);
    }

    public virtual void walkRight()
    {
        oneWayRight = true;
        oneWayLeft = false;
    }

    public virtual void walkLeft()
    {
        oneWayLeft = true;
        oneWayRight = false;
    }

    public virtual IEnumerator snowball(int damage)
    {
        scoreKeeper scoreScript = null;

        if (canBeDamaged)
        {
            scoreScript = target.GetComponent<scoreKeeper>();
            PlatformController jumpScript = target.GetComponent<PlatformController>();
            canFollow = false;
            baddieHitSound.Play();
            Instantiate(flatPoof, base.transform.position, Quaternion.identity);
            animationTarget.Stop("run");
            animationTarget.Blend("taunt");
            // With the default health of 1, a damage of 1 skips the jump branch and goes straight
            // to death.
            health -= damage;
            jumpScript.makeJumpBossBig();
            if (health > 0)
            {
                // Immunity lasts the whole jump sequence, about 8.3 s in total, and following
                // stops from the hit until the landing jump.
                canBeDamaged = false;
                jetpackEmit.particleEmitter.emit = true;
                iTweenEvent.GetEvent(base.gameObject, "bossJump").Play();
                yield return new WaitForSeconds(2);
                jetpackEmit.particleEmitter.emit = false;
                shooter.shooting();
                yield return new WaitForSeconds(0.5f);
                yield return new WaitForSeconds(0.5f);
                shooter.shooting();
                yield return new WaitForSeconds(2);
                jetpackEmit.particleEmitter.emit = true;
                iTweenEvent.GetEvent(base.gameObject, "bossLand").Play();
                yield return new WaitForSeconds(2.5f);
                jetpackEmit.particleEmitter.emit = false;
                jumpScript.makeJump();
                canFollow = true;
                yield return new WaitForSeconds(0.8f);
                canBeDamaged = true;
            }
        }

        // scoreScript is only set when damage was taken, so this branch relies on entering the
        // method with canBeDamaged true.
        if (health < 1)
        {
            // Setting shot stops all movement in Update while the death sequence plays.
            shot = true;
            Destroy(baddieTrigger);
            animationTarget.Stop("run");
            yield return new WaitForSeconds(1);
            jetpackEmit.particleEmitter.emit = true;
            iTweenEvent.GetEvent(jetpack, "fly").Play();
            animationTarget.Stop("taunt");
            animationTarget.Blend("die");
            Instantiate(flatPoof, base.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            Instantiate(flatPoof, base.transform.position, Quaternion.identity);
            scoreScript.baddiePointBoss();
            // The collider is switched off so the dying boss no longer triggers collisions.
            collider.enabled = false;
            yield return new WaitForSeconds(1);
            Instantiate(flatPoof, base.transform.position, Quaternion.identity);
            iTweenEvent.GetEvent(self, "shrink").Play();
            yield return new WaitForSeconds(1);
            Instantiate(flatPoof, base.transform.position, Quaternion.identity);
            bossRockBlock actionScript = Blocker.GetComponent<bossRockBlock>();
            // The Blocker's Action is started through its own script's StartCoroutine, so it keeps
            // running after this object is destroyed on the next line.
            actionScript.StartCoroutine_Auto(actionScript.Action());
            Destroy(base.gameObject);
        }
    }

    public virtual void makeMove()
    {
        // moves only gates follow mode; the one-way and flight modes ignore it.
        moves = true;
    }

    public virtual void makeStop()
    {
        moves = false;
    }

    public virtual IEnumerator OnDeath()
    {
        // This death path has no scoring and no Blocker: it shrinks the boss, then destroys it
        // after one second.
        iTweenEvent.GetEvent(self, "shrink").Play();
        yield return new WaitForSeconds(1);
        Destroy(base.gameObject);
    }

    public virtual void Main()
    {
    }
}
