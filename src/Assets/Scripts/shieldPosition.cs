/*
 * Keeps the shield on its target each frame and scales it toward a pulsing size set by the static
 * transisitionState. State 0 shrinks it to zero, 1 aims at 7.1 plus a sine, and 2 aims at twice
 * that, 12.2 to 16.2.
 */
using UnityEngine;

public class shieldPosition : MonoBehaviour {
    public static int transisitionState = 0;
    public Transform target;
    Transform thisTransform;
    public float smoothTime = 0.3f;
    Vector2 velocity;
    public float speed;
    public float count;

    public Vector3 targetPosition;
    public float rotateSpeed = -60f;
	// Use this for initialization
	void Start () {
        thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        targetPosition = target.position;
        // The shield spins only when larger than 3, and its direction depends on which side of x 5
        // the target is.
        if (thisTransform.localScale.x > 3f)
        {
            if (targetPosition.x > 5f)
            {
                thisTransform.Rotate(0f, 0f, -rotateSpeed);
            }
            else
                thisTransform.Rotate(0f, 0f, rotateSpeed);
        }
        thisTransform.position = targetPosition;
        //ANIMATION
        count += speed * Time.deltaTime;
        float scaleSine = Mathf.Sin(count);
        Vector3 target2 = ((new Vector3(7.1f, 7.1f, 7.1f)) + (new Vector3(scaleSine, scaleSine, scaleSine))) * transisitionState;
        thisTransform.localScale = Vector3.MoveTowards(thisTransform.localScale,target2, Time.deltaTime* 10f);
	}
}
