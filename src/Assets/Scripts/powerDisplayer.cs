/*
 * Swaps a material's icon texture by power id: 0 picks the bird, 1 the shuriken and 2 the
 * squirrel, while 3 or any other id leaves the current texture in place.
 */
using UnityEngine;

public class powerDisplayer : MonoBehaviour {
    public Texture bird;
    public Texture shuriken;
    public Texture squirrel;
    public static int powerCount = 0;
    public Material powerDisplayerMaterial;
    public Material thisMat;

    public Renderer firstRenderer;
    public Renderer secondRenderer;
    public Renderer thirdRenderer;

    public void setTextureBasedOnID(int id)
    {
        switch (id)
        {
            case 0: thisMat.mainTexture = bird;
                break;
            case 1: thisMat.mainTexture = shuriken;
                break;
            case 2: thisMat.mainTexture = squirrel;
                break;
            case 3:
                break;

        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	void UpdateKill () {
	
	}
}
