/*
 * Counts the pins that enter this trigger and updates the score HUD for either a one-player game
 * or a two-player tournament, chosen by flags on player1's bowl component. OnTriggerEnter adds to
 * counter on the first throw (checkthrow 1) or to count on the second (checkthrow 2). It then
 * disables the pin's BoxCollider so that pin is counted only once. When counter reaches 10 on the
 * first throw, Update reloads a scene and moves a frame counter on. Start resets counter and
 * count, while the totals, being static, carry over between scenes.
 */
using UnityEngine;
using UnityEngine.UI;
public class pinscript : MonoBehaviour {
	public Text throw1;
	public Text throw2;
	public Text total;
	public Text frame;

	public Text playeronescore;
	public Text playertwoscore;
	public GameObject player1;
	public static int counter;

	public static int count=0;
	public static int counttotal;
	// Use this for initialization
	void Start () {
		count=0;
		counter=0;
	}
	
	// Update is called once per frame
	void Update () {

		if(player1.GetComponent<bowl>().oneplayer == true)
		{
		frame.text = bowl.frame.ToString ();
		if(bowl.checkthrow==1)
		{
		// Ten pins on the first throw is a strike, shown as "x".
		if(counter==10)
		{
			throw1.text="x";
			bowl.frame++;
				
		Application.LoadLevel(Application.loadedLevel);
				counttotal += counter;
					player1.GetComponent<bowl>().rend.enabled = false;
			
		}

		if(counter < 10)
		{
				throw1.text=counter.ToString();
		}
		}
		throw2.text=count.ToString();
			

		
					total.text=counttotal.ToString();
		}


		if(player1.GetComponent<bowl>().tournamentplayer1 == true)
		{
			frame.text = bowl.frame1.ToString();
			playeronescore.text= bowl.countplayer1.ToString();
			playertwoscore.text= bowl.countplayer2.ToString();
			if(bowl.checkthrow == 1)
			{
				
				if(counter==10)
				{
					
					bowl.countplayer1+=counter;
					
					// A strike by player one loads "level3", and a strike by player two loads
					// "level2".
					Application.LoadLevel("level3");
			
					bowl.frame1++;
					player1.GetComponent<bowl>().rend.enabled = false;	
				}
			}
		}

		if(player1.GetComponent<bowl>().tournamentplayer2 == true)
		{
			frame.text = bowl.frame2.ToString();
			playeronescore.text= bowl.countplayer1.ToString();
			playertwoscore.text= bowl.countplayer2.ToString();
			if(bowl.checkthrow == 1)
			{
							
				if(counter==10)
				{
					
				
						bowl.countplayer2+=counter;
						Application.LoadLevel("level2");
						player1.GetComponent<bowl>().rend.enabled = false;
						bowl.frame2++;
							
						
				}
			}
		}

	}
	void OnTriggerEnter(Collider col)
	{
		if((col.gameObject.tag)=="pin")
		{
			if(bowl.checkthrow ==1)
			{
				counter++;
			}
			if(bowl.checkthrow ==2)
			{
				count++;
			}
			// A fallen pin stays inside the trigger, so disabling its collider stops it from being
			// counted again.
			col.gameObject.GetComponent<BoxCollider>().enabled=false;
	
		}
	}
	void xreload()
	{
		Application.LoadLevel(Application.loadedLevel);
		// Adds both throws to the running total.
		counttotal += counter + count;
		bowl.frame++;
	}
		
}
