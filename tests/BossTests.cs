/*
 * Drives the boss and trigger scripts through whole scenes and checks their behaviour step by
 * step. Every test begins with Reset, since objects, behaviours, coroutines and invokes sit in
 * static Engine lists shared across tests. Dude supplies the player objects, and Make builds a
 * script's object and runs a setup callback on it. Triggers fire when OnTriggerEnter or
 * OnTriggerExit is sent with a collider. Time advances through Engine.Run for a span of seconds or
 * Engine.Frame for one step, so each assertion relies on the timers that earlier steps started.
 * Results are read from the scripts' fields, animations, sounds and active flags, from named tween
 * events through Tween, and from counts of tagged objects through Count, which is why spawned
 * prefabs are retagged first.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class BossTests
{
    [Fact]
    public void Boss1FightsAndDiesIntoTheKeyCutscene()
    {
        Reset();
        var (pc, sk, cam) = Dude();
        // The boss and key points lie far apart on x so the death cutscene's two camera moves can
        // be told apart; each time the camera is expected at the point, pulled back to z = -20.
        cam.bossPoint.position = new Vector3(50, 0, 0);
        cam.keyPoint.position = new Vector3(-50, 0, 0);
        HealthBar();
        new GameObject("joyStick");
        // Both are checked once the boss dies: the destroyall-tagged clone must be destroyed and
        // hud switched off.
        GameObject hud = new GameObject("hudForExport"), clone = new GameObject("clone") { tag = "destroyall" };
        bossCannon cannon = Make<bossCannon>("cannon", c => c.rate = 1);
        cannon.projectile.tag = "shot";
        Boss1 boss = Make<Boss1>("baddie", b => b.bossCannon = cannon.gameObject);
        Engine.Run(2.4f);
        Assert.True(boss.mutoidAnim.IsPlaying("idle") && boss.soundBossLaugh.isPlaying && Tween(boss.gameObject, "buzz"));

        bossTrigger far = Make<bossTrigger>("far", t => t.far = true);
        // The player's collider must leave the far trigger inert; only the boss's own collider
        // starts the far and facePlayer tweens.
        far.SendMessage("OnTriggerEnter", pc.collider);
        Assert.False(Tween(boss.gameObject, "far"));
        far.SendMessage("OnTriggerEnter", boss.collider);
        Assert.True(Tween(boss.gameObject, "far") && Tween(boss.gameObject, "facePlayer"));
        Make<bossTrigger>("near", t => t.near = true).SendMessage("OnTriggerEnter", boss.collider);
        Engine.Run(0.2f);
        Assert.True(Tween(boss.gameObject, "reset") && Tween(boss.gameObject, "faceRight"));
        // With far marked as stopped, the next assertion can only pass if the middle trigger
        // starts far again itself.
        iTweenEvent.GetEvent(boss.gameObject, "far").playing = false;
        Make<bossTrigger>("middle", t => t.middle = true).SendMessage("OnTriggerEnter", boss.collider);
        Assert.True(Tween(boss.gameObject, "far"));
        Make<bossTrigger>("shoot", t => { t.shoot = true; t.bossShooter = cannon.gameObject; }).SendMessage("OnTriggerEnter", boss.collider);
        Engine.Run(1.5f);
        Assert.Equal(2, Count("shot"));

        Collider bullet = Other("goodBullet");
        boss.SendMessage("OnTriggerEnter", bullet);
        boss.SendMessage("OnTriggerEnter", bullet);
        Assert.Equal(4, boss.health);
        Assert.True(!boss.bhealthe.active && boss.bhealthd.active && boss.mutoidAnim.IsPlaying("hit"));
        // After one second canHit is true again and the idle clip is back; the timing loop below
        // relies on this one-second pause.
        Engine.Run(1);
        Assert.True(boss.canHit && boss.mutoidAnim.IsPlaying("idle"));
        boss.SendMessage("OnTriggerEnter", pc.collider);
        Assert.Equal(3, sk.health);

        // A bullet blocked late in one window must not open the next one early.
        foreach (float wait in new[] { 0.8f, 0.2f, 0.9f, 0.2f, 1 })
        {
            boss.SendMessage("OnTriggerEnter", bullet);
            Engine.Run(wait);
        }
        // Counting from the loop's first hit, bullets arrive at 0, 0.8, 1.0, 1.9, 2.1 and 3.1 s.
        // With the one-second pause, those at 0.8 and 1.9 are blocked, and the four at 0, 1.0, 2.1
        // and 3.1 take health from 4 to 0. A pause restarted by the blocked hit at 0.8 would also
        // block the one at 1.0.
        boss.SendMessage("OnTriggerEnter", bullet);
        Engine.Frame();
        // Counted right after death, so the final assertion proves the cannon adds no shots during
        // the ten seconds of cutscene.
        int shots = Count("shot");
        Assert.Equal(0, boss.health);
        Assert.False(clone || hud.active || cannon.gameObject.active || boss.bhealtha.active);
        Assert.True(pc.noMoving && boss.SoundBossDeath.isPlaying);
        // On death the camera jumps at once to the boss point; five seconds later it is at the key
        // point, and five more release the player.
        Assert.Equal(new Vector3(50, 0, -20), cam.transform.position);
        Engine.Run(5);
        Assert.True(Tween(boss.key, "keyMove") && boss.songKeyMusic.isPlaying && pc.noMoving);
        Assert.Equal(new Vector3(-50, 0, -20), cam.transform.position);
        Engine.Run(5);
        Assert.False(pc.noMoving);
        Assert.Equal(shots, Count("shot"));
    }

    [Fact]
    public void JetpackMiniBossFollowsWalksFliesAndStopsForTheFireSwitch()
    {
        Reset();
        var (pc, _, _) = Dude();
        BossMiniC1 boss = Make<BossMiniC1>("miniBoss", b => b.follows = true);
        // After its first frame the boss has hidden itself; activating it by hand starts the
        // chase.
        Engine.Frame();
        Assert.False(boss.gameObject.active);
        boss.gameObject.SetActiveRecursively(true);
        pc.transform.position = new Vector3(10, 0, 0);
        Engine.Run(1);
        // Starting at the origin, the boss covers 2 units in one second toward the player at x =
        // 10, so it chases at 2 units a second.
        Assert.Equal(2, boss.transform.position.x, 3);
        Assert.True(Tween(boss.gameObject, "faceRight") && boss.animationTarget.IsPlaying("run"));
        pc.transform.position = new Vector3(3, 0, 0);
        Engine.Run(1);
        // With the player one unit away at x = 3, the boss holds still.
        Assert.Equal(2, boss.transform.position.x, 3);
        pc.transform.position = new Vector3(-10, 0, 0);
        Engine.Run(0.5f);
        // Half a second at 2 units a second carries it from 2 back to 1, toward the player now on
        // its left.
        Assert.Equal(1, boss.transform.position.x, 3);
        Assert.True(Tween(boss.gameObject, "faceLeft"));

        bossRockBlock rocks = Make<bossRockBlock>("rocks", r => r.boss = boss.gameObject);
        rocks.fire.active = false;
        bossFireSwitch button = Make<bossFireSwitch>("switch", s => s.actionScript = rocks.gameObject);
        button.SendMessage("OnTriggerEnter", pc.collider);
        // The switch freezes both the player and the boss at once; the fire appears after 0.5 s,
        // and both are released by 3 s.
        Assert.True(Tween(button.itemToWiggle, "mushpop") && button.growSound.isPlaying && pc.noMoving && !boss.moves);
        Engine.Run(0.5f);
        Assert.True(rocks.fire.active);
        Engine.Run(2.5f);
        Assert.True(boss.moves && !pc.noMoving);
        // A second press changes nothing, so the switch acts only once.
        button.SendMessage("OnTriggerEnter", pc.collider);
        Assert.True(boss.moves && !pc.noMoving);

        // With following off, walkLeft and walkRight move at the same 2 units a second: 0.5 s
        // takes x from 1 to 0 and back. A y angle of 270 faces -x, and 90 faces +x.
        boss.follows = false;
        boss.walkLeft();
        Engine.Run(0.5f);
        Assert.Equal(0, boss.transform.position.x, 3);
        Assert.Equal(270, boss.transform.eulerAngles.y, 2);
        boss.walkRight();
        Engine.Run(0.5f);
        Assert.Equal(1, boss.transform.position.x, 3);
        Assert.Equal(90, boss.transform.eulerAngles.y, 2);
        boss.oneWayRight = false;
        boss.flightPath = true;
        boss.targetB.transform.position = new Vector3(20, 10, 0);
        Engine.Frame();
        // The expected point follows a cosine sweep toward targetB at (20, 10): a = 1 gives the
        // origin, a = 0 gives targetB, and a = 0.5 gives (10, 5). Time.time is read after the
        // frame so both sides use the same instant.
        float a = Mathf.Cos(Time.time * boss.speed * 2 * Mathf.PI) * 0.5f + 0.5f;
        Assert.Equal(20 * (1 - a), boss.transform.position.x, 3);
        Assert.Equal(10 * (1 - a), boss.transform.position.y, 3);
    }

    [Fact]
    public void JetpackMiniBossTakesSnowballsAndDiesIntoTheRockBlock()
    {
        Reset();
        var (pc, sk, _) = Dude();
        bossRockBlock rocks = Make<bossRockBlock>("rocks");
        // Switched off so that the boss's death can be seen to switch it on again.
        rocks.rockRigid.active = false;
        BossMiniC1 boss = Make<BossMiniC1>("miniBoss", b => { b.health = 2; b.Blocker = rocks.gameObject; });
        boss.shooter.projectile.tag = "snow";
        Engine.Frame();
        boss.gameObject.SetActiveRecursively(true);
        bossFireTrigger fire = Make<bossFireTrigger>("fire", f => f.damage = 1);
        // The fire trigger ignores an object tagged baddie and only hurts one tagged miniBoss.
        boss.gameObject.tag = "baddie";
        fire.SendMessage("OnTriggerEnter", boss.collider);
        Assert.Equal(2, boss.health);
        boss.gameObject.tag = "miniBoss";
        fire.SendMessage("OnTriggerEnter", boss.collider);
        Assert.Equal(1, boss.health);
        Assert.True(Tween(boss.gameObject, "bossJump") && boss.jetpackEmit.particleEmitter.emit && !boss.canFollow);
        Engine.Run(2);
        Assert.Equal(1, Count("snow"));
        // A hit during the jump does no damage; health stays at 1 until the boss lands and can be
        // damaged, 8.3 s after the first hit.
        fire.SendMessage("OnTriggerEnter", boss.collider);
        Assert.Equal(1, boss.health);
        Engine.Run(1);
        Assert.Equal(2, Count("snow"));
        Engine.Run(5.3f);
        Assert.True(boss.canBeDamaged && boss.canFollow && Tween(boss.gameObject, "bossLand"));

        fire.SendMessage("OnTriggerEnter", boss.collider);
        // The last hit only marks the boss as shot. Two seconds later the score reaches 100 and
        // its collider and baddieTrigger are off; 1.6 s after that the boss is destroyed and the
        // rock block named as its Blocker plays out.
        Assert.True(boss.shot);
        Engine.Run(2);
        Assert.Equal(100, sk.score);
        Assert.False(boss.collider.enabled || boss.baddieTrigger);
        Engine.Run(1.6f);
        Assert.False(boss);
        Assert.True(Tween(rocks.pipe, "pipeUp") && Tween(pc.cam2, "pipeShake") && rocks.rockRigid.active && pc.noMoving);
        Engine.Run(6);
        Assert.False(pc.noMoving);
    }

    [Fact]
    public void Boss3AttacksInCyclesAndDiesIntoTheKeyCutscene()
    {
        Reset();
        var (pc, sk, cam) = Dude();
        cam.keyPoint.position = new Vector3(-50, 0, 0);
        HealthBar();
        GameObject clone = new GameObject("clone") { tag = "destroyall" };
        boss3 boss = Make<boss3>("boss3");
        // deathObject and the kinematic rock start in the states that the death sequence is
        // expected to reverse.
        boss.deathObject.active = false;
        boss.rock.rigidbody.isKinematic = true;
        // Distinct spawn points let the assertions see where Top and Bottom were placed.
        boss.topSpawn2.transform.position = new Vector3(5, 0, 0);
        boss.BottSpawn1.transform.position = new Vector3(9, 0, 0);
        boss.leftBomb.projectile.tag = boss.rightBomb.projectile.tag = "bomb";
        boss.bombRunner.tag = "runner";
        boss.finalPoof.tag = "poof";
        Engine.Frame();
        Assert.Equal(WrapMode.Loop, boss.bottomSpider["run"].wrapMode);
        boss.SendMessage("startHealth");
        boss.SendMessage("introScene");
        Assert.True(boss.topSpider.IsPlaying("intro") && boss.soundBossIntro.isPlaying && boss.partics.particleEmitter.emit);
        Engine.Run(5);
        Assert.Equal(2, Count("bomb"));
        Assert.False(boss.partics.particleEmitter.emit);

        // Top starts at topSpawn1 and is at topSpawn2 four seconds later. By twelve seconds eight
        // bombs exist in all and no runners yet, and Bottom sits at BottSpawn1 facing -x, heading
        // left.
        boss.SendMessage("MainAttack");
        Assert.Equal(boss.topSpawn1.transform.position, boss.Top.transform.position);
        Engine.Run(4);
        Assert.Equal(boss.topSpawn2.transform.position, boss.Top.transform.position);
        Engine.Run(8);
        Assert.Equal(8, Count("bomb"));
        Assert.Equal(0, Count("runner"));
        Assert.Equal(new Vector3(9, 0, 0), boss.Bottom.transform.position);
        Assert.Equal(270, boss.Bottom.transform.eulerAngles.y, 2);
        Assert.True(Tween(boss.Bottom, "goleft") && boss.bottomSpider.IsPlaying("run") && boss.collider.enabled);

        Collider foot = Other("foot");
        // Two foot hits drop health to 4 and switch the boss's collider off.
        boss.SendMessage("OnTriggerEnter", foot);
        boss.SendMessage("OnTriggerEnter", foot);
        Assert.Equal(4, boss.health);
        Assert.False(boss.bhealthe.active || boss.collider.enabled);
        // Runners begin after about 5 s and number five 8 s later.
        Engine.Run(5.1f);
        Assert.Equal(1, Count("runner"));
        Engine.Run(8);
        Assert.Equal(5, Count("runner"));

        boss.SendMessage("OnTriggerEnter", Other("torpedo"));
        boss.SendMessage("OnTriggerEnter", Other("torpedo"));
        // Moving the boss off the origin shows that the torpedo attack returns it there within a
        // second.
        boss.transform.position = Vector3.right;
        Engine.Run(1);
        Assert.Equal(Vector3.zero, boss.transform.position);
        Assert.True(boss.topSpider.IsPlaying("attack"));
        boss.SendMessage("OnTriggerEnter", pc.collider);
        Assert.Equal(3, sk.health);

        // Hits come one second apart: these three and the one after the loop take health from 4 to
        // 0, so each of them lands.
        for (int i = 0; i < 3; i++)
        {
            boss.SendMessage("OnTriggerEnter", foot);
            Engine.Run(1);
        }
        boss.SendMessage("OnTriggerEnter", foot);
        Engine.Frame();
        Assert.Equal(0, boss.health);
        Assert.False(clone || boss.bhealtha.active || boss.collider.enabled);
        Assert.True(pc.noMoving);
        // Moved off the origin again, the boss is expected still at x = 1 when the cutscene ends,
        // so the death sequence does not reposition it.
        boss.transform.position = Vector3.right;
        Engine.Run(3);
        Assert.True(boss.deathObject.active && boss.deadSpiderAnim.IsPlaying("die"));
        Engine.Run(2);
        Assert.Equal(2, Count("poof"));
        Assert.False(boss.rock.rigidbody.isKinematic);
        Engine.Run(4);
        Assert.True(Tween(boss.key, "spin") && boss.songKeyMusic.isPlaying && boss.SoundBossDeath.isPlaying);
        Assert.Equal(new Vector3(-50, 0, -20), cam.transform.position);
        Engine.Run(5);
        Assert.False(pc.noMoving);
        Assert.Equal(Vector3.right, boss.transform.position);
    }

    [Fact]
    public void RockBlockMessageAndSquidPlayTheirScenes()
    {
        Reset();
        // With test set, the rock block plays its scene on the first frame without a boss: the
        // shake and pipe tweens and the rock at once, BoomPoof at 1 s, and Poofs emitting from 3 s
        // to 6 s.
        bossRockBlock rocks = Make<bossRockBlock>("rocks", r => r.test = true);
        rocks.rockRigid.active = rocks.BoomPoof.active = false;
        Engine.Frame();
        Assert.True(Tween(rocks.cam, "pipeShake") && Tween(rocks.pipe, "pipeUp") && rocks.rockRigid.active);
        Engine.Run(1);
        Assert.True(rocks.BoomPoof.active);
        Engine.Run(2);
        Assert.True(rocks.Poofs.particleEmitter.emit);
        Engine.Run(3);
        Assert.False(rocks.Poofs.particleEmitter.emit);

        bossMessage sign = Make<bossMessage>("sign");
        sign.message.active = false;
        // Only the Player collider shows the message, and the sign then turns its own collider
        // off.
        sign.SendMessage("OnTriggerEnter", Other("baddie"));
        Assert.False(sign.message.active);
        sign.SendMessage("OnTriggerEnter", Other("Player"));
        Assert.True(sign.message.active && !sign.collider.enabled);

        bossSquid squid = Make<bossSquid>("squid");
        Engine.Frame();
        // The squid idles on a looping clip, attacks at 5 s, switches to hit at 7 s and attacks
        // again at 9 s.
        Assert.True(squid.animationTarget.IsPlaying("idle"));
        Assert.Equal(WrapMode.Loop, squid.animationTarget["idle"].wrapMode);
        Engine.Run(5);
        Assert.True(squid.animationTarget.IsPlaying("attack"));
        Engine.Run(2);
        Assert.True(squid.animationTarget.IsPlaying("hit") && !squid.animationTarget.IsPlaying("attack"));
        Engine.Run(2);
        Assert.True(squid.animationTarget.IsPlaying("attack"));
    }

    [Fact]
    public void ActivateBaddieWakesSleepsAndRemovesItself()
    {
        Reset();
        bossCannon cannon = Make<bossCannon>("baddie");
        cannon.projectile.tag = "shot";
        // deactOnStart hides the cannon on the first frame; entering the zone wakes it, and it
        // fires once within a second.
        activateBaddie zone = Make<activateBaddie>("zone", z => { z.baddie = cannon.gameObject; z.canDeact = z.cannon = z.deactOnStart = true; });
        Engine.Frame();
        Assert.False(cannon.gameObject.active);
        Collider player = Other("Player");
        zone.SendMessage("OnTriggerEnter", player);
        Engine.Run(1);
        Assert.True(cannon.gameObject.active);
        Assert.Equal(1, Count("shot"));
        // A second entry must not start a second round of firing: 1.5 s later there are still only
        // two shots.
        zone.SendMessage("OnTriggerEnter", player);
        Engine.Run(1.5f);
        Assert.Equal(2, Count("shot"));
        zone.SendMessage("OnTriggerExit", player);
        Assert.False(cannon.gameObject.active);
        // Switching the cannon back on directly, without the zone, must not resume firing: the
        // count stays at 2.
        cannon.gameObject.active = true;
        Engine.Run(3);
        Assert.Equal(2, Count("shot"));

        activateBaddie once = Make<activateBaddie>("once", z => z.baddie = cannon.gameObject);
        // Without canDeact an exit is ignored and the zone remains, while an entry makes it
        // destroy itself.
        once.SendMessage("OnTriggerExit", player);
        Engine.Frame();
        Assert.True(once);
        once.SendMessage("OnTriggerEnter", player);
        Engine.Frame();
        Assert.False(once);
        activateBaddie kept = Make<activateBaddie>("kept", z => { z.baddie = cannon.gameObject; z.canDeact = true; });
        // With canDeact set, an exit by a destroyer collider also removes the zone.
        kept.SendMessage("OnTriggerExit", Other("destroyer"));
        Engine.Frame();
        Assert.False(kept);
    }
}
