// The host's part: the scenes, prefabs and Resources that Unity's editor would hold, built on the stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and Resources prefab in code. Register must run before
/// SceneManager.LoadScene, because the stub loads only build indices that have a registered
/// builder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Number of level scenes, which have build indices 1 through 6. The menu also makes one button
    /// per level.
    /// </summary>
    public const int levels = 6;

    public static void Register()
    {
        // The quest prefab is a bubble sprite with three empty children. Make places each child at
        // the parent's position plus the given offset.
        var quest = GameObject.Prefab("quest");
        quest.AddComponent<SpriteRenderer>().sprite = Art("bubble");
        Make("request", quest.transform, y: 0.3f);
        Make("exclaimAnchor", quest.transform, x: 0.9f, y: 0.9f);
        Make("resultAnchor", quest.transform, x: 0.9f, y: -0.9f);
        Resources.Add("quest", quest);
        // With a count of 1, Parts keeps the plain name and, given no tag, adds no ObjectScript.
        // These three prefabs are therefore bare sprites.
        foreach (var name in new[] { "exclaim", "check", "exit" })
            Resources.Add(name, Parts(name, 1, null)[0]);

        // Build index 0 is the menu, which Program loads first.
        SceneManager.Register(0, Menu);
        for (int level = 1; level <= levels; level++)
        {
            // A for loop has one variable shared by all iterations. Without this copy, every
            // builder would capture the final value 7 instead of its own level.
            int levelNr = level;
            SceneManager.Register(level, () => Level(levelNr));
        }
    }

    static void Menu()
    {
        Scenery();
        var balloon = Make("balloon", x: -4f, y: -2f);
        balloon.AddComponent<Rigidbody2D>();
        balloon.AddComponent<BallonTest>();
        var tiles = Make("tiles", y: -4.5f);
        tiles.AddComponent<Rigidbody2D>();
        tiles.AddComponent<tilingMover>().speed = 1;

        var menu = Make("MenuHandler").AddComponent<MenuHandler>();
        menu.star = Art("star");
        menu.starnot = Art("starnot");
        menu.starNothing = Art("starNothing");
        menu.LevelSelect = Make("LevelSelect");
        menu.contentPanel = Make("contentPanel", menu.LevelSelect.transform);
        for (int level = 1; level <= levels; level++)
        {
            // Buttons sit 2 units apart: level 1 at x = -5, level 6 at x = 5.
            var button = Make("level" + level, menu.contentPanel.transform, x: 2f * level - 7f);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            // The third argument is the tag, so each of these children is tagged with its own
            // name.
            Make("levelNr", button.transform, "levelNr").AddComponent<Text>();
            Make("highScore", button.transform, "highScore").AddComponent<Text>();
            var stars = Make("stars", button.transform, "stars");
            for (int star = 1; star <= 3; star++)
                Make("star" + star, stars.transform).AddComponent<Image>();
        }
    }

    static void Level(int levelNr)
    {
        Scenery();
        var sfx = Make("SfxManager", tag: "SfxManager").AddComponent<SfxManager>();
        // Every public AudioSource field of SfxManager gets a child object named after the field.
        // A newly added field of that type is therefore filled without changing this code.
        foreach (var field in typeof(SfxManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            field.SetValue(sfx, Make(field.Name, sfx.transform).AddComponent<AudioSource>());

        var game = Make("GameManager", tag: "GameManager").AddComponent<GameManager>();
        game.levelNr = levelNr;
        game.remainingTime = 60f;
        // Star thresholds for a 60-second round: 1, 3 and 5 points.
        game.oneStarScore = 1;
        game.twoStarScore = 3;
        game.threeStarScore = 5;
        game.timerText = Make("timer", game.transform, y: 4.5f).AddComponent<Text>();
        game.scoreText = Make("score", game.transform, x: 7f, y: 4.5f).AddComponent<Text>();

        var panel = Make("EndPanel").AddComponent<EndPanel>();
        game.endPanel = panel.gameObject;
        panel.star1 = Make("star1", panel.transform, x: -1f, y: 1f).AddComponent<Image>();
        panel.star2 = Make("star2", panel.transform, y: 1f).AddComponent<Image>();
        panel.star3 = Make("star3", panel.transform, x: 1f, y: 1f).AddComponent<Image>();
        panel.star = Art("star");
        panel.starnot = Art("starnot");
        panel.result = Make("result", panel.transform, y: 2f).AddComponent<Image>();
        panel.tryAgainSprite = Art("tryAgain");
        panel.wellDoneSprite = Art("wellDone");
        panel.perfectSprite = Art("perfect");
        panel.scoreText = Make("scoreText", panel.transform).AddComponent<Text>();
        panel.highScoreText = Make("highScoreText", panel.transform, y: -0.5f).AddComponent<Text>();
        var next = Make("next", panel.transform, x: 1f, y: -2f);
        panel.nextButton = next.AddComponent<Button>();
        next.AddComponent<Image>();

        var assembly = Make("ObjectAssembly", tag: "AssemblyMachine", x: -6f, y: -0.5f).AddComponent<ObjectAssembly>();
        // The item prefabs carry no components. Their parts come from the arrays below.
        assembly.items = new[] { GameObject.Prefab("umbrella"), GameObject.Prefab("keychain") };
        // This produces umb_pat0 and umb_pat1, tagged "object" and carrying ObjectScript, so
        // key_key gives three parts numbered 0 to 2.
        assembly.umb_pat = Parts("umb_pat", 2, "object");
        assembly.umb_top = Parts("umb_top", 2, "object");
        assembly.umb_bot = Parts("umb_bot", 2, "object");
        assembly.key_chain = Parts("key_chain", 2, "object");
        assembly.key_key = Parts("key_key", 3, "object");

        var people = Make("PeopleMachine", tag: "PeopleMachine", x: 9f, y: 1f).AddComponent<PeopleMachine>();
        people.parentPersonObj = GameObject.Prefab("customer");
        // The tag is set on the prefab itself, so every copy made from it carries the tag.
        people.parentPersonObj.tag = "PersonLogic";
        people.man_top = Parts("man_top", 2, null);
        people.man_bot = Parts("man_bot", 2, null);

        for (int segment = 0; segment < 3; segment++)
        {
            // Three segments centred at x = -6, -2 and 2. They sit 4 units apart to match the
            // 4-wide scale, all on layer 6 and moving right at 1 unit per second.
            var belt = Make("belt", tag: "belt", x: 4f * segment - 6f, y: -2.5f);
            belt.layer = 6;
            belt.transform.localScale = new Vector3(4f, 1f, 1f);
            belt.AddComponent<Rigidbody2D>().isKinematic = true;
            belt.AddComponent<BoxCollider2D>();
            belt.AddComponent<ConveyorBelt>().velocity = new Vector2(1f, 0f);
        }
        // The kill and drop zones are triggers only. Contacts with them happen when the host sends
        // OnTrigger messages.
        Make("belt_kill", tag: "belt_kill", x: 8f, y: -2.5f).AddComponent<BoxCollider2D>().isTrigger = true;
        Make("belt_drop", tag: "belt_drop", x: 5f, y: -2.5f).AddComponent<BoxCollider2D>().isTrigger = true;
    }

    static void Scenery()
    {
        var camera = Make("Main Camera", tag: "MainCamera");
        // The camera sits at z = -10. Only its x and y shift ScreenToWorldPoint.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        var background = Make("background");
        background.AddComponent<SpriteRenderer>().sprite = Art("background");
        background.AddComponent<BackgroundParallax>();
    }

    // Prefabs of one sprite each, named name0, name1, ...; parts of an item also carry ObjectScript.
    static GameObject[] Parts(string name, int count, string tag) => Enumerable.Range(0, count).Select(i =>
    {
        // A single part keeps the plain name; otherwise the index is appended, starting at 0.
        var part = GameObject.Prefab(count == 1 ? name : name + i);
        part.AddComponent<SpriteRenderer>().sprite = Art(part.name);
        // With a null tag, the part keeps whatever tag Prefab gave it and gets no ObjectScript.
        if (tag == null) return part;
        part.tag = tag;
        part.AddComponent<ObjectScript>();
        return part;
    }).ToArray();

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0f, float y = 0f)
    {
        var go = new GameObject(name) { tag = tag };
        // x and y are offsets from the parent's position, which includes its z. A root object is
        // placed at z = 0.
        go.transform.position = (parent == null ? new Vector3() : parent.position) + new Vector3(x, y, 0f);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Each call makes a new Sprite that carries only a name, which Show prints.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
}
