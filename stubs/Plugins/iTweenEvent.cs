// Stand-in for the iTween event plug-in, not the plug-in: a tween's path is scene data that is not
// written here, so an event only records that it plays and logs it.
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = "";
	public bool playing;

	/// <summary>
	/// The object's event of that name, a blank one added where the scene has none.
	/// </summary>
	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		iTweenEvent tween = System.Array.Find(obj.GetComponents<iTweenEvent>(), e => e.tweenName == name);
		if (tween == null)
		{
			tween = obj.AddComponent<iTweenEvent>();
			tween.tweenName = name;
		}
		return tween;
	}

	public void Play()
	{
		playing = true;
		Debug.Log("tween " + tweenName + " on " + gameObject.name);
	}
}
