using UnityEngine;

public class faster : MonoBehaviour
{
    public GameObject playerr;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A ball touching this object has its throw strength raised from 200 to 350 for the rest of
    /// the scene.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            
            playerr.GetComponent<bowl>().speed = 350;
            print("clash");
            print(playerr.GetComponent<bowl>().speed);
        }

    }
}
