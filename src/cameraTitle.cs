using UnityEngine;
using System.Collections;

public class cameraTitle : MonoBehaviour {
	public GameObject signStart,OptionStart,GCStart;
	public AudioSource popSound;
	public GameObject swipeThing,backButton,guy;
	
	public Animation animationTarget;
	public GameObject costumeScroller;
	public costumeselector setCostume;
	public SwipeControl SelectSwipe;
	public GameObject currencyHud;
	public GameObject fader;

	public AudioSource music;

	public GameObject musicObject,startPopUp;
	public int beatlevel;
	/// <summary>
	/// Lowercase start is called from the button, not by Unity as Start.
	/// </summary>
	public void start(){
		closeMenu();
		iTweenEvent.GetEvent (signStart, "pop").Play ();//play the pop out animation
		popSound.Play();//play the sound that makes the pop out happen

		//for rabit jump
		animationTarget.Blend("jump");
		iTweenEvent.GetEvent (guy, "jump").Play ();//make the rabit bounce more
		iTweenEvent.GetEvent (guy, "jumpSpin").Play ();//make the rabit bounce more
		iTweenEvent.GetEvent (gameObject, "pressStart").Play ();//press the start button
		// Both coroutines run side by side; swipe input turns on after 2 seconds while the main
		// menu plays now.
		StartCoroutine_Auto (canSwipeLevels());//turn on the swipe in a couple of seconds
		StartCoroutine_Auto (goToMain());//go to the main menu items
	}
	public IEnumerator goToMain () {
		setCostume.mainMenuShirts();
		setCostume.StartCoroutine_Auto(setCostume.menuChangeHats());
		popSound.Play();
		iTweenEvent.GetEvent (gameObject, "mainMenu").Play ();
		// The costume scroller is hidden outside the dressing room and the currency HUD shrinks
		// with it.
		costumeScroller.gameObject.SetActiveRecursively(false);
		iTweenEvent.GetEvent (currencyHud, "shrink").Play();


		// Nothing follows this wait, so it delays no later step.
		yield return new WaitForSeconds (4);//wait for 4 seconds
	}
	public void dash(){
		closeMenu();	
		StartCoroutine_Auto(Fade());
		iTweenEvent.GetEvent(gameObject, "dash").Play ();
	}
	public void vday(){
		closeMenu();
		StartCoroutine_Auto(Fade());
		iTweenEvent.GetEvent(gameObject, "vday").Play ();
	}
	public void openMenu(){
		iTweenEvent.GetEvent(startPopUp, "open").Play();
	}
	public void closeMenu(){
		iTweenEvent.GetEvent(startPopUp, "close").Play();
	}
	
	public IEnumerator canSwipeLevels() {
		yield return new WaitForSeconds (2);//wait for 2 seconds
		// Input stays off until the start intro tweens have had 2 seconds.
		SelectSwipe.allowInput = true;
	}
	
	public void back(){
		iTweenEvent.GetEvent (backButton, "pop").Play ();//play the pop out animation
		popSound.Play();//play the sound that makes the pop out happen
		iTweenEvent.GetEvent(gameObject, "pressBack").Play ();
		// Going back turns swipe off again until start is pressed.
		SelectSwipe.allowInput = false;
	}
	//levels
	public void w1(){
		iTweenEvent.GetEvent(gameObject, "w1").Play ();
	}
	public void w2(){		
		iTweenEvent.GetEvent(gameObject, "w2").Play ();
	}
	public void w3(){
		iTweenEvent.GetEvent(gameObject, "w3").Play ();
	}
	public void w4(){
		iTweenEvent.GetEvent(gameObject, "w4").Play ();
	}
	public void soon(){
		iTweenEvent.GetEvent(gameObject, "soon").Play ();
	}
	//main screen
	public void startFade(){
		StartCoroutine_Auto(Fade());
		iTweenEvent.GetEvent(gameObject, "quickBack").Play ();
	}
	public void gameCenter(){
		StartCoroutine_Auto(Fade());
		popSound.Play();
		iTweenEvent.GetEvent(gameObject, "options").Play ();//play the pop animation
		costumeScroller.gameObject.SetActiveRecursively(false);//turn off the cos
	}
	public void mainMenu(){ //click the back button
		StartCoroutine_Auto(Fade());

		setCostume.mainMenuShirts();

		
		setCostume.StartCoroutine_Auto(setCostume.menuChangeHats());
		
		iTweenEvent.GetEvent(gameObject, "mainMenu").Play ();//play the pop animation
		costumeScroller.gameObject.SetActiveRecursively(false);//turn off the cos
		iTweenEvent.GetEvent(currencyHud, "shrink").Play();
	}
	
	public void dressingRoom(){
		// The dressing room is the only menu that shows the costume scroller and grows the
		// currency HUD.
		StartCoroutine_Auto(Fade());
		popSound.Play();
		iTweenEvent.GetEvent(gameObject, "dressingRoom").Play ();//play the pop animation
		costumeScroller.gameObject.SetActiveRecursively(true);
		iTweenEvent.GetEvent(currencyHud, "grow").Play();

	}
	public void IAPmenu(){
		StartCoroutine_Auto(Fade());
		setCostume.mainMenuShirts();
		popSound.Play();
		iTweenEvent.GetEvent(gameObject, "IAP").Play ();//play the pop animation
		costumeScroller.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Shared 0.3 second dip to black used to hide each menu camera move.
	/// </summary>
	public IEnumerator Fade () {
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		yield return new WaitForSeconds (0.3f);
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
	}
	public void cinematic(){
		// The music object is destroyed before loading so it does not carry into the logo scene.
		Destroy(musicObject);
		Application.LoadLevel ("titleLogos");
	}

	public void iCloudSync(){
		Debug.Log("pushed icloud button");
	}
	/// <summary>
	/// Reloads level100 3 seconds after being started.
	/// </summary>
	public IEnumerator reloadAfterSync () {
		yield return new WaitForSeconds (3);//wait for 3 seconds
		Application.LoadLevel ("level100");
	}
	public void cm(){
		Application.OpenURL("http://studio.example/");
	}
	
	
	
	public void Main () {
		
	}
}
