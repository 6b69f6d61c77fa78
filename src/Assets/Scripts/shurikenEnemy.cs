/*
 * Launches a spinning projectile across the screen. On start it picks a diagonal target on the far
 * side and sets its speed from the score: 30, 40 above 1000, or 50 above 2000. It then moves
 * toward that target each frame and destroys itself after 4 s or when it leaves the screen.
 */
using UnityEngine;

public class shurikenEnemy : MonoBehaviour {
    public Vector3 target;
    public Transform myTransform;
    int speed = 30;
	// Use this for initialization
    int inverse = 1;
	void Start () {
        myTransform = transform;

        attackPlayer();
        if (scoreDisplayer.score > 2000f)
        {
            speed = 50;
        }
        else if (scoreDisplayer.score > 1000f)
        {
            speed = 40;
        }
	}
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
        myTransform.position = Vector3.MoveTowards(myTransform.position, target, speed * Time.deltaTime);
        myTransform.Rotate(0, 0, 10 * inverse );
	}
    void attackPlayer()
    {
        if (transform.position.x > 9)
        {
            inverse = 1;
            target = new Vector3(-16f, -16f, -5f);
        }
        else
        {
            inverse = -1;
            target = new Vector3(16f, -16f, -5f);
        }
        Destroy(gameObject, 4f);
    }
}
