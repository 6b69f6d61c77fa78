/*
 * Drives the player character, which sits on the left or right and jumps across when the player
 * clicks or presses Space, while one texture index cycles run, jump, fall or power frames on its
 * material. Trigger contacts destroy enemies, and two kills in a row of the same kind (bee,
 * squirrel or shuriken) start a power mode: time runs double, enemies can't hurt the player, and
 * the mode ends when its clip stops. A counted hit uses up the shield if one is raised and
 * otherwise kills the player, reverses scrolling and shows the replay menu after delays. The
 * static health, staticSpeed.scrollingSpeed and shieldPosition.transisitionState are shared with
 * other scripts.
 */
using System;
using UnityEngine;
using System.Linq;

public class player : MonoBehaviour
{ 
    /// <summary>
    /// True while the player is on the left; each jump flips it and picks the jump clip, and the
    /// end of power mode forces it to false.
    /// </summary>
    public bool isLeft=true;
    public float entranceSpeed=0.1f;
    public float animSpeed;
    Transform thisTransform;
    /// <summary>
    /// Sign for the power-mode mirroring: it multiplies the x scale and is negated after each flip,
    /// so x goes -11.4, 11.4, -11.4.
    /// </summary>
    private float inverse=-1;

    //ALL ANIMATION
    public Texture[] runTextures;
    public Texture[] jumpTextures;
    public Texture[] fallTextures;
    public Texture[] powerAnimationTextures1;
    public Texture[] powerAnimationTextures2;
    public Texture[] powerAnimationTextures3;

    private Material playerMaterial;
    //-----------------------------------------------




    private Animation myAnimation;

    private Animation playerAnimations;

    public GameObject playAgainMenu;


    //AUDIO
    public AudioSource jumpAudio;
    public AudioSource runAudio;
    public AudioSource deathAudio;
    public AudioSource slashAudio;
    public AudioSource sqKillAudio;
    public AudioSource beeKillAudio;
    public AudioSource powerAudio;
    public AudioSource shieldAudio;
    //LIFE
    public static int health = 1;
    public GrayscaleEffect grayEffect;
    /// <summary>
    /// Float frame index shared by every texture array. It rises by runAnimationTextureSpeed per
    /// second and wraps to 0 past runTextures.Length - 1, so the jump, fall and power arrays need
    /// at least as many entries as runTextures.
    /// </summary>
    private float runAnimationTextureCount=0f;
    public float runAnimationTextureSpeed;
    Vector3 target;
    public Transform shieldTransform;
    public bool dieOnce=false;

    private float powerScaleTime=0;
    private bool isShield=false;
    public Renderer shiledRender;
    public GameObject[] particleEfects;//0 is a tree burst 1 is enemy kill 2 is shield (player is disearing)
    private float lastCollidedTime=0;
    private Vector3 beforePowerPosition;

    private bool isDied=false;

    //POWER INDICATOR
    public Texture bird;
    public Texture shuriken;
    public Texture squirrel;
    public Material powerMat;
    public Renderer[] powerRenderers;
    /// <summary>
    /// At most one of these flags is true at a time; it records the kind of the last counted kill
    /// and selects the power clip and textures.
    /// </summary>
    private bool isBird=false;
    private bool isShuriken=false;
    private bool isSquirrel = false;

    /// <summary>
    /// -1 after Start (no indicators), 0 after a kill that starts or changes the kind (one
    /// indicator), and 2 after a second kill of the same kind, which is power mode.
    /// </summary>
    public int powerCount=0;

    public Material powerUIbackGroundMaterial;
    public Color[] powerColor;

    void Start()
    {
        // Time.timeScale is global and carries over a level load, and power mode sets it to 2, so
        // each start puts it back to 1.
        Time.timeScale = 1.0f;
        playerAnimations = GetComponent<Animation>();
        health = 1;
        playerMaterial = GetComponent<Renderer>().material;
        myAnimation = gameObject.GetComponent<Animation>();
        // Input is ignored while any clip plays, so animSpeed also sets how often the player can
        // jump.
        myAnimation["leftToRightJump"].speed = animSpeed;
        myAnimation["rightToLeftJump"].speed = animSpeed;

        // At a tenth of normal speed a power clip lasts ten times its length in game time, which
        // the doubled time scale halves in real time.
        myAnimation["powerAnimation1"].speed = 0.1f;
        myAnimation["powerAnimation2"].speed = 0.1f;
        myAnimation["powerAnimation3"].speed = 0.1f;

        thisTransform = transform;
        switchOffPowerRenderes();
    }

