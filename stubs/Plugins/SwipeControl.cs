// Stand-in for the menu swipe asset, not the asset: allowInput is the only member the game uses.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public bool allowInput;
}
