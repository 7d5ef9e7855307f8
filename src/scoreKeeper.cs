/*
 * Tracks a level's score, health, collectibles and end-of-level tally for a player object, and
 * keeps progress in PlayerPrefs. Awake and Start load the saved state and set up the HUD. Pickup
 * and enemy callbacks then add points and save a per-level high score under "pointscore" plus the
 * level string. ApplyDamage, OnDeath and death run the health and death-menu flow, while
 * saveStatsRestart, levelSpawn and checkPointLoad carry score across checkpoint restarts.
 * beatLevel starts a repeating CountdownOrbs invoke that turns orbs into bonus points and then
 * hands off to displayTotols for the final total.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scoreKeeper : MonoBehaviour {

public int cutscene;
private bool canEnter = true;
/// <summary>
/// Key count previously saved for this level; beatLevel only overwrites it when the new count is at
/// least this value.
/// </summary>
public int blueDScoreHigh;
private Transform thisTransform;
		
	
public string level;
public int health = 4;
public int seconds = 300;
public int secondsEnd;
/// <summary>
/// End-of-level bonus pool: CountdownOrbs adds 10 per orb and currencyProc adds 1000, and
/// displayTotols adds the pool to score.
/// </summary>
public int orbsEnd;
public TextMesh orbsEndGUI;
public GameObject badGuys;
public GameObject redSquare;
/// <summary>
/// Must be true for ApplyDamage to subtract health and for OnDeath to kill.
/// </summary>
public bool takeDamage;
public GameObject health1;
public GameObject health2;
public GameObject health3;
public GameObject health4;
public GameObject cam2;
public GameObject menuDeath;
public GameObject menuDeathChP;
public GameObject menulevelComplete;
public pauseMenu PauseMenu;
public GameObject endTextureBG;
public GameObject HUDpaperclips;
public GameObject menuCompleteButtons;
public bool dragonGame;
public GameObject nextButton;
public Texture dragonTotals;
public GameObject HUDhighScore;
public int vdayHearts;
public TextMesh vdayHeartsGUI;
public GameObject mainHud;

public bool levelComplete;
public GameObject deathParticle;
public GameObject gameHudGUI;
public TextMesh timeRemaining;
public TextMesh timeBonusGUI;
public TextMesh timeGUI;
public TextMesh finalScoreGUI;
public TextMesh stageHighGUI;
public TextMesh keysBonus;
public GameObject newHigh;
public TextMesh orbsGUI;
public int orbsCurr;
public GameObject controls;

public TextMesh scoreGUI;
public TextMesh levelGUI;
public TextMesh highScoreGUI;
public TextMesh dbGUI;
public TextMesh bluedbGUI;
public TextMesh bonusGUI;
public TextMesh jigTotalGUI;
public bool beatLevelSwitch;
public bool enterLevelSwitch;
public AudioSource countSound;
public AudioSource totalSound;
public AudioSource collectHeart;
public AudioSource collectPCSound;
public AudioSource collectSound;
public GameObject currencyProcSpawner;
public GameObject CurrencyAlert;
public GameObject currTracker;
public AudioSource beatLevelSound;
public AudioSource diedSound;
public AudioSource takeDamageSound;
public AudioSource breakIce;
public int score;

public int highscore;
public int stageHigh;

public int dbScore;
public int dbHighScore;
public int jigTotal;

public int blueDScore;
public int blueDbHighScore;

/// <summary>
/// Stays true while CountdownOrbs is draining orbs; set false once the count reaches zero.
/// </summary>
public bool isending = true;

public GameObject popTotal;
public GameObject popKeys;
public GameObject popOrbs;


public GameObject damageParticle;
public GameObject fireButton;
public GameObject flyButton;

public int restScore;
public int restButtons;
public int restClips;

public GameObject gameMusic;
/// <summary>
/// Orb count captured by beatLevel before the countdown drains orbsCurr, so the achievements in
/// displayTotols see the real total.
/// </summary>
public int orbsCount;
public int vdayHud;
public GameObject vdayHudObject;

public pauseMenu pauseScriptAccess;

public int gotten;

public int jigNumber;
public string thisLevel;
/// <summary>
/// 0 means spawn at spawnPoint, 2 means restore at the checkpoint with saved stats, and 1 or 2
/// shows the checkpoint death menu.
/// </summary>
public int checkPointSave;
public GameObject fader;
public int toggleButtons = 1;

public AudioSource pop;
public AudioSource slide;

public int levelBeat;
public int highestBeat;
public int highestLocal;
public int highestCloud;

public bool highScoreMode;

public int addto = 2;
public int gameHigh;
public scoreSaver scoreSaver;
public GameObject target;

public void  Awake (){

	vdayHud = PlayerPrefs.GetInt("vdayHud");
	cutscene = PlayerPrefs.GetInt("cutscene");
	
	// Falls back to the current field value (set in the inspector) when the key is missing.
	gameHigh = PlayerPrefs.GetInt("game high", gameHigh);
	
	jigTotal = PlayerPrefs.GetInt("jigTotal");
	level = PlayerPrefs.GetString("gotoLevel");
	toggleButtons = PlayerPrefs.GetInt("toggleButtons");

	// level must hold digits or int.Parse throws; levelBeat is compared with highestBeat in
	// beatLevel.
	levelBeat = int.Parse(level);
	highestBeat = PlayerPrefs.GetInt("highestBeat");

}
public IEnumerator  Start (){

if (vdayHud ==1) iTweenEvent.GetEvent(vdayHudObject, "vdayHud").Play();
if (vdayHud==0) vdayHudObject.gameObject.SetActiveRecursively(false);

HUDhighScore.gameObject.SetActiveRecursively(false);	
highestCloud = PlayerPrefs.GetInt ("highestCloud");
controls.SetActiveRecursively(false);
thisLevel = "stage" + level;
checkPointSave = PlayerPrefs.GetInt("checkPointSave");


// If no key count is saved yet, this falls back to the current blueDScore.
blueDScoreHigh = PlayerPrefs.GetInt("jigscore" + level, blueDScore);
bluedbGUI.text = 0+"/3";
StartCoroutine(startSounds());
stageHigh = PlayerPrefs.GetInt("pointscore" + level, stageHigh);
stageHighGUI.text = "" + stageHigh;
orbsGUI.text = "" + orbsCurr;
jigTotalGUI.text = "x" + jigTotal;
	iTweenEvent.GetEvent(fader, "fadeIn").Play();
// The touch controls stay hidden until two seconds after the fade-in starts.
yield return new WaitForSeconds(2);
gameMusic= GameObject.Find("gameMusic");

// With on-screen buttons enabled, the control set is shown but the fire and fly buttons stay
// hidden.
if (toggleButtons==1){
controls.SetActiveRecursively(true);
fireButton.gameObject.SetActiveRecursively(false);
flyButton.gameObject.SetActiveRecursively(false);
}
}

public IEnumerator  startSounds (){
// The intro sounds play only when no cutscene flag is saved: three pops, then two slides, spaced
// 0.25 s apart after a 1.5 s wait.
if (cutscene==0){

yield return new WaitForSeconds(1.5f);
pop.Play();
yield return new WaitForSeconds(0.25f);
pop.Play();
yield return new WaitForSeconds(0.25f);
pop.Play();
yield return new WaitForSeconds(0.25f);
slide.Play();
yield return new WaitForSeconds(0.25f);
slide.Play();
}
}

/// <summary>
/// Places the player for a fresh start or a checkpoint restart. With checkPointSave 2 it also
/// restores the score, orbs and keys that saveStatsRestart stored. Any other value leaves the
/// position and stats untouched.
/// </summary>
public void  levelSpawn (){
 GameObject spawnMarker = GameObject.Find("spawnPoint");

 GameObject checkPointMarker = GameObject.Find("checkPoint");
 if (checkPointSave==0){
 transform.position = spawnMarker.transform.position;
 }
if (checkPointSave==2){
transform.position = checkPointMarker.transform.position;
 score = PlayerPrefs.GetInt("restScore");

orbsCurr = PlayerPrefs.GetInt("restButtons");
blueDScore = PlayerPrefs.GetInt("restClips");

 scoreGUI.text = "" + score;
 orbsGUI.text = "" + orbsCurr;
 bluedbGUI.text = "" + blueDScore + "/" + "3";
}
}
public void  spawn (){
}

/// <summary>
/// Flashes the red overlay for 0.1 s, then after one more second sets takeDamage again, which ends
/// the invulnerability that ApplyDamage started.
/// </summary>
public IEnumerator  redFlash (){
redSquare.renderer.enabled = true;
yield return new WaitForSeconds(0.1f);
redSquare.renderer.enabled = false;
yield return new WaitForSeconds(1);
takeDamage = true;
}

public void  ApplyDamage ( int damage  ){
				// takeDamage gates damage: it is cleared on a hit and only restored by redFlash
				// about 1.1 s later or by a checkpoint respawn, giving a brief invulnerability window.
				// The heart-hiding branches below still run on every call, gated or not, but death
				// only follows a call that hurt.
				bool hurt = takeDamage;
				if (takeDamage){
				health -= damage;
				takeDamage = false;
				takeDamageSound.Play();
				iTweenEvent.GetEvent(cam2, "Shake").Play();
				takeDamage =false;
				}
				if (health == 3){
				StartCoroutine(redFlash());
				// The fourth heart is hidden by deactivating it, while the others only lose their
				// renderer; checkPointLoad re-enables only hearts one to three.
				health4.gameObject.active = false;
				}
				else if (health==2){
				StartCoroutine(redFlash());
				health3.gameObject.renderer.enabled = false;
				}
				 else if (health==1){
				StartCoroutine(redFlash());
				health2.gameObject.renderer.enabled = false;
				}
				else if (health==0){
				health1.gameObject.renderer.enabled = false;
				}				
				if (health == 0 && hurt){
				death();
				}
			
			}
			
/// <summary>
/// Writes the keys that levelSpawn reads back when checkPointSave is 2.
/// </summary>
public void  saveStatsRestart (){
	PlayerPrefs.SetInt("restScore", score);

	PlayerPrefs.SetInt("restButtons", orbsCurr);
	PlayerPrefs.SetInt("restClips", blueDScore);
}			
/// <summary>
/// Revives the player at the checkpoint with three hearts and damage enabled, and restores music
/// and pausing. death deactivated this object, so it is reactivated before broadcasting zposReset
/// and nodragonCostume to its children.
/// </summary>
public void  checkPointLoad (){
pauseScriptAccess.canPause = true;
health = 3;
takeDamage = true;
health1.gameObject.renderer.enabled = true;
health2.gameObject.renderer.enabled = true;
health3.gameObject.renderer.enabled = true;
GameObject checkPointMarker = GameObject.Find("checkPoint");
gameObject.transform.position = checkPointMarker.transform.position;

gameObject.active = true;

gameObject.BroadcastMessage("zposReset");

gameMusic.gameObject.active = true;
if (!gameMusic.gameObject.audio.isPlaying)
gameMusic.gameObject.audio.Play();

menuDeathChP.SetActiveRecursively(false);
gameObject.BroadcastMessage("nodragonCostume");

}
/// <summary>
/// Refills health to 3, showing the hearts one after another 0.2 s apart; the pickup sound plays
/// even at full health.
/// </summary>
public IEnumerator  heart (){
collectPCSound.Play();
if (health<3){
health=3;
health1.gameObject.renderer.enabled = true;
iTweenEvent.GetEvent(health1, "popBack").Play();
pop.Play();
yield return new WaitForSeconds(0.2f);
health2.gameObject.renderer.enabled = true;
pop.Play();
iTweenEvent.GetEvent(health2, "popBack").Play();
yield return new WaitForSeconds(0.2f);
health3.gameObject.renderer.enabled = true;
pop.Play();
iTweenEvent.GetEvent(health3, "popBack").Play();
}

}

public void  vheart (){

collectPCSound.Play();

vdayHearts++;
vdayHeartsGUI.text = "" + vdayHearts;

// Fires only when the count lands on exactly 20, so later hearts do not reopen the door.
if (vdayHearts==20)
StartCoroutine(endDoor());

}

/// <summary>
/// Ignored while takeDamage is false, which covers the brief window after a hit and everything
/// after beatLevel.
/// </summary>
public void  OnDeath (){
		if (takeDamage)
         death();
}
/// <summary>
/// Each point callback adds to score and saves a new stage high at once, so the record survives a
/// death. Example: stageHigh 500 and score 450, plus 100, gives 550, which is saved.
/// </summary>
public void  baddiePoint100 (){
	score += 100;
	scoreGUI.text = "" + score;
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}
public void baddiePointBoss() {
	score += 100;
	scoreGUI.text = "" + score;
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}
public void tenPoints() {
	score += 10;
	scoreGUI.text = "" + score;
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}

public void blockPoint20() {
breakIce.Play();
	score += 20;
	scoreGUI.text = "" + score;
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}

/// <summary>
/// Counts as a key: it raises the x/3 counter used for the end bonus and the jigTotal saved across
/// levels, and adds 1000 points.
/// </summary>
public void Present() {


collectPCSound.Play();
blueDScore++;
	score += 1000;
	scoreGUI.text = "" + score;
bluedbGUI.text = "" + blueDScore + "/" + "3";
jigTotal++;
jigTotalGUI.text = "x" + jigTotal;
PlayerPrefs.SetInt("jigTotal", jigTotal);
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}
/// <summary>
/// Gives the same 1000 points as Present but changes no key count.
/// </summary>
public void PresentnotCollected() {
collectPCSound.Play();
	score += 1000;
	scoreGUI.text = "" + score;
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}
/// <summary>
/// Called from the orb countdown; adds one unit to the CurrencyTracker and 1000 to the end bonus.
/// </summary>
public void currencyProc() {

currTracker.GetComponent<CurrencyTracker>().add1();

pop.Play();
Instantiate(CurrencyAlert, currencyProcSpawner.transform.position, currencyProcSpawner.transform.rotation);
iTweenEvent.GetEvent(popOrbs, "pop").Play();
orbsEnd +=1000;
orbsEndGUI.text ="" + orbsEnd; 
}
/// <summary>
/// Each candy raises both dbScore and the orb count that CountdownOrbs later converts into bonus
/// points.
/// </summary>
public void Candy() {

collectSound.Play();
dbScore++;
	score += 100;
	scoreGUI.text = "" + score;
dbGUI.text = "X" + dbScore;
orbsCurr++;
orbsGUI.text = "" + orbsCurr;
	if (score > stageHigh){
			stageHigh = score;
			PlayerPrefs.SetInt("pointscore" + level, stageHigh);
			stageHighGUI.text = "" + stageHigh;
		}
}
public void setDragonGame(){
dragonGame = true;
HUDpaperclips.gameObject.SetActiveRecursively(false);
HUDhighScore.gameObject.SetActiveRecursively(true);
}
/// <summary>
/// Runs about every 0.03 s from beatLevel. Each call converts one orb into 10 bonus points and
/// calls currencyProc at every 50-orb mark from 950 down to 50. At zero it stops the invoke and
/// starts displayTotols. Example: 120 orbs procs at 100 and 50, so orbsEnd = 120×10 + 2×1000 =
/// 3200.
/// </summary>
public void CountdownOrbs() {
 if (orbsCurr == 0){
  CancelInvoke("CountdownOrbs");
  StartCoroutine(displayTotols());
  isending = false;
  }
  
  if (isending){
  if (orbsCurr == 50 || orbsCurr ==100 || orbsCurr == 150 || orbsCurr == 200 || orbsCurr == 250 || orbsCurr == 300 || orbsCurr == 350 || orbsCurr == 400 || orbsCurr == 450 || orbsCurr == 500 || orbsCurr == 550 || orbsCurr == 600 || orbsCurr == 650 || orbsCurr == 700 || orbsCurr == 750 || orbsCurr == 800 || orbsCurr == 850 || orbsCurr == 900 || orbsCurr == 950) 
  currencyProc();
  countSound.Play();
  orbsCurr--;
   orbsGUI.text = "" + orbsCurr;
      orbsEnd +=10;
   orbsEndGUI.text ="" + orbsEnd; 
      }

}
/// <summary>
/// Ends the level: it blocks damage and pausing, starts the orb countdown, saves the completion and
/// key flags, and shows the completion menu. Progress values are raised only outside dragon mode.
/// </summary>
public void beatLevel() {

orbsCount = orbsCurr;


InvokeRepeating("CountdownOrbs", 0.5f, .03f);

orbsEndGUI.text ="" + 0;
PauseMenu.needsPause = false;
takeDamage = false;

PlayerPrefs.SetInt("complete" + level, 1);
if (blueDScore >= blueDScoreHigh)
PlayerPrefs.SetInt("jigscore" + level, blueDScore);
if (!dragonGame){
if (levelBeat > highestBeat){
highestBeat=levelBeat;
	PlayerPrefs.SetInt("highestBeat", highestBeat);
}

// highestCloud is raised to highestBeat whenever it does not exceed it.
if (highestBeat >= highestCloud){
highestCloud = highestBeat;
PlayerPrefs.SetInt("highestCloud", highestCloud);


}
}
mainHud.SetActiveRecursively(false);
menulevelComplete.SetActiveRecursively(true);
controls.SetActiveRecursively(false);

if (dragonGame){
stageHighGUI.gameObject.SetActiveRecursively(true);
// In dragon mode the keys bonus text is made transparent and the totals background is swapped.
Color keysColor = keysBonus.gameObject.renderer.material.color;
keysColor.a = 0;
keysBonus.gameObject.renderer.material.color = keysColor;
endTextureBG.gameObject.renderer.material.mainTexture = dragonTotals;
}
}
/// <summary>
/// Adds the key bonus, then the orb bonus, with half-second beats between steps. Example: 2 keys,
/// score 4000 and orbsEnd 3200 give 4000 + 2500 + 3200 = 9700. A beaten stage high is saved and
/// flagged, and dragon-mode scores and achievements go to Game Center.
/// </summary>
public IEnumerator  displayTotols (){
	yield return new WaitForSeconds(0.5f);
if (blueDScore > 2){
	score += 5000;
	totalSound.Play();
	keysBonus.text = "3/3 \n 5000";
	}
if (blueDScore == 2){
	score += 2500;
	totalSound.Play();
	keysBonus.text = "2/3 \n 2500";
	}
if (blueDScore == 1){
	score += 1500;
	totalSound.Play();
	keysBonus.text = "1/3 \n 1500";
	}
if (blueDScore == 0){
	score += 0;
	totalSound.Play();
	keysBonus.text = "0/3 \n 0 Points";
	}

	iTweenEvent.GetEvent(popKeys, "pop").Play();
if (vdayHearts>20)
GameCenterBinding.reportAchievement("extraheart", 100.0f);	

yield return new WaitForSeconds(0.5f);
score += orbsEnd;
totalSound.Play();
finalScoreGUI.text = "" + score;
iTweenEvent.GetEvent(popTotal, "pop").Play();
if (score > stageHigh){
		stageHigh = score;
		PlayerPrefs.SetInt("pointscore" + level, stageHigh);
		stageHighGUI.text = "New " + stageHigh;
		totalSound.Play();
		newHigh.SetActiveRecursively(true);
		
}

		yield return new WaitForSeconds(0.5f);
		
		if (dragonGame){
		GameCenterBinding.reportScore(stageHigh,"dragndash");
	if (score >=20000)
		GameCenterBinding.reportAchievement("ddscore1", 100.0f);	
		if (score >=25000)
		GameCenterBinding.reportAchievement("ddscore2", 100.0f);	
		if (score >=100000)
		GameCenterBinding.reportAchievement("ddscore3", 100.0f);	
		if (score >=150000)
		GameCenterBinding.reportAchievement("ddscore4", 100.0f);	

		// These thresholds use orbsCount, because orbsCurr is already zero by now.
		if (orbsCount >=150)
		GameCenterBinding.reportAchievement("sb150", 100.0f);	
		if (orbsCount >=50)
		GameCenterBinding.reportAchievement("gb1", 100.0f);	
		if (orbsCount >=500)
		GameCenterBinding.reportAchievement("gb10", 100.0f);	

		}
		scoreSaver.loadScores();
		yield return new WaitForSeconds(0.5f);
		// Level "16" switches to the level16cut scene instead of waiting on the completion
		// buttons.
		if (level == ""+16)
		Application.LoadLevel("level16cut");
		menuCompleteButtons.SetActiveRecursively(true);
		if (dragonGame)
		nextButton.SetActiveRecursively(false);

}

public void saveStuff() {

}
/// <summary>
/// Outside dragon mode, and only if the level isn't complete, this stops all music, hides the
/// player and shows a death menu picked by the checkpoint state. In dragon mode a death ends the
/// run through beatLevel's tally instead. Pausing is disabled in both cases, and checkPointLoad
/// turns it back on.
/// </summary>
public void death() {
pauseScriptAccess.canPause = false;
if (!dragonGame && !levelComplete){
PauseMenu.needsPause = false;
if (gameMusic)
gameMusic.gameObject.active = false;

var soundKeyMusicGone = GameObject.Find("soundKeyMusic");
if (soundKeyMusicGone)
Destroy(soundKeyMusicGone);

var bossMusicGone = GameObject.Find("bossMusic");
if (bossMusicGone)
Destroy(bossMusicGone);

diedSound.Play();
Instantiate(deathParticle, transform.position, Quaternion.identity);

scoreSaver.loadScores();
controls.SetActiveRecursively(false);
gameObject.active = false;
iTweenEvent.GetEvent(fader, "menuHalfFade").Play();
// Read again from PlayerPrefs rather than relying on the value loaded in Start.
checkPointSave = PlayerPrefs.GetInt("checkPointSave");
if (checkPointSave == 1)
menuDeathChP.SetActiveRecursively(true);

if (checkPointSave == 2)
menuDeathChP.SetActiveRecursively(true);

if (checkPointSave == 0)
menuDeath.SetActiveRecursively(true);
}
if (dragonGame){
beatLevel();

if (gameMusic)
Destroy(gameMusic);

diedSound.Play();


}
}

public void  endLevel (){
controls.SetActiveRecursively(false);
}

/// <summary>
/// Opens the end door once 20 valentine hearts are collected, with the player held in the
/// cutsceneLeft state until cutsceneEnd is sent 2.5 s later.
/// </summary>
public IEnumerator  endDoor (){
GameObject door = GameObject.Find("enddoor");
vday_endDoor doorScript = door.GetComponent<vday_endDoor>();

gameObject.SendMessage("cutsceneLeft");
doorScript.StartCoroutine(doorScript.openDoor());

yield return new WaitForSeconds(2.5f);
gameObject.SendMessage("cutsceneEnd");


}

}
