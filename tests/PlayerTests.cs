/*
 * Checks PlatformController on the rig that Scene's Dude gives, which returns the controller and
 * the camera script used here. Keys are held with Hold, the iCade pad is set through
 * iCadeBinding.device, touches through Input.SetTouches and other triggers through SendMessage.
 * After frames run, the tests check position, grounding, camera position and offsets, active
 * costume parts, played tweens and the private vertical velocity. The only ground is the engine's
 * plane y = 0, so a landing shows as y back at 0 with isGrounded set.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scene;

public class PlayerTests
{
    /// <summary>
    /// Reads the private field "velocity" by reflection and returns its y part; if that field is
    /// renamed, GetField returns null and GetValue throws.
    /// </summary>
    static float Rise(PlatformController pc) =>
        ((Vector3)typeof(PlatformController).GetField("velocity", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pc)).y;

    [Fact]
    public void RunsAndJumpsWithKeysICadeAndTouchStick()
    {
        Reset();
        var (pc, _, cam) = Dude();
        CharacterController body = pc.GetComponent<CharacterController>();
        Hold(KeyCode.LeftArrow, 0.5f);
        // Reaching -4 in 30 frames is 8 units a second; moving left sets the camera's horOffset to
        // -4, and moving right returns it to 7.
        Assert.Equal(-4, pc.transform.position.x, 3);
        Assert.Equal(-4, cam.horOffset);
        Hold(KeyCode.RightArrow, 0.5f);
        Assert.Equal(0, pc.transform.position.x, 3);
        Assert.Equal(7, cam.horOffset);
        Engine.Frame();
        // A frame is needed for LateUpdate, which places the camera at the dude's (0, 0, 0) plus
        // (7, 5, 0), minus the distance 20 along z.
        Assert.Equal(new Vector3(7, 5, -20), cam.transform.position);

        // A single-frame Space press jumps without a flip, and a second press while airborne plays
        // "flip" on guyToFlip.
        Hold(KeyCode.Space, 1 / 60f);
        Assert.True(pc.transform.position.y > 0 && !body.isGrounded);
        Assert.False(Tween(pc.guyToFlip, "flip"));
        Hold(KeyCode.Space, 1 / 60f);
        Assert.True(Tween(pc.guyToFlip, "flip"));
        Engine.Run(2);
        // Within two seconds the CharacterController's Move stops the fall at y = 0 and marks the
        // dude grounded.
        Assert.True(body.isGrounded);
        Assert.Equal(0, pc.transform.position.y);

        pc.keyboardEnabled = false;
        iCadeBinding.device.JoystickRight = true;
        Engine.Run(0.5f);
        // With the keyboard off, the iCade joystick must carry the dude from 0 to 2 in half a
        // second.
        Assert.Equal(2, pc.transform.position.x, 3);
        // Replacing the whole struct clears JoystickRight and leaves only ButtonA held.
        iCadeBinding.device = new iCadeState { ButtonA = true };
        // Clearing the recorded flip shows that this iCade jump plays no flip of its own.
        iTweenEvent.GetEvent(pc.guyToFlip, "flip").playing = false;
        Engine.Run(0.3f);
        Assert.True(pc.transform.position.y > 0);
        Assert.False(Tween(pc.guyToFlip, "flip"));
        iCadeBinding.device.ButtonA = false;
        Engine.Run(2);

        // Joystick3D divides the touch's offset from center by radius 100, so 300 to the right has
        // length 3, cut to 1, which is a full push right when the center's y is 0; the dude must
        // gain 2 more units in half a second.
        Input.SetTouches(new Vector2(pc.stick.center.x + 300, 0));
        Engine.Run(0.5f);
        Assert.Equal(4, pc.transform.position.x, 3);
    }

    [Fact]
    public void CostumesSwitchWithACooldown()
    {
        Reset();
        var (pc, _, cam) = Dude();
        // The first switch must set switched to 2, show the dragon, point animationTarget and
        // guyToFlip at its parts and zoom out. A call straight after changes nothing, and after a
        // second the next call brings the monster back with "pop".
        pc.switchDudes();
        Assert.Equal(2, pc.switched);
        Assert.True(pc.dragon.active && !pc.monster.active);
        Assert.Same(pc.dragonAnim, pc.animationTarget);
        Assert.Same(pc.dragBase, pc.guyToFlip);
        Assert.Equal(cam.farDistance, cam.distance);
        pc.switchDudes();
        Assert.Equal(2, pc.switched);
        Engine.Run(1);
        pc.switchDudes();
        Assert.True(pc.monster.active && !pc.dragon.active);
        Assert.True(Tween(pc.monster, "pop"));

        Engine.Run(1);
        pc.sled();
        // sled sets timeScale to 1.3, so each frame adds 1.3/60 s and Run(1) covers 1.3 s of game
        // time; nodragonCostume puts it back to 1.
        Assert.Equal(1.3f, Time.timeScale);
        Assert.Equal(4, pc.playerType);
        Assert.True(pc.sledDude.active && pc.sledCam.active && !pc.normalCam.enabled);
        Engine.Run(1);
        pc.nodragonCostume();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(5, cam.heightOffset);

        pc.coptorCostume();
        // The coptor costume must lower gravity to -1 and show the fly button, and the submarine
        // after it must replace the box coptor and set playerType 2.
        Assert.Equal(-1, Physics.gravity.y);
        Assert.True(pc.coptor && pc.boxCoptor.active && pc.flyButton.active);
        pc.submarineCostume();
        Assert.Equal(2, pc.playerType);
        Assert.True(pc.submarine.active && !pc.boxCoptor.active);
    }

    [Fact]
    public void WaterSlowsTheFallAndLeavingItJumps()
    {
        Reset();
        var (pc, _, _) = Dude();
        pc.setwaterjumpSpeed = 12;
        // waterSpeed takes the new fall speed as its argument and swaps in setwaterjumpSpeed, and
        // fallSpeed must restore setfallSpeed and launch the dude at a rise of 30.
        pc.SendMessage("waterSpeed", -2);
        Assert.Equal(-2, pc.fallspeed);
        Assert.Equal(12, pc.jumpSpeed);
        Assert.True(pc.waterjump);
        pc.SendMessage("fallSpeed");
        Assert.Equal(pc.setfallSpeed, pc.fallspeed);
        Assert.Equal(30, Rise(pc));
        Engine.Frame();
        Assert.True(pc.transform.position.y > 0);
    }

    [Fact]
    public void TransportsGoToTheirSpawnAndKeepItsLane()
    {
        Reset();
        var (pc, _, _) = Dude();
        for (int i = 1; i <= 6; i++)
            At("portSpawn" + i, i * 10, 0, i + 0.5f);
        for (int i = 1; i <= 6; i++)
        {
            pc.SendMessage("transport" + i);
            Assert.Equal(new Vector3(i * 10, 0, i + 0.5f), pc.transform.position);
            Assert.Equal(i, pc.zpos);
        }
        Assert.True(pc.warpSound.isPlaying);
        Hold(KeyCode.Space, 1 / 60f);
        Assert.Equal(6, pc.transform.position.z);
    }

    [Fact]
    public void JumpBoostsSetTheRise()
    {
        Reset();
        var (pc, _, _) = Dude();
        pc.makeJump();
        Assert.Equal(30, Rise(pc));
        pc.makeJumpBig();
        // 36 and 60 are 1.2 and 2 times the 30 of makeJump, and makeJumpBossBig must rise at 60
        // without setting isJumping.
        Assert.Equal(36, Rise(pc));
        pc.makeJumpBigHuge();
        Assert.Equal(60, Rise(pc));
        pc.isJumping = false;
        pc.makeJumpBossBig();
        Assert.Equal(60, Rise(pc));
        Assert.False(pc.isJumping);
        pc.coptorThrust();
        Assert.Equal(3, Rise(pc));
        pc.fly();
        Assert.Equal(9, Rise(pc));
        // The dude is lifted far above the ground plane before stopJump, which must cut the rise
        // to 6; 0.2 s later the rise must be 0.
        pc.transform.position = new Vector3(0, 100, 0);
        pc.SendMessage("stopJump");
        Assert.Equal(6, Rise(pc));
        Engine.Run(0.2f);
        Assert.Equal(0, Rise(pc));
    }

    [Fact]
    public void CutscenesFreezeThePlayerAndTurnTheCamera()
    {
        Reset();
        var (pc, _, cam) = Dude();
        cam.bossPoint.position = new Vector3(50, 1, 0);
        cam.keyPoint.position = new Vector3(-50, 2, 0);
        pc.SendMessage("cutsceneRight");
        Hold(KeyCode.RightArrow, 0.5f);
        // While the cutscene holds, the arrow key must not move the dude, and the camera follows
        // bossPoint: (50, 1, 0) minus distance 20 gives (50, 1, -20), while keyPoint gives (-50,
        // 2, -20).
        Assert.Equal(0, pc.transform.position.x);
        Assert.True(pc.noMoving && !pc.vStick.active && !pc.hudLeft.active && pc.letterbox.renderer.enabled);
        Assert.Equal(new Vector3(50, 1, -20), cam.transform.position);
        pc.SendMessage("cutsceneLeft");
        Engine.Frame();
        Assert.Equal(new Vector3(-50, 2, -20), cam.transform.position);
        pc.SendMessage("cutsceneMain");
        Assert.False(pc.hudRight.active);
        pc.SendMessage("cutsceneEnd");
        Engine.Frame();
        // cutsceneEnd must restore movement, the stick and both HUD sides and hide the letterbox,
        // and the camera returns to the player offset of (7, 5, -20).
        Assert.True(!pc.noMoving && pc.vStick.active && pc.hudLeft.active && pc.hudRight.active && !pc.letterbox.renderer.enabled);
        Assert.Equal(new Vector3(7, 5, -20), cam.transform.position);
    }

    [Fact]
    public void TheLevelsEndOnThePlayer()
    {
        Reset();
        var (pc, _, cam) = Dude();
        GameObject music = new GameObject("bossMusic");
        pc.SendMessage("endMusic");
        Engine.Frame();
        // The music object made above must be gone one frame after endMusic, since destroys land
        // at the end of a frame.
        Assert.False(music);
        Assert.True(pc.beatLevelSound.isPlaying && pc.noMoving);

        pc.SendMessage("endLevel");
        Assert.True(pc.endGuy.active && !pc.monster.active && Tween(pc.gameObject, "turnToStage") && Tween(pc.gameObject, "endMove"));
        Assert.Equal(WrapMode.Loop, pc.animationGuy["run"].wrapMode);
        // endLevel must stage the camera at stageDistance with no horizontal offset, and keep the
        // run animation looping.
        Assert.Equal(cam.stageDistance, cam.distance);
        Assert.Equal(0, cam.horOffset);
        Engine.Run(2);
        Assert.True(pc.animationGuy.IsPlaying("run"));

        pc.SendMessage("WalkRight1Seconds");
        Assert.True(Tween(pc.gameObject, "moveRight"));
        Engine.Run(3);
        Assert.True(pc.animationGuy.IsPlaying("idle"));
        pc.SendMessage("WalkLeft1Seconds");
        Assert.True(Tween(pc.gameObject, "turnLeft") && pc.animationGuy.IsPlaying("run"));

        pc.SendMessage("omgFace");
        pc.SendMessage("wink");
        Assert.True(pc.OMGface.active && pc.winkface.renderer.enabled);
        pc.SendMessage("unwink");
        Assert.False(pc.winkface.renderer.enabled);

        pc.SendMessage("canMove");
        pc.SendMessage("noOffset");
        Hold(KeyCode.LeftArrow, 0.1f);
        // After noOffset, walking left leaves horOffset at 0; after Offset, walking left sets it
        // to -4 again.
        Assert.Equal(0, cam.horOffset);
        pc.SendMessage("Offset");
        Hold(KeyCode.LeftArrow, 0.1f);
        Assert.Equal(-4, cam.horOffset);
        pc.SendMessage("endlessOffset");
        Assert.Equal(15, cam.horOffset);
        pc.SendMessage("CenterCam");
        Assert.Equal(0, cam.horOffset);
        pc.SendMessage("removeSpeed");
        // removeSpeed must zero howFast, and the two control messages must turn touchpads on and
        // off.
        Assert.Equal(0, pc.howFast);
        pc.SendMessage("controlsPads");
        Assert.True(pc.touchpads);
        pc.SendMessage("controlsswipe");
        Assert.False(pc.touchpads);
    }
}
