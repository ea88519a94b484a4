using UnityEngine;

/// <summary>
/// Keeps player hidden and opponent shown on every frame after Start hides both.
/// </summary>
public class playerchange : MonoBehaviour {
	public GameObject player;
	public GameObject opponent;
	int i = 2;
	// Use this for initialization
	void Start () {
		player.SetActive(false);
		opponent.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
			player.SetActive(false);
			opponent.SetActive(true);

	}
}
