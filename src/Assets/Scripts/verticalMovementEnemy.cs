/*
 * Walks an enemy back and forth horizontally. It starts at a random x, cycles its run textures
 * each frame, moves by moveMentSpeed scaled by player.health, and turns around past x ±8, flipping
 * its scale to face the new way.
 */
using UnityEngine;

public class verticalMovementEnemy : MonoBehaviour {

    private Vector3 originalPosition;
    private Transform myTransform;
    public float moveMentSpeed;
    private float changedTime;
    private float runAnimationTextureCount;
    public float runAnimationTextureSpeed;
    public Texture[] runTextures;
    public Material mat;

	// Use this for initialization
	void Start () {
        myTransform = transform;
        originalPosition = myTransform.position;
        // Integer Random.Range excludes its maximum, so the start x is a whole number from -6 to
        // 5.
        myTransform.position = new Vector3(Random.Range(-6,6), originalPosition.y, originalPosition.z);
        mat = GetComponent<Renderer>().material;
        myTransform.localScale = new Vector3(0.376275420f, 0.7762754f,7.2f);
	}
	
	// Update is called once per frame
	void Update () {
        runAnimationTextureCount += runAnimationTextureSpeed * Time.deltaTime;
        if (runAnimationTextureCount > (runTextures.Length - 1))
        {
            runAnimationTextureCount = 0;
        }
        mat.mainTexture = runTextures[Mathf.RoundToInt(runAnimationTextureCount)];
        
        // With player.health 0 the enemy stops moving, though its frames keep cycling.
        myTransform.Translate(moveMentSpeed * Time.deltaTime * player.health, 0f, 0f);
        // Testing the edges at most every 0.3 s gives the enemy time to come back inside ±8, so a
        // single crossing can't reverse it twice.
        if (Time.timeSinceLevelLoad - changedTime > .3f)
        {
            changedTime = Time.timeSinceLevelLoad;
            if (myTransform.position.x > 8f)
            {
                moveMentSpeed *= -1f;
                myTransform.localScale = new Vector3(0.376275420f, 0.7762754f, 7.2f);
            }
            else if (myTransform.position.x < -8f)
            {
                moveMentSpeed *= -1f;
                 myTransform.localScale = new Vector3(-0.376275420f, 0.7762754f, 7.2f);
            }
        
        }
	}
}
