using UnityEngine;

public class removethrow : MonoBehaviour {
	public GameObject playerscript;
	// Use this for initialization
	void Start () 
	{}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Once the Player object touches this collider, bowl.thrown is cleared so another throw can be
	/// made.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="Player")
		{
			playerscript.GetComponent<bowl>().thrown = false;
		}
	}
}