    void Update()
    {
        runAnimationTextureCount += runAnimationTextureSpeed * Time.deltaTime;
        if (runAnimationTextureCount > (runTextures.Length - 1))
        {
            runAnimationTextureCount = 0;
        }
        //WHEN PLAYER DIES
        if (health <= 0)
        {
            // A dead player shows fall frames and skips power handling and input, because this
            // branch returns.
            playerMaterial.mainTexture = fallTextures[Mathf.RoundToInt(runAnimationTextureCount)];
            myAnimation["leftToDie"].speed = .8f;
            myAnimation["rightToDie"].speed = .8f;
            if (!dieOnce)
            {
                if (thisTransform.position.x < 0f)
                {
                    myAnimation.Play("leftToDie");
                }
                else
                {
                    myAnimation.Play("rightToDie");
                }
                dieOnce = true;
            }
            return;
        }
        
        if (powerCount == 2)
        {
            grayEffect.enabled = true;
            powerAudio.volume = 1;
            // Every 2 s of level time the sprite is mirrored horizontally, at a larger size than
            // the normal 8 by 5.81.
            if (Time.timeSinceLevelLoad - powerScaleTime > 2f)
            {
                thisTransform.localScale = new Vector3(11.4f * inverse, -12.9f, .3f);
                inverse = inverse * (-1);
                powerScaleTime = Time.timeSinceLevelLoad;
            }

            if(isBird)
            playerMaterial.mainTexture = powerAnimationTextures1[Mathf.RoundToInt(runAnimationTextureCount)];
           else if(isSquirrel)
                playerMaterial.mainTexture = powerAnimationTextures2[Mathf.RoundToInt(runAnimationTextureCount)];
            else if(isShuriken)
                playerMaterial.mainTexture = powerAnimationTextures3[Mathf.RoundToInt(runAnimationTextureCount)];

           
            // Power mode ends when the power clip stops: the time scale, indicators, scale and
            // side are reset, a raised shield goes back to its ready size, and the kind flags
            // clear, so the next kill starts a new combo.
            if (!playerAnimations.isPlaying)
            {
                Time.timeScale = 1.0f;
                powerCount = 0;
                showPowerRenders(3);
                thisTransform.localScale = new Vector3(-8f, -5.81f, .3f);

                isLeft = false;
                if (isShield)
                {  
                    shieldPosition.transisitionState = 1;//(from playing to ready)
                }

                //setting all powers to false
                isBird = false;
                isSquirrel = false;
                isShuriken = false;
            }
            runAudio.Stop();
        }
        else
        {
            // x squared under 90 means |x| below about 9.49, where jump frames show; farther out
            // run frames show. For example, x = 9 gives 81 (jump) and x = 10 gives 100 (run).
            if (Mathf.Pow(thisTransform.position.x,2f) < 90f)
            {
                if (!runAudio.isPlaying)
                {
                    runAudio.Play();
                }
                playerMaterial.mainTexture = jumpTextures[Mathf.RoundToInt(runAnimationTextureCount)];
                powerAudio.volume = 0f;
                grayEffect.enabled = false;
            }
            else
            {
                if (!runAudio.isPlaying)
                {
                    runAudio.Play();
                }
                playerMaterial.mainTexture = runTextures[Mathf.RoundToInt(runAnimationTextureCount)];
                powerAudio.volume = 0f;
                grayEffect.enabled = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if(health!=0)
            {
                // A jump or power clip still playing blocks a new jump.
                if (myAnimation.isPlaying)
                {
                    return;
                }
                jumpAudio.Play();
                if (isLeft)
                {
                    thisTransform.localScale = new Vector3(-8f, -5.81f, .3f);
                    playerAnimations.Play("leftToRightJump");
                    isLeft = false;
                }
                else
                {
                    playerAnimations.Play("rightToLeftJump");
                    thisTransform.localScale = new Vector3(8f, -5.81f, .3f);
                    isLeft = true;
                }
            }
        }
    }
    void OnTriggerEnter(Collider c)
    {
        string objName = c.gameObject.name;
        string objTag = c.gameObject.tag;

        // Pickups are matched by name before the enemy tag is checked; collecting one while
        // shielded just keeps the shield up.
        if (objName.Contains("shield"))
        {
            Destroy(c.gameObject);
            isShield = true;
            shiledRender.enabled = true;
            shieldPosition.transisitionState = 1;
            shieldAudio.Play();
        }
        else if (objTag.Contains("enemy"))
        {
            Destroy(c.gameObject);
           createEffectBasedOnEnemyName(objName,c.transform.position);
           // In power mode the enemy is still destroyed and its effect spawned, but the hit can't
           // hurt the player.
           if (powerCount >=2)
               return;
           
            //(IF IT IS ON TREE OR Climbing
            if (!myAnimation.isPlaying || objName.Contains("Climbing") || objName.Contains("tree"))//Running
            {
                // A hit counts only when no clip plays, so the player is not mid-jump, or when the
                // enemy's name holds Climbing or tree; a mid-jump touch with any other enemy just
                // kills it.
                if (isShield)
                {
                    shiledRender.enabled = false;
                    isShield = false;
                    shieldPosition.transisitionState = 0;
                }
                else
                {
                    // health 0 halts the scoring and movement that scale by it, the body is
                    // released and pushed, and scrolling turns upward at 20 per second.
                    health = 0;
                    deadRigidBody();
                    staticSpeed.scrollingSpeed = new Vector3(0f, 20f, 0f);
                    // stopGame runs 1 s later to show the replay menu, and stopGameHide 3 s later
                    // to stop scrolling and hide the player.
                    Invoke("stopGame", 1f);
                    Invoke("stopGameHide", 3f);
                    powerCount = 0;
                    showPowerRenders(3);
                    shieldPosition.transisitionState = 0;
                    runAudio.Stop();
                    deathAudio.Play();
                }
            }
        }

        Debug.Log("triggered with " + objName);
    }

    /// <summary>
    /// Spawns kill effects and sounds and advances the combo: a kill of the same kind as the last
    /// sets powerCount to 2, while a different kind sets it to 0 and swaps the indicator icon. Tree
    /// kills give only a burst.
    /// </summary>
    void createEffectBasedOnEnemyName(string objName,Vector3 effectPosition)
    {
        GameObject effect;
        if (objName.Contains("tree"))
        {
             effect = Instantiate(particleEfects[0], effectPosition, Quaternion.identity) as GameObject;
            Destroy(effect,1f);
        }
        else if (objName.Contains("bee"))
        {
            slashAudio.Play();
            beeKillAudio.Play();
            // Once powerCount is 2, further kills leave the combo and the kind flags unchanged.
            if (powerCount != 2)
            {
                if (isBird)
                {
                    powerCount = 2;
                }
                else
                {
                    powerCount = 0;
                }
                setTextureBasedOnID(0);
                showPowerRenders(powerCount);
                isShuriken = false;
                isSquirrel = false;
                isBird = true;
                
            }
            effect = Instantiate(particleEfects[1], effectPosition, Quaternion.identity) as GameObject;
            Destroy(effect,1f);
        }
        else if (objName.Contains("squaril"))
        {
            slashAudio.Play();
            sqKillAudio.Play();
            if (powerCount != 2)
            {
                if (isSquirrel)
                {
                    powerCount = 2;
                }
                else
                {
                    powerCount = 0;
                }
                setTextureBasedOnID(2);
                showPowerRenders(powerCount);
                isShuriken = false;
                isSquirrel = true;
                isBird = false;
            }
            effect = Instantiate(particleEfects[1], effectPosition, Quaternion.identity) as GameObject;
            Destroy(effect,1f);
        }
        else if (objName.Contains("ninjaShuriken"))
        {
            slashAudio.Play();
            if (powerCount != 2)
            {
                if (isShuriken)
                {
                    powerCount = 2;
                }
                else
                {
                    powerCount = 0;
                }
                setTextureBasedOnID(1);
                showPowerRenders(powerCount);

                isSquirrel = false;
                isShuriken = true;
                isBird = false;
            }
            // Unlike the other kills, this effect is spawned at the player's position.
            effect = Instantiate(particleEfects[2], thisTransform.position, Quaternion.identity) as GameObject;
            Destroy(effect,1f);
        }

        // Starts power mode: the clip for the current kind plays, the game runs at double speed,
        // and a raised shield moves to its growing state.
        if (powerCount >= 2)
        {
            //for animation and spawning special
            if (isBird)
            {
                playerAnimations.Play("powerAnimation1");
            }
            if (isSquirrel)
            {
                playerAnimations.Play("powerAnimation2");
            }
            if (isShuriken)
            {
                  playerAnimations.Play("powerAnimation3");
            }
            Time.timeScale = 2f;
            if (!isLeft)
            {
                beforePowerPosition = new Vector3(-10f, 10f, -5f);
            }
            else
            {
                beforePowerPosition = new Vector3(10f, 10f, -5f);
            }
            if (isShield)
            {
                shieldPosition.transisitionState = 2;//GROWING STATE
            }
        }
    }

    void stopGame()
    {
        health = 0;//so the sounds stop also
        // isDied lets only the first call create the replay menu.
        if (!isDied)
        {
            Instantiate(playAgainMenu);
        }
        isDied = true;
    }
    void stopGameHide()
    {
        staticSpeed.scrollingSpeed = new Vector3(0f, 0f, 0f);
        GetComponent<Renderer>().enabled = false;
        showPowerRenders(3);
    }
    void deadRigidBody()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        // Pushes the body toward the far side, so x above 9 goes left. Random.Range(5, 8) yields 5
        // to 7, so the upward part is 50 to 70; all of it is scaled by deltaTime, so at 0.02 s the
        // change is 36 sideways and 1 to 1.4 up.
        if (transform.position.x > 9f)
        {
            GetComponent<Rigidbody>().AddForce(new Vector3(-1800f, UnityEngine.Random.Range(5, 8) * 10, 0) * Time.deltaTime, ForceMode.VelocityChange);
        }
        else
            GetComponent<Rigidbody>().AddForce(new Vector3(1800f, UnityEngine.Random.Range(5, 8) * 10, 0) * Time.deltaTime, ForceMode.VelocityChange);
    }

