using UnityEngine;

public class staticSpeed : MonoBehaviour {

    public static Vector3 scrollingSpeed = new Vector3(0f,-30f,0f);
	// Use this for initialization
	void Start () {
        // Resets the static on every load.
        scrollingSpeed = new Vector3(0f, -30f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
        // Downward scroll grows by 0.05 units/s each second while alive. Going from -30 to the -60
        // cap takes 600 s.
        if (scrollingSpeed.y > -60 && player.health > 0)
        {
            scrollingSpeed = scrollingSpeed - (new Vector3(0f, Time.deltaTime * 0.05f, 0f));
        }
	}
}
