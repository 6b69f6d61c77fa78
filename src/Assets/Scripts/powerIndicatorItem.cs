/*
 * Animates a power indicator icon. Every 0.01 s it steps the mat texture offset through a grid of
 * sprite cells. While this object's renderer is enabled it shows two background renderers and
 * pulses the background's scale around twice target; when the renderer is hidden, the backgrounds
 * hide too, so the icon's visibility controls the whole indicator.
 */
using UnityEngine;

public class powerIndicatorItem : MonoBehaviour {
    public Vector3 target;
    Transform thisTransform;
    public float smoothTime = 0.3f;
    public float speed;
    public float count;
    public Transform backGround;
    public MeshRenderer backGroundRender;
    public MeshRenderer backGroundRender2;

    public Renderer thisRender;
    public Vector3 targetPosition;

    public Material mat;
    public int rowNumber;
    public int colNumber;
    public int colCount = 4;
    public int rowCount = 2;
    public int totalCells = 4;
    public int fps = 1;
    Vector2 offset;
    // Use this for initialization
    void Start () {
        thisTransform = transform;
        thisRender = GetComponent<Renderer>();
        InvokeRepeating("Updates", 0f, 0.01f);
    }
    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // mat is its own field, not taken from the renderer, so it must be assigned for the sprite
        // to animate.
        if (mat == null)
            return ;
        // Calculate index
        int index = (int)(Time.time * fps);
        // Repeat when exhausting all cells
        index = index % totalCells;
       
        // Size of every cell
        float sizeX = 1.0f / colCount;
        float sizeY = 1.0f / rowCount;
        var size = new Vector2(sizeX, sizeY);

        // Split into horizontal and vertical index
        var uIndex = index % colCount;
        var vIndex = index / colCount;

        // Build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        float offsetX = (uIndex + colNumber) * size.x;
        // The row offset counts down from the top. With 4 columns, 2 rows, fps 1, 4 cells and
        // Time.time 6.5, the index is 6 % 4 = 2, so uIndex is 2 and vIndex 0; the cell size is
        // (0.25, 0.5), giving an offset of (0.5, 0.5).
        float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y;
        var offset = new Vector2(offsetX, offsetY);

        mat.SetTextureOffset("_MainTex", offset);
        mat.SetTextureScale("_MainTex", size);
    }
    void Updates()
    {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        if (thisRender.enabled)
        {
            backGroundRender.enabled = true;
            backGroundRender2.enabled = true;
            count += speed * Time.deltaTime;
            float scaleSine = Mathf.Sin(count);
            // twice target plus the same sine on every axis, so a target of (1,1,1) swings between
            // 1 and 3; MoveTowards caps each step at 10 times deltaTime.
            Vector3 target2 = target * 2f + new Vector3(scaleSine, scaleSine, scaleSine);
            Vector3 finalScaling = Vector3.MoveTowards(backGround.localScale, target2, Time.deltaTime * 10f);
            backGround.localScale = finalScaling;
        }
        else
        {
            backGroundRender.enabled = false;
            backGroundRender2.enabled = false;
        }

    }
}
