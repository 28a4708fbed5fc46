// Does the engine's part: builds in code the level that the scene file would hold, wired as the editor would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Build sets these before its first Enemy call, and Enemy copies them into each
    /// SpawnDarkBalls. Being static, they keep the last built level's objects until the next Build
    /// replaces them.
    /// </summary>
    static GameObject player, darkBall, caveDarkBall;

    // Registers the level as scene 2 and loads it
    public static void Load()
    {
        Engine.scenes[2] = Build;
        SceneManager.LoadScene(2);
        Engine.Frame(0);
    }

    /// <summary>
    /// The position is local, so with a parent it is an offset from that parent: Make("fire point",
    /// 1, 0, parent: player) sits one unit right of the player. z is always 0, and the camera's
    /// depth is set afterwards.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Width and height set the box's x and y size around the object's position. Depth stays 1
    /// because every object lies at z 0.
    /// </summary>
    static BoxCollider Box(GameObject on, bool trigger, float width = 1, float height = 1)
    {
        BoxCollider box = on.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = new Vector3(width, height, 1);
        return box;
    }

    /// <summary>
    /// Each ball gets a solid sphere of radius 0.25 and is passed through Engine.Prefab. Callers
    /// add their scripts to the object that Prefab returns, so those scripts go with it.
    /// </summary>
    static GameObject Ball(string name, string tag = "Untagged")
    {
        GameObject ball = Make(name, 0, 0, tag);
        ball.AddComponent<SphereCollider>().radius = 0.25f;
        return Engine.Prefab(ball);
    }

    // Walking right meets the lamps, the enemies (above the line), Endgame and the arena
    static void Build()
    {
        GameObject lightBall = Ball("LightBall");
        lightBall.GetComponent<SphereCollider>().isTrigger = true;
        lightBall.AddComponent<LightBallMovement>();
        lightBall.AddComponent<LightAttack>();
        lightBall.AddComponent<MeshRenderer>();
        // The tests reach children by index: here light is 0, trail is 1 and impact is 2, which
        // stays off until a hit shows it.
        Make("light", 0, 0, parent: lightBall);
        Make("trail", 0, 0, parent: lightBall);
        Make("impact", 0, 0, parent: lightBall, active: false);
        darkBall = Ball("DarkBall", "DarkBall");
        darkBall.AddComponent<DarkBallMovement>();
        caveDarkBall = Ball("CaveDarkBall", "DarkBall");
        caveDarkBall.AddComponent<CaveDarkBall>();
        GameObject lampLightBall = Engine.Prefab(Make("LampLightBall", 0, 0));
        lampLightBall.AddComponent<LampLightBall>();
        GameObject miniBall = Ball("MiniBall");
        miniBall.AddComponent<MiniBall>();

        player = Make("Player", 0, 0, "PlayerLight");
        player.AddComponent<MeshRenderer>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<LightMovement>();
        // The children in index order are light 0, glow 1, hit effect 2 (shown when the player is
        // hit) and fire point 3, one unit right, where light balls start. A player at the origin
        // fires from (1, 0, 0).
        Make("light", 0, 0, parent: player);
        Make("glow", 0, 0, parent: player);
        Make("hit effect", 0, 0, parent: player, active: false);
        Make("fire point", 1, 0, parent: player);
        player.AddComponent<SpawnLightBalls>().lightBall = lightBall;

        GameObject cam = Make("Main Camera", 0, 0);
        cam.transform.localPosition = new Vector3(0, 0, -11.98f);
        CameraMovement follow = cam.AddComponent<CameraMovement>();
        follow.objectToFollow = player.transform;
        follow.lightPlayer = player.GetComponent<LightMovement>();

        LightCollision collision = player.AddComponent<LightCollision>();
        collision.cam = cam;
        // This wording is only the starting text; at lamp 2 the text reads the store prompt
        // instead.
        collision.fourthText = Make("FourthText", 0, 0, active: false);
        collision.fourthText.AddComponent<Text>().text = "This lamp can keep your light.";
        collision.canvas = Make("Canvas", 0, 0, active: false);
        collision.lampText = Make("LampText", 0, 0, active: false);
        collision.tutsText = Make("TutsText", 0, 0, active: false);
        collision.lightBall2 = lampLightBall;
        // A solid DarkCube at x 93 on the walking line; touching it hits the player.
        collision.cube = Make("Cube", 93, 0, "DarkCube");
        Box(collision.cube, false);
        Make("Blast", 0, 20, "Blast").AddComponent<AudioSource>();

        Material red = new Material { name = "red" };
        foreach (var (name, x) in new[] { ("1", 4f), ("2", 8f) })
        {
            // Lamp names are checkpoint numbers: on load, lamps numbered up to the saved
            // Checkpoint lose their colliders. The flame is child 0 and the light is child 1, one
            // unit above.
            GameObject lamp = Make(name, x, 0, "CheckpointLamp");
            Box(lamp, true);
            lamp.AddComponent<MeshRenderer>();
            lamp.AddComponent<LampScript>();
            lamp.AddComponent<ChangeLightColour>().red = red;
            Make("flame", 0, 0, parent: lamp, active: false).AddComponent<ParticleSystem>();
            Make("light", 0, 1, parent: lamp).AddComponent<Light>();
        }

        GameObject first = Enemy("DarkEnemy2", 20, 1);
        // Shade becomes child 2, after the aura and death effect that Enemy adds.
        Make("shade", 0, 0, parent: first).AddComponent<SetInactive>();
        // Defeating the first enemy switches off the block at x 26.
        HideBlocks hide = Make("HideBlocks", 0, 0).AddComponent<HideBlocks>();
        hide.blocks = new[] { Make("Block", 26, 0) };
        hide.enemies = new[] { first };
        Enemy("DarkEnemy2 (4)", 40, 1);
        Enemy("DarkEnemy2Cave", 60, 1);
        Enemy("BossEnemy", 120, 3);

        Box(Make("LightBallText", 6, -4, "LightBallText"), true);
        // The box is 140 wide around x 60 at y -10, so it spans x -10 to 130 below the walking
        // line; entering it loads scene 4.
        Box(Make("Death", 60, -10, "Death"), true, 140);
        Box(Make("Endgame", 75, 0, "Endgame"), true);
        Box(Make("NGU", 75, 4, "NGU"), true);
        // Being ten tall, the box covers y -5 to 5 at x 90, so crossing x 90 anywhere in that band
        // enters the boss fight.
        Box(Make("BossFightEnter", 90, 0, "BossFightEnter"), true, 1, 10);
        Make("HiddenPath", 80, 0).AddComponent<HiddenPath>().hiddenPathDoor = Make("Door", 80, -3);
        HiddenSceneChanges changes = Make("HiddenSceneChanges", 0, 0).AddComponent<HiddenSceneChanges>();
        // Red and Mind start hidden. After an Endgame save, the reload shows them and hides Door,
        // Text and HiddenCube.
        changes.red = Make("Red", 82, 0, active: false);
        changes.mind = Make("Mind", 84, 0, active: false);
        changes.text = Make("Text", 82, 3);
        changes.cube = Make("HiddenCube", 84, 3);

        foreach (var (name, x) in new[] { ("Ally 1", 100f), ("Ally 2", 110f) })
        {
            // Each ally's light, child 0, stays off until light is stored at it; its fire point is
            // child 1.
            GameObject ally = Make(name, x, 0, "Allies");
            Box(ally, true);
            ally.AddComponent<AlliesScript>().lightBall = lightBall;
            Make("light", 0, 0, parent: ally, active: false);
            Make("fire point", 0, 1, parent: ally);
        }
        GameObject boss = Make("Boss", 120, 10);
        boss.AddComponent<Animator>();
        boss.AddComponent<BossScript>().lightPlayer = collision;
        Make("body", 0, 0, parent: boss);
        Make("eye", 0, -1, parent: boss);

        Make("Rotating (1)", 30, -20).AddComponent<Rotator>();
        Make("Rotating (4)", 34, -20).AddComponent<Rotator>();
        RotatingCircles circles = Make("RotatingCircles", 50, -20).AddComponent<RotatingCircles>();
        circles.circles = new[] { Make("Circle 0", 48, -20), Make("Circle 1", 50, -20), Make("Circle 2", 52, -20) };

        Make("MiniGame", 300, 0).AddComponent<SpawnMiniGame>().ball = miniBall;
        // A solid wall 10 tall at x 280 covering y -55 to -45; the tests expect no mini ball left
        // of it inside that band.
        Box(Make("Shield", 280, -50, "Shield"), false, 1, 10);
    }

    // Off the walking line; children 0 aura, 1 death effect
    static GameObject Enemy(string name, float x, int health)
    {
        GameObject enemy = Make(name, x, 6, "DarkEnemy");
        enemy.AddComponent<MeshRenderer>();
        Box(enemy, false);
        // The sound plays from the start and is stopped when the enemy is defeated.
        enemy.AddComponent<AudioSource>().Play();
        enemy.AddComponent<DarkEnemyHealth>().health = health;
        SpawnDarkBalls spawn = enemy.AddComponent<SpawnDarkBalls>();
        spawn.darkBall = darkBall;
        spawn.darkBall2 = caveDarkBall;
        spawn.lightPlayer = player;
        Make("aura", 0, 0, parent: enemy);
        Make("death effect", 0, 0, parent: enemy, active: false);
        return enemy;
    }
}
