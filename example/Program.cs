// Does the engine's part for one level: builds what its scene holds, then runs frames with the
// keys a player would press, printing the dude, the camera and the HUD every half second.
using System;
using UnityEngine;

// Both preferences are stored before any frame runs, because each script's Start first runs inside
// the first Engine.Frame.
PlayerPrefs.SetString("gotoLevel", "1");
PlayerPrefs.SetInt("toggleButtons", 1);

GameObject dude = new GameObject("dude") { tag = "Player" };
PlatformController player = dude.AddComponent<PlatformController>();
scoreKeeper keeper = dude.AddComponent<scoreKeeper>();
player.keyboardEnabled = true;
player.howFast = 8;
player.jumpSpeed = player.setjumpSpeed = 30;
keeper.takeDamage = true;
// Each costume name must match a public field of PlatformController, or GetField returns null and
// SetValue throws; the parts are parented to the dude so they move with it.
foreach (string costume in new[] { "monster", "dragon", "submarine", "boxCoptor", "sledDude", "endGuy", "footBopper" })
{
    GameObject part = new GameObject(costume);
    part.transform.parent = dude.transform;
    typeof(PlatformController).GetField(costume).SetValue(player, part);
}

GameObject cam2 = new GameObject("cam2");
cameraWithYoffset follow = cam2.AddComponent<cameraWithYoffset>();
follow.player = dude.transform;
player.cameraScript = follow;
player.cam2 = keeper.cam2 = cam2;
GameObject vStick = new GameObject("vStick");
player.stick = vStick.AddComponent<Joystick3D>();
player.vStick = vStick;
new GameObject("spawnPoint");
new GameObject("checkPoint");
keeper.controls = player.controls = new GameObject("controls");
keeper.scoreGUI = new GameObject("scoreGUI").AddComponent<TextMesh>();
keeper.orbsGUI = new GameObject("orbsGUI").AddComponent<TextMesh>();
// Placeholders fills only fields that are still null, so it has to follow the assignments above,
// or it would not see them as set.
Engine.Placeholders(player);
Engine.Placeholders(keeper);
Engine.Placeholders(follow);

void Play(float seconds)
{
    // The frame count is seconds times 60, rounded: 3 gives 180 frames, 1/60f gives 1 and 2 -
    // 1/60f gives 119.
    for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
    {
        Engine.Frame();
        // Every 30 frames is half a second at timeScale 1.
        if (Time.frameCount % 30 == 0)
            Console.WriteLine(FormattableString.Invariant(
                $"t={Time.time:F1} dude {dude.transform.position} grounded={dude.GetComponent<CharacterController>().isGrounded} cam2 {cam2.transform.position} score \"{keeper.scoreGUI.text}\" orbs \"{keeper.orbsGUI.text}\""));
    }
}

Play(3);
Input.SetKey(KeyCode.RightArrow, true);
Play(1);
Input.SetKey(KeyCode.RightArrow, false);
// Space stays held for exactly one frame, so GetKeyDown is true once, on the frame after SetKey.
Input.SetKey(KeyCode.Space, true);
Play(1 / 60f);
Input.SetKey(KeyCode.Space, false);
Play(2 - 1 / 60f);
