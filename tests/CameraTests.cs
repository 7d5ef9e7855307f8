/*
 * Checks the camera, menu and HUD scripts by building each one with Make after a Reset, then
 * sending the messages the scene or its tweens would send. Frames are advanced with Engine.Frame
 * or Engine.Run before positions, preferences, loaded level names, logged lines and played iTween
 * events are asserted. Run counts 60 frames to a second, so Run(0.45f) is 27 frames and the
 * Run(0.05f) after it is 3 more, which pins a delay to exactly half a second.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class CameraTests
{
    [Fact]
    public void CameraTriggersZoomLookAndTween()
    {
        Reset();
        cameraWithYoffset cam = Make<cameraWithYoffset>("cam2");
        camZoomtrigger zoom = Make<camZoomtrigger>("zoom");
        // An object other than "Player" must leave the distance at normalDistance, while "Player"
        // zooms out to farDistance on entering and back on leaving.
        zoom.SendMessage("OnTriggerEnter", Other("baddie"));
        Assert.Equal(cam.normalDistance, cam.distance);
        zoom.SendMessage("OnTriggerEnter", Other("Player"));
        Assert.Equal(cam.farDistance, cam.distance);
        zoom.SendMessage("OnTriggerExit", Other("Player"));
        Assert.Equal(cam.normalDistance, cam.distance);

        camHub hub = Make<camHub>("hub");
        hub.target.position = new Vector3(10, 0, 10);
        Engine.Frame();
        // The expected 45 degrees about y is the heading of a point as far along x as along z from
        // the origin, and it is checked to two decimals after one frame.
        Assert.Equal(45, hub.transform.eulerAngles.y, 2);
        camWorldSelect world = Make<camWorldSelect>("world");
        world.SendMessage("world1");
        world.SendMessage("world2");
        Assert.True(Tween(world.cam, "world1") && Tween(world.cam, "world2"));
    }

    [Fact]
    public void OptionsScreenCameraJumpsBehindTheFade()
    {
        Reset();
        // goSpeed is set before the first frame, which must copy it into camSpeed as 2 and play
        // fadeIn on the fader.
        cameraOptiosScreen screen = Make<cameraOptiosScreen>("options", s => s.goSpeed = 2);
        // sync1 starts inactive, so the check after the loop shows that the pos messages switch it
        // on while sync2 and sync3 stay off.
        screen.sync1.active = false;
        Engine.Frame();
        Assert.True(Tween(screen.fader, "fadeIn"));
        Assert.Equal(2, screen.camSpeed);
        GameObject[] spots = { screen.camPos1, screen.camPos2, screen.camPos3, screen.camPos4 };
        for (int i = 1; i <= 4; i++)
        {
            spots[i - 1].transform.position = new Vector3(i, 1, 0);
            screen.SendMessage("pos" + i);
            Assert.True(Tween(screen.fader, "fadeOut"));
            // Each posN message must fade out and move the camera onto camPosN only after half a
            // second, so the camera is still elsewhere after 27 frames and in place after 30.
            Engine.Run(0.45f);
            Assert.NotEqual(i, screen.transform.position.x);
            Engine.Run(0.05f);
            Assert.Equal(i, screen.transform.position.x);
        }
        Assert.True(screen.sync1.active && !screen.sync2.active && !screen.sync3.active);
        screen.pos5();
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(500, 1, 0), screen.transform.position);
        screen.pos6();
        Engine.Run(0.5f);
        Assert.Equal(600, screen.transform.position.x);

        screen.stop();
        Assert.Equal(screen.stopSpeed, screen.camSpeed);
        screen.go();
        Assert.Equal(2, screen.camSpeed);
        screen.loadHub2();
        Assert.Equal(2, PlayerPrefs.GetInt("chapter"));
        // loadHub2 stores the chapter at once but loads "loadHub" only after half a second, so no
        // level name is recorded after 27 frames.
        Engine.Run(0.45f);
        Assert.Null(Application.loadedLevelName);
        Engine.Run(0.05f);
        Assert.Equal("loadHub", Application.loadedLevelName);
        screen.loadHub0();
        Assert.Equal(0, PlayerPrefs.GetInt("chapter"));
        screen.SendMessage("skip");
        Engine.Run(0.5f);
        Assert.Equal("soundTitle", Application.loadedLevelName);
    }

    [Fact]
    public void TitleMenusMoveTheCameraAndDressTheCharacter()
    {
        Reset();
        // Only "shirt" is saved, so GetInt gives 0 for "hat" and hat0 is the one expected to show.
        PlayerPrefs.SetInt("shirt", 1);
        costumeselector costumes = Make<costumeselector>("costumes", c =>
        {
            c.shirts = new[] { new GameObject("shirt0"), new GameObject("shirt1") };
            c.hats = new[] { new GameObject("hat0"), new GameObject("hat1") };
        });
        cameraTitle title = Make<cameraTitle>("title", t => t.setCostume = costumes);
        title.start();
        Assert.True(Tween(title.startPopUp, "close") && Tween(title.signStart, "pop") && Tween(title.guy, "jumpSpin") && Tween(title.gameObject, "pressStart"));
        Assert.True(Tween(title.gameObject, "mainMenu") && Tween(title.currencyHud, "shrink") && title.animationTarget.IsPlaying("jump"));
        // Right after start the shirts have already switched, while both new hats are still active
        // until the costumeselector's 0.5 s hatDelay has passed.
        Assert.True(!title.costumeScroller.active && !costumes.shirts[0].active && costumes.shirts[1].active && costumes.hats[1].active);
        Engine.Run(0.5f);
        Assert.True(costumes.hats[0].active && !costumes.hats[1].active);
        // Swipe input must still be off at 1.95 s from start and on by 2.0 s.
        Engine.Run(1.45f);
        Assert.False(title.SelectSwipe.allowInput);
        Engine.Run(0.05f);
        Assert.True(title.SelectSwipe.allowInput);
        title.back();
        Assert.True(!title.SelectSwipe.allowInput && Tween(title.backButton, "pop") && Tween(title.gameObject, "pressBack"));

        title.dressingRoom();
        Assert.True(title.costumeScroller.active && Tween(title.currencyHud, "grow") && Tween(title.gameObject, "dressingRoom"));
        // GetEvent returns the event already recorded, so clearing its flag lets the next check
        // prove that a new fade-in played within 0.3 s.
        iTweenEvent.GetEvent(title.fader, "fadeIn").playing = false;
        Engine.Run(0.3f);
        Assert.True(Tween(title.fader, "fadeOut") && Tween(title.fader, "fadeIn"));
        title.mainMenu();
        Assert.False(title.costumeScroller.active);
        // Each pair is a message sent to the title and the tween it must then play on the title
        // object.
        foreach (var (menu, tween) in new[] { ("IAPmenu", "IAP"), ("gameCenter", "options"), ("dash", "dash"), ("vday", "vday"), ("startFade", "quickBack"),
            ("w1", "w1"), ("w2", "w2"), ("w3", "w3"), ("w4", "w4"), ("soon", "soon") })
        {
            title.SendMessage(menu);
            Assert.True(Tween(title.gameObject, tween));
        }
        title.openMenu();
        Assert.True(Tween(title.startPopUp, "open"));

        title.SendMessage("reloadAfterSync");
        Engine.Run(3);
        Assert.Equal("level100", Application.loadedLevelName);
        title.cinematic();
        // A destroy takes effect only at the end of a frame, so one frame passes before
        // musicObject tests false.
        Engine.Frame();
        Assert.False(title.musicObject);
        Assert.Equal("titleLogos", Application.loadedLevelName);
        title.cm();
        // Application.OpenURL here only logs, so the link is checked in the captured log.
        Assert.Contains("OpenURL http://studio.example/", Log.ToString());
    }

    [Fact]
    public void HudResizesRotaterTurnsSpawnPointShowsItsIcon()
    {
        Reset();
        Screen.width = 2048;
        ResizeHud right = Make<ResizeHud>("right", h => { h.rightSide = true; h.transform.localPosition = new Vector3(0.5f, 2, 0); });
        ResizeHud left = Make<ResizeHud>("left", h => { h.leftSide = true; h.transform.localPosition = new Vector3(0.5f, 2, 0); });
        // At width 2048 the right-side HUD moves out from x 0.5 to 1.1 and the left-side one to 0,
        // while at 1022 the position must stay at 0.5.
        Assert.Equal(new Vector3(1.1f, 2, 0), right.transform.localPosition);
        Assert.Equal(new Vector3(0, 2, 0), left.transform.localPosition);
        Screen.width = 1022;
        ResizeHud narrow = Make<ResizeHud>("narrow", h => { h.rightSide = true; h.transform.localPosition = new Vector3(0.5f, 2, 0); });
        Assert.Equal(0.5f, narrow.transform.localPosition.x);

        Rotater rotater = Make<Rotater>("rotater", r => r.rotateSpeed = 90);
        Engine.Run(0.5f);
        // At 90 degrees a second, 30 frames turn it 45 degrees about z.
        Assert.Equal(45, rotater.transform.eulerAngles.z, 2);
        SpawnPoint spawn = Make<SpawnPoint>("spawn");
        spawn.transform.position = new Vector3(1, 2, 3);
        spawn.SendMessage("OnDrawGizmos");
        // Gizmos.DrawIcon only logs, so the icon is checked by its logged line.
        Assert.Contains("icon Player Icon.tif at (1.0, 2.0, 3.0)", Log.ToString());
    }
}
