using UnityEngine;

/// <summary>
/// Switches to the second camera once the ball enters this trigger; each scene load starts on the
/// first camera.
/// </summary>
public class changecam : MonoBehaviour
{

    public GameObject cam1;
    public GameObject cam2;

    // Use this for initialization
    void Start()
    {
        cam2.SetActive(false);
        cam1.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            cam1.SetActive(false);
            cam2.SetActive(true);

        }
    }
}