    //POWER INDICATOR
    public void setTextureBasedOnID(int id)
    {
        // Sets the indicator icon and tints its background with powerColor[id]; ids outside 0 to 2
        // change nothing.
        switch (id)
        {
            case 0: powerMat.mainTexture = bird;
                powerUIbackGroundMaterial.SetColor("_TintColor", powerColor[0]);
                break;
            case 1: powerMat.mainTexture = shuriken;
                powerUIbackGroundMaterial.SetColor("_TintColor", powerColor[1]);
                break;
            case 2: powerMat.mainTexture = squirrel;
                powerUIbackGroundMaterial.SetColor("_TintColor",powerColor[2]);
                break;

        }
    }
    public void showPowerRenders(int id)
    {
        // Ids 0 to 2 light that many plus one indicators and 3 hides all of them; any other id,
        // including -1, changes nothing.
        if (id > 3)
            return;
        switch (id)
        {
            case 0: powerRenderers[0].enabled = true;
                powerRenderers[1].enabled = false;
                powerRenderers[2].enabled = false;
                break;
            case 1: powerRenderers[0].enabled = true;
                powerRenderers[1].enabled = true;
                powerRenderers[2].enabled = false;
                break;
            case 2: powerRenderers[0].enabled = true;
                powerRenderers[1].enabled = true;
                powerRenderers[2].enabled = true;
                break;
            case 3: powerRenderers[0].enabled = false;
                powerRenderers[1].enabled = false;
                powerRenderers[2].enabled = false;
                break;
        }
    }
    public void switchOffPowerRenderes()
    {
        // Leaves the indicators alone during power mode; otherwise it hides them and marks no
        // combo with -1.
        if (powerCount == 2)
            return;
        powerRenderers[0].enabled = false;
        powerRenderers[1].enabled = false;
        powerRenderers[2].enabled = false;
        powerCount = -1;
    }
}
