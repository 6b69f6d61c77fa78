/*
 * Keeps the run's static score, adding incrementSpeed times player.health per second in 0.05 s
 * steps and showing it rounded. Once health is 0 the score freezes and the text slides sideways;
 * the object destroys itself when it leaves the screen.
 */
using UnityEngine;

public class scoreDisplayer : MonoBehaviour {

    public TextMesh myText;

    public static float score;
    public float incrementSpeed;

	// Use this for initialization
	void Start () {
        score = 0f;
        myText = GetComponent<TextMesh>();
        InvokeRepeating("Updates", 0f, .05f);

	}
    void Updates()
    {
        if (player.health < 0)
        { 
            return;
        }
        score += incrementSpeed * .05f * player.health;
        myText.text = string.Empty + Mathf.Round(score);
        if (player.health == 0)
        {
            transform.Translate(.05f * 40f, 0f, 0f);
        }
        
    }
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
