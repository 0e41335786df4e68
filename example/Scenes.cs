// The host's part: the game's scenes, built in code from the objects and inspector values that
// the Unity scenes would hold. Art and sound are blank placeholders.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    // In build order: a scene's index is its place.
    public static void Register()
    {
        // Splash is index 0, the scene Program loads first, and the fader's levelToLoad of 1 below
        // points to login, the next entry.
        Engine.AddScene("splash", Splash);
        Engine.AddScene("login", Login);
        Engine.AddScene("menu", Menu);
        Engine.AddScene("controls", Controls);
        Engine.AddScene("game", Game);
    }

    // Adds a script, and a placeholder named after each Texture or AudioClip field left empty.
    static T Add<T>(GameObject target) where T : Component
    {
        T script = target.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            // A field that the script's initializer already set keeps its value, and value-type
            // fields are never null, so they are never touched.
            if (field.GetValue(script) != null) continue;
            // A clip is named after its field, so playing it puts that field's name on the printed
            // sounds line; fields typed Texture2D or a base such as Texture get a 64 by 64 texture
            // with the field's name.
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
            else if (field.FieldType.IsAssignableFrom(typeof(Texture2D))) field.SetValue(script, Art(field.Name));
        }
        return script;
    }

    /// <summary>
    /// The name is what GUI.DrawTexture records in brackets and what Print shows for a GUITexture.
    /// </summary>
    static Texture2D Art(string name) { return new Texture2D(64, 64) { name = name }; }

    static CamPos Cam(float x, float y, float z, float pitch, float yaw)
    {
        return new CamPos { position = new Vector3(x, y, z), rotation = new Vector3(pitch, yaw, 0) };
    }

    static GameObject Body(string name, Vector3 position)
    {
        var body = new GameObject(name);
        body.transform.position = position;
        // The Rigidbody lets this object's collider count as the moving side of a trigger pair.
        // The engine moves the object by its velocity unless it is kinematic.
        body.AddComponent<Rigidbody>();
        body.AddComponent<Renderer>();
        return body;
    }

    static void Splash()
    {
        var splash = new GameObject("splash");
        splash.AddComponent<GUITexture>().texture = Art("splash");
        Add<Screens_Fader>(splash).levelToLoad = 1;
    }

    static void Login()
    {
        var login = new GameObject("login");
        // Component.audio looks only on the script's own object, so the AudioSource has to be
        // here.
        login.AddComponent<AudioSource>();
        Add<sociallogin>(login);
    }

    static void Menu()
    {
        Add<Screens_Mainmenu>(new GameObject("menu"));
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        Add<screens_menu_camera_entertainer>(camera);
    }

    static void Controls()
    {
        var screen = new GameObject("controls");
        Add<controls>(screen);
        Add<delete_this_before_final_build>(screen);
    }

    static void Game()
    {
        var camera = new GameObject("Main Camera");
        var game = Add<onebowling>(new GameObject("game"));
        game.mainCam = camera.AddComponent<Camera>();
        // gameCam stands 2 units behind the ball's start at x 0. The crash cameras sit around the
        // pins and pit, from x 17 to 20.
        game.gameCam = Cam(-2, 0.8f, 0.1f, 10, 90);
        game.scoreCam = Cam(14, 2, 0.1f, 0, 90);
        game.crashCam = Cam(17, 1, 1.5f, 20, 120);
        game.crashCam1 = Cam(20, 1, 0.1f, 20, 270);
        game.crashCam2 = Cam(17, 1, -1.3f, 20, 60);
        game.texCam = Cam(0.6f, 0.2f, 0.1f, 10, 270);

        // At the foul line in the lane's middle; the lane runs along +x.
        GameObject ball = Body("ball", new Vector3(0, 0.11f, 0.1f));
        ball.tag = "ball";
        // A box 0.22 on each side, centred at y 0.11, so it spans y 0 to 0.22.
        ball.AddComponent<Collider>().size = new Vector3(0.22f, 0.22f, 0.22f);
        ball.AddComponent<bowlball>();
        game.bowlBall = ball;

        // The triangle, head pin nearest; pin 7 on the left (+z), pin 10 on the right.
        int number = 0;
        for (int row = 0; row < 4; row++)
            for (int place = 0; place <= row; place++)
            {
                number++;
                // Rows are 0.26 apart from x 18, so the back row is at 18.78. z is 0.1 plus (row/2
                // - place) × 0.305, which puts pin 7 at z 0.5575 and pin 10 at z -0.3575.
                GameObject pin = Body("pin" + number, new Vector3(18 + row * 0.26f, 0.19f, 0.1f + (row * 0.5f - place) * 0.305f));
                pin.tag = "pin" + number;
                var capsule = pin.AddComponent<CapsuleCollider>();
                // Trigger pins get pinhit's messages when the ball's box overlaps. In line with
                // the ball, that means within 0.17 in x, since (0.12 + 0.22) / 2 = 0.17.
                capsule.isTrigger = true;
                capsule.size = new Vector3(0.12f, 0.38f, 0.12f);
                var hit = pin.AddComponent<pinhit>();
                // pinhit needs public fields isPin1 to isPin10; otherwise GetField gives null and
                // SetValue throws.
                typeof(pinhit).GetField("isPin" + number).SetValue(hit, true);
                hit.pin = pin;
            }

        var pit = new GameObject("pit");
        // With an x size of 0.2, the ball reaches the pit once its x passes 19.19, which is past
        // the back row. The z size of 20 spans the whole lane.
        pit.transform.position = new Vector3(19.4f, 0.5f, 0.1f);
        var edge = pit.AddComponent<Collider>();
        edge.isTrigger = true;
        edge.size = new Vector3(0.2f, 2, 20);
        pit.AddComponent<AudioSource>();
        Add<tocrashcamcollider>(pit);
        Add<crashsound>(pit);

        game.goScores = new GameObject("monitor");
        game.goScores.AddComponent<Renderer>();
        // Add fills defaultBG, strikeBG and spareBG with named textures, and the Renderer above
        // holds the material whose texture they replace.
        Add<chengeMonitorBG>(game.goScores);

        game.txtPlayer = new GameObject("player").AddComponent<TextMesh>();
        game.scoresObj = new GameObject("scores");
        game.scores = new TextMesh[31];
        for (int i = 0; i < game.scores.Length; i++)
        {
            var cell = new GameObject("score" + i);
            // Because the cells are parented under scoresObj, making scoresObj inactive drops them
            // from Engine.Active and from the print.
            cell.transform.parent = game.scoresObj.transform;
            game.scores[i] = cell.AddComponent<TextMesh>();
        }

        game.pinPositions = new Vector3[10];
        game.pinRotations = new Vector3[10];
        game.pinNumbers = new Texture2D[11];
        for (int i = 0; i < 10; i++) game.pinNumbers[i] = Art("pin" + (i + 1));
        game.pinNumbers[10] = Art("down");
        game.ballTexes = new[] { Art("ball1"), Art("ball2"), Art("ball3") };
        game.introCamWaitSec = 3;

        var lane = new GameObject("lane");
        lane.AddComponent<PerformanceCombine>();
        for (int i = 0; i < 3; i++)
        {
            var board = new GameObject("board" + i);
            board.transform.parent = lane.transform;
            // Each board runs 18 units, from x 0 to 18, and is 0.35 wide. The centres at z -0.25,
            // 0.1 and 0.45 cover z -0.425 to 0.625.
            board.transform.position = new Vector3(9, 0, 0.1f + (i - 1) * 0.35f);
            board.AddComponent<MeshFilter>().mesh = new Mesh
            {
                vertices = new[] { new Vector3(-9, 0, -0.175f), new Vector3(9, 0, -0.175f), new Vector3(9, 0, 0.175f), new Vector3(-9, 0, 0.175f) }
            };
        }
    }
}
