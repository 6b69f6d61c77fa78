/*
 * Shows the end-of-run screen. On start it compares the run's score from scoreDisplayer with the
 * stored best for the current level, saves any new best, and writes both rounded values to text
 * meshes. Clicks are ray-cast into the scene and routed by the hit collider's name to restart the
 * level, open the main menu or open the high-score scene; Space also restarts.
 */
using UnityEngine;

public class gameEndMenu : MonoBehaviour {

	// Use this for initialization
    public TextMesh bestScoreTxtMesh;
    public TextMesh currentScoreTxtMesh;
    float bestScore;
    public RaycastHit hit;
	void Start () {
        // The key is the level name plus "bestScore", so each level keeps its own best; a key that
        // was never saved reads as 0.
        bestScore = PlayerPrefs.GetFloat(Application.loadedLevelName+"bestScore");
        if (bestScore < scoreDisplayer.score)
        {
            PlayerPrefs.SetFloat(Application.loadedLevelName + "bestScore", scoreDisplayer.score);
            bestScore = PlayerPrefs.GetFloat(Application.loadedLevelName + "bestScore");
        }
        bestScoreTxtMesh.text = "best    :  "+Mathf.RoundToInt(bestScore);
        currentScoreTxtMesh.text = "Height :  "+ Mathf.RoundToInt(scoreDisplayer.score);
	}

    void Update()
    {
      
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
 
                control(Input.mousePosition);
   
           }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // The global "score" and "bestScore" keys get rounded values before leaving, apart
                // from the per-level best key.
                PlayerPrefs.SetFloat("score", Mathf.RoundToInt(scoreDisplayer.score));
                PlayerPrefs.SetFloat("bestScore", Mathf.RoundToInt(bestScore));
                Application.LoadLevel(Application.loadedLevelName);
            }
        
    }

    void control(Vector3 a)
    {
        Ray ray = Camera.main.ScreenPointToRay(a);
        if (Physics.Raycast(ray, out hit, 500f))
        {
            string name = hit.collider.name;

            // The names are matched as substrings; play and Menu exclude each other, but a name
            // holding leader is tested on its own.
            if (name.Contains("play"))
            {
                PlayerPrefs.SetFloat("score", Mathf.RoundToInt(scoreDisplayer.score));
                PlayerPrefs.SetFloat("bestScore", Mathf.RoundToInt(bestScore));
                Application.LoadLevel(Application.loadedLevelName);
            }
            else if (name.Contains("Menu"))
            {
                Application.LoadLevel("MainMenu");
            }
            if (name.Contains("leader"))
            {
                PlayerPrefs.SetFloat("score", Mathf.RoundToInt(scoreDisplayer.score));
                PlayerPrefs.SetFloat("bestScore", Mathf.RoundToInt(bestScore));
                Application.LoadLevel("highScores");
            }
        }
    }
}
