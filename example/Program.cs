// The engine's part, in place of Unity and the level's scene: builds the level "Game", runs its frames and feeds typed input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Prints the level once after loading and again after each accepted command; input that Run
    /// rejects prints the usage line instead, and the loop ends when standard input closes and
    /// ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Start();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Run(line))
                Print();
            else
                Console.WriteLine("commands: wait S, space, click X Y");
        }
    }

    public static void Start()
    {
        // Invariant culture makes float.Parse read "0.5" and ToString write "0.00" with a dot
        // whatever the machine's locale, and both Run and Print depend on that.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The hook is set before LoadLevel because LoadLevel calls it after clearing the old
        // level; any other name, such as "MainMenu" loaded from the end menu, builds nothing and
        // leaves an empty level.
        Engine.buildLevel = name => { if (name == "Game") BuildGame(); };
        Engine.LoadLevel("Game");
    }

    public static bool Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            // Seconds become whole 0.02 s frames by rounding, e.g. "wait 0.5" gives 25 frames and
            // "wait 2.5" gives 125; a negative time gives none, and text that is not a number
            // makes float.Parse throw FormatException.
            for (int frame = 0; frame < Math.Round(float.Parse(words[1]) / 0.02f); frame++)
                Engine.Frame();
        }
        else if (words.Length == 1 && words[0] == "space")
        {
            // Space keeps the current mouse position so only the key is new, and the press is seen
            // for exactly one frame because Frame clears Input.pressed at its end.
            Engine.Press(KeyCode.Space, Input.mousePosition);
            Engine.Frame();
        }
        else if (words.Length == 3 && words[0] == "click")
        {
            // The two numbers become the mouse position as given; the tests click (-6, 2), (0, 2)
            // and (6, 2), the centres of the three buttons built in BuildGame.
            Engine.Press(KeyCode.Mouse0, new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f));
            Engine.Frame();
        }
        else
            return false;
        return true;
    }

    static void Print()
    {
        Console.WriteLine(Application.loadedLevelName + " at " + Time.timeSinceLevelLoad.ToString("0.00") + " s:");
        foreach (GameObject o in Engine.objects)
        {
            Renderer renderer = o.GetComponent<Renderer>();
            // Objects with no renderer, such as the camera and the buttons, are skipped, as are
            // hidden ones and those that Engine.Frame last found outside the camera's view.
            if (renderer == null || !renderer.enabled || !renderer.isVisible)
                continue;
            TextMesh text = o.GetComponent<TextMesh>();
            Vector3 position = o.transform.position;
            // A row is name, x, y and scale x, which turns negative when an object is flipped (the
            // ninja goes from 8 to -8 on a jump), then its text or else its texture name, which is
            // empty when there is no texture.
            Console.WriteLine("  " + o.name + " " + position.x.ToString("0.0") + " " + position.y.ToString("0.0") + " " + o.transform.localScale.x.ToString("0.0")
                + " " + (text != null ? text.text : renderer.material.mainTexture?.name));
        }
    }

    static void BuildGame()
    {
        GameObject camera = new GameObject("camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera view = camera.AddComponent<Camera>();
        // Size 16 and aspect 0.75 give Engine a 24 by 32 view (16 × 0.75 × 2 by 16 × 2) centred on
        // the origin, the same size as the wall.
        view.orthographicSize = 16f;
        view.aspect = 0.75f;
        GrayscaleEffect grayEffect = camera.AddComponent<GrayscaleEffect>();
        Make("wall", 0f, 0f, 24f, 32f, "wall").AddComponent<scrollWAll>();
        new GameObject("speed").AddComponent<staticSpeed>();
        GameObject height = Make("height", -8f, 14f, 1f, 1f, null);
        height.AddComponent<TextMesh>();
        height.AddComponent<scoreDisplayer>().incrementSpeed = 100f;
        GameObject ads = new GameObject("ads");
        ads.AddComponent<iklanAdmobBanner>();
        ads.AddComponent<iklanAdmobInterstitial>();

        Texture bird = new Texture { name = "bird" }, shuriken = new Texture { name = "shuriken" }, squirrel = new Texture { name = "squirrel" };
        GameObject icon = Make("powerIcon", 2f, 14f, 1.5f, 1.5f, null);
        powerDisplayer display = icon.AddComponent<powerDisplayer>();
        display.bird = bird;
        display.shuriken = shuriken;
        display.squirrel = squirrel;
        // The icon's own material is handed to the player as powerMat below, so both scripts
        // change one material.
        display.thisMat = icon.GetComponent<Renderer>().material;
        // A single glow material goes on every glow quad, so a tint set on it shows behind all
        // three lights at once.
        Material glow = new Material { mainTexture = new Texture { name = "glow" } };
        Renderer[] lights = new Renderer[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject light = Make("powerLight" + i, 4f + 2f * i, 14f, 1f, 1f, "light");
            lights[i] = light.GetComponent<Renderer>();
            powerIndicatorItem item = light.AddComponent<powerIndicatorItem>();
            item.mat = lights[i].material;
            item.speed = 5f;
            item.target = new Vector3(1f, 1f, 1f);
            item.backGroundRender = Make("powerGlow" + i, 4f + 2f * i, 14f, 1f, 1f, null).GetComponent<MeshRenderer>();
            // Both glow quads of a light share a name, so a lookup by name, as in the tests, finds
            // the 1 by 1 quad made first.
            item.backGroundRender2 = Make("powerGlow" + i, 4f + 2f * i, 14f, 2f, 2f, null).GetComponent<MeshRenderer>();
            item.backGroundRender.material = item.backGroundRender2.material = glow;
            item.backGround = item.backGroundRender.transform;
        }

        // The end menu is a prefab kept out of Engine.objects, so its script gets no frames and
        // Print skips it until it is back in that list.
        GameObject menu = Prefab("playAgainMenu");
        gameEndMenu end = menu.AddComponent<gameEndMenu>();
        end.bestScoreTxtMesh = Make("best", 0f, 8f, 1f, 1f, null).AddComponent<TextMesh>();
        end.currentScoreTxtMesh = Make("heightResult", 0f, 6f, 1f, 1f, null).AddComponent<TextMesh>();
        string[] buttons = { "play", "Menu", "leader" };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = new GameObject(buttons[i]);
            // Buttons sit at x -6, 0 and 6 on y 2 with a 4 by 2 size and a collider but no
            // renderer, so Print never lists them.
            button.transform.position = new Vector3(-6f + 6f * i, 2f, -1f);
            button.transform.localScale = new Vector3(4f, 2f, 1f);
            button.AddComponent<Collider>();
        }

        // The negative height still gives a box 5.81 high, because Engine.Overlap uses absolute
        // sizes.
        GameObject ninja = Make("ninja", -10f, -8f, 8f, -5.81f, "run0");
        GameObject shield = Make("playerShield", -10f, -8f, 0f, 0f, "shield");
        shield.GetComponent<Renderer>().enabled = false;
        shieldPosition follow = shield.AddComponent<shieldPosition>();
        follow.target = ninja.transform;
        follow.speed = 5f;
        Animation clips = ninja.AddComponent<Animation>();
        clips.AddClip("leftToRightJump", 0.5f, 10f);
        clips.AddClip("rightToLeftJump", 0.5f, -10f);
        clips.AddClip("leftToDie", 1f);
        clips.AddClip("rightToDie", 1f);
        for (int i = 1; i <= 3; i++)
            clips.AddClip("powerAnimation" + i, 0.5f, 10f);
        ninja.AddComponent<Rigidbody>();
        ninja.AddComponent<Collider>();
        player ninjaPlayer = ninja.AddComponent<player>();
        ninjaPlayer.animSpeed = 1f;
        ninjaPlayer.runAnimationTextureSpeed = 10f;
        ninjaPlayer.runTextures = Textures("run");
        ninjaPlayer.jumpTextures = Textures("jump");
        ninjaPlayer.fallTextures = Textures("fall");
        ninjaPlayer.powerAnimationTextures1 = Textures("birdPower");
        ninjaPlayer.powerAnimationTextures2 = Textures("squirrelPower");
        ninjaPlayer.powerAnimationTextures3 = Textures("shurikenPower");
        ninjaPlayer.playAgainMenu = menu;
        ninjaPlayer.jumpAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.runAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.deathAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.slashAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.sqKillAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.beeKillAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.powerAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.shieldAudio = ninja.AddComponent<AudioSource>();
        ninjaPlayer.grayEffect = grayEffect;
        ninjaPlayer.shiledRender = shield.GetComponent<Renderer>();
        // The three effects are prefabs kept out of the level; the tests look for "treeBurst" and
        // "shieldBurst" by name once they appear.
        ninjaPlayer.particleEfects = new[] { "treeBurst", "killBurst", "shieldBurst" }.Select(name => Prefab(name)).ToArray();
        ninjaPlayer.bird = bird;
        ninjaPlayer.shuriken = shuriken;
        ninjaPlayer.squirrel = squirrel;
        ninjaPlayer.powerMat = display.thisMat;
        ninjaPlayer.powerRenderers = lights;
        ninjaPlayer.powerUIbackGroundMaterial = glow;
        ninjaPlayer.powerColor = new[] { new Color(0f, 0.6f, 1f), new Color(1f, 0.2f, 0.2f), new Color(1f, 0.6f, 0f) };

        GameObject thrown = Make("ninjaShuriken", 15.12f, -2.38f, 1f, 1f, "ninjaShuriken");
        thrown.tag = "enemy";
        thrown.AddComponent<Collider>();
        thrown.AddComponent<shurikenEnemy>();
        // Falling objects start above the view's top edge at y 16 and are spread up to y 300; only
        // the shield is not tagged "enemy".
        Falling("Climbing", -10f, 22f, 2f, 3f, "enemy");
        Falling("shield", 10f, 40f, 2f, 2f, "Untagged");
        Falling("bee", 0f, 64f, 2f, 2f, "enemy");
        Falling("tree", -10f, 88f, 4f, 2f, "enemy");
        Falling("bee", 0f, 112f, 2f, 2f, "enemy");
        Falling("tree", 10f, 200f, 4f, 2f, "enemy");
        verticalMovementEnemy runner = Falling("squaril", 0f, 300f, 1f, 1f, "enemy").AddComponent<verticalMovementEnemy>();
        runner.moveMentSpeed = 6f;
        runner.runAnimationTextureSpeed = 10f;
        runner.runTextures = Textures("squaril");
    }

    static GameObject Make(string name, float x, float y, float width, float height, string texture)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0f);
        o.transform.localScale = new Vector3(width, height, 1f);
        // Each object gets its own new Material, so changing one object's material touches no
        // other unless BuildGame assigns a shared one; a null texture leaves mainTexture null.
        o.AddComponent<MeshRenderer>().material = new Material { mainTexture = texture == null ? null : new Texture { name = texture } };
        return o;
    }

    static GameObject Prefab(string name)
    {
        GameObject o = Make(name, 0f, 0f, 3f, 3f, name);
        // Taking the object back out of Engine.objects keeps the prefab out of frames, triggers,
        // visibility checks and Print.
        Engine.objects.Remove(o);
        return o;
    }

    static GameObject Falling(string name, float x, float y, float width, float height, string tag)
    {
        GameObject o = Make(name, x, y, width, height, name);
        o.tag = tag;
        o.AddComponent<Collider>();
        o.AddComponent<treeTranslate>();
        return o;
    }

    static Texture[] Textures(string name)
    {
        // Textures("run") gives run0, run1 and run2, and the ninja starts on a separate "run0"
        // texture made in Make.
        return Enumerable.Range(0, 3).Select(i => new Texture { name = name + i }).ToArray();
    }
}
