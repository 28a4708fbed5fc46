/*
 * Checks the game's rules on the level that Level builds by loading it, placing or moving the
 * player, and stepping game time with Engine.Run and Engine.Frame. Load resets the saved
 * Checkpoint and Endgame values, the time scale and both axes before every load, since all of
 * these are static and would carry over between tests. At moves the player and runs one frame so
 * that contacts at the new spot take effect. Fire calls the spawner directly and picks the newest
 * clone. Objects are looked up by name across every listed object, inactive ones included.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test for each thing the game does on the level that the program builds, then the rules they rest on
public class LevelTests
{
    GameObject player;

    void Load(int checkpoint = 0, int endgame = 0)
    {
        PlayerPrefs.SetInt("Checkpoint", checkpoint);
        PlayerPrefs.SetInt("Endgame", endgame);
        Time.timeScale = 1;
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 0);
        Level.Load();
        Engine.Frame(1 / 60f);
        player = Find("Player");
    }

    /// <summary>
    /// Searches every listed object, inactive ones too, unlike FindGameObjectWithTag; it returns
    /// null if no object has the name.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static List<GameObject> All(string name) => Engine.objects.FindAll(o => o.name == name);
    static bool Child(GameObject parent, int index) => parent.transform.GetChild(index).gameObject.activeSelf;

    // Puts the player at (x, y) for a frame
    void At(float x, float y)
    {
        player.transform.position = new Vector3(x, y, 0);
        Engine.Frame(1 / 60f);
    }

    GameObject Fire()
    {
        player.GetComponent<SpawnLightBalls>().Spawn();
        // New objects are appended to Engine.objects, so the last match is the newest clone. If
        // Spawn refused, this is an older clone or null.
        return Engine.objects.FindLast(o => o.name == "LightBall(Clone)");
    }

    [Fact]
    public void StartSetsFrameRateAndReadsSaves()
    {
        Application.targetFrameRate = -1;
        Load(checkpoint: 1);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(2, Engine.scene);
        // Lamps numbered up to the saved checkpoint lose their collider
        Assert.False(Find("1").GetComponent<BoxCollider>().enabled);
        Assert.True(Find("2").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void PlayerMovesByTheAxesUntilHit()
    {
        Load();
        Engine.SetAxis("Horizontal", 1);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        // Five units a second on each axis for 1 s gives (5, 5, 0).
        Assert.Equal("(5.00, 5.00, 0.00)", player.transform.position.ToString());
        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 0);
        // Under the first enemy until its dark ball hits
        At(20, 0);
        Engine.Run(2);
        Engine.SetAxis("Horizontal", 1);
        // With startGame cleared by the hit, a second of full right input leaves x at 20.
        Engine.Run(1);
        Assert.True(Child(player, 2));
        Assert.Equal(20, player.transform.position.x);
    }

    [Fact]
    public void CameraFollowsAndPullsBackInTheBossFight()
    {
        Load();
        Transform cam = Find("Main Camera").transform;
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(2);
        // After 2 s at five units a second the player is at x 10, and the camera trails between 5
        // and 10.
        Assert.InRange(cam.position.x, 5, 10);
        // The follow offset, taken after 0.1 s, keeps it a little short of -11.98
        Assert.InRange(cam.position.z, -11.98f, -11.5f);
        Engine.SetAxis("Horizontal", 0);
        // At(90, 0) enters BossFightEnter, and a second later the camera has pulled back to
        // between -30 and -25.
        At(90, 0);
        Engine.Run(1);
        Assert.InRange(cam.position.z, -30, -25);
    }

    [Fact]
    public void FireButtonShootsOnceASecondWhileVisible()
    {
        Load();
        Fire();
        // Two shots in the same frame give one clone, placed at the fire point one unit right of
        // the origin.
        Fire();
        Assert.Single(All("LightBall(Clone)"));
        Assert.Equal("(1.00, 0.00, 0.00)", Find("LightBall(Clone)").transform.position.ToString());
        Engine.Run(1.1f);
        Fire();
        Assert.Equal(2, All("LightBall(Clone)").Count);
        // The first is gone after 3 s; none while hidden
        Engine.Run(2);
        player.GetComponent<MeshRenderer>().enabled = false;
        Fire();
        Assert.Single(All("LightBall(Clone)"));
    }

    [Fact]
    public void LightBallHomesOnlyOnANearEnemy()
    {
        Load();
        At(-10, 0);
        Transform ball = Fire().transform;
        Engine.Run(0.5f);
        // From the fire point at -9 the ball reaches -4 in 0.5 s, which is ten units a second in a
        // straight line, since no enemy is near.
        Assert.Equal("(-4.00, 0.00, 0.00)", ball.position.ToString());
        Load();
        At(11, 0);
        ball = Fire().transform;
        Engine.Run(0.3f);
        // Fired from x 12, the ball has the first enemy at (20, 6) in range, so it turns up
        // towards it.
        Assert.True(ball.position.y > 1);
    }

    [Fact]
    public void BossFightWidensHomingToThirty()
    {
        Load();
        // From (-9, 0) the enemy at (20, 6) is sqrt(29² + 6²) ≈ 29.6 away: inside 30, but a
        // distance that did not turn the ball in the previous test without this flag.
        player.GetComponent<LightCollision>().stopMoving = true;
        At(-10, 0);
        Transform ball = Fire().transform;
        Engine.Run(0.5f);
        Assert.True(ball.position.y > 0.5f);
    }

    [Fact]
    public void LightBallHitCostsAnEnemyOneHealth()
    {
        Load();
        DarkEnemyHealth enemy = Find("DarkEnemy2").GetComponent<DarkEnemyHealth>();
        // Health 3 keeps the enemy alive after the hit, so the loss of exactly one can be read.
        enemy.health = 3;
        At(11, 0);
        GameObject ball = Fire();
        Engine.Run(1.5f);
        Assert.Equal(2, enemy.health);
        Assert.False(ball.GetComponent<MeshRenderer>().enabled);
        Assert.True(Child(ball, 2));
        Assert.False(ball.activeSelf);
    }

    [Fact]
    public void LightBallPassesAlliesAndStopsOnOthers()
    {
        Load();
        At(98, 0);
        GameObject passing = Fire();
        Engine.Run(1.1f);
        // From (3, 0) the ball meets lamp 1 at x 4, which is not an ally, and stops; the earlier
        // ball went through Ally 1 at x 100.
        At(2, 0);
        GameObject stopped = Fire();
        Engine.Run(0.2f);
        Assert.True(passing.GetComponent<MeshRenderer>().enabled);
        Assert.False(stopped.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void EnemyAtZeroHealthIsDefeated()
    {
        Load();
        GameObject enemy = Find("DarkEnemy2");
        enemy.GetComponent<DarkEnemyHealth>().health = 0;
        Engine.Run(0.1f);
        Assert.False(enemy.GetComponent<MeshRenderer>().enabled);
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Assert.False(enemy.GetComponent<SpawnDarkBalls>().enabled);
        Assert.False(enemy.GetComponent<AudioSource>().isPlaying);
        Assert.True(Find("Blast").GetComponent<AudioSource>().isPlaying);
        Assert.True(Child(enemy, 1));
        Assert.False(Child(enemy, 0) || Child(enemy, 2) || Find("Block").activeSelf);
        // Two balls in one step take it below zero
        Load();
        At(12, 0);
        GameObject ball = Fire();
        // A second ball copied at x 27 lets two hits land together; the enemy with health 1 still
        // counts as defeated below zero.
        GameObject.Instantiate(ball, new Vector3(27, 0, 0), ball.transform.rotation);
        Engine.Run(1.5f);
        Assert.False(Find("DarkEnemy2").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void EnemyAimsOnceAndStopsFiringWhenDown()
    {
        Load();
        At(20, 0);
        Engine.Run(1.6f);
        Transform ball = Find("DarkBall(Clone)").transform;
        // The player moves away after the ball is fired. The ball's x staying at 20 shows that it
        // keeps its first aim, straight down from (20, 6).
        player.transform.position = new Vector3(14, 0, 0);
        Engine.Run(0.3f);
        Assert.Equal(20, ball.position.x, 2);
        Assert.True(ball.position.y < 5);
        Find("DarkEnemy2").GetComponent<DarkEnemyHealth>().health = 0;
        player.transform.position = new Vector3(20, 0, 0);
        Engine.Run(1.5f);
        Assert.Single(All("DarkBall(Clone)"));
    }

    [Fact]
    public void FireRatesAndRangesFollowTheEnemyName()
    {
        // DarkEnemy2 (4) every 3 s
        Load();
        At(40, 0);
        Engine.Run(2);
        // No ball by 2 s and one by 3.1 s fits a 3-second interval.
        Assert.Empty(All("DarkBall(Clone)"));
        Engine.Run(1.1f);
        Assert.Single(All("DarkBall(Clone)"));
        // The cave enemy: three parallel balls
        Load();
        At(60, 0);
        Engine.Run(1.6f);
        List<GameObject> cave = All("CaveDarkBall(Clone)");
        Assert.Equal(3, cave.Count);
        Assert.All(cave, b => Assert.Equal(cave[0].transform.rotation, b.transform.rotation));
        // The boss reaches 50, the others 10
        Load();
        At(80, 0);
        Engine.Run(1.6f);
        // From x 80 the boss at (120, 10) is about 41.2 away, within 50, and DarkEnemy2 (4) at
        // (40, 6) is about 40.4 away, beyond 10, so one dark ball appears.
        Assert.Single(All("DarkBall(Clone)"));
    }

    [Fact]
    public void PlayerHitRestartsTheLevel()
    {
        Load();
        GameObject hit = player;
        // Cube, a solid DarkCube, sits at x 93, so this frame is the hit.
        At(93, 0);
        Assert.True(Child(hit, 2));
        Assert.False(hit.GetComponent<MeshRenderer>().enabled);
        Assert.False(hit.GetComponent<LightMovement>().startGame);
        // 4.1 s is past the restart delay, after which a new Player exists.
        Engine.Run(4.1f);
        player = Find("Player");
        Assert.NotSame(hit, player);
        // Touching an enemy hits as well
        At(20, 6);
        Assert.False(player.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void DeathTriggerLoadsScene4()
    {
        Load();
        At(30, -10);
        Assert.Equal(4, Engine.scene);
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void CheckpointLampStoresLight()
    {
        Load();
        GameObject text = Find("FourthText");
        At(8, 0);
        Assert.True(text.activeSelf);
        Assert.Equal("Tap the button to store light.", text.GetComponent<Text>().text);
        // At x 6 the player, radius 0.5, spans 5.5 to 6.5 and touches neither lamp box (3.5 to 4.5
        // and 7.5 to 8.5).
        At(6, 0);
        Assert.False(text.activeSelf);
        // Away from the lamp, store does nothing
        player.GetComponent<LightCollision>().StoreLight();
        At(4, 0);
        player.GetComponent<LightCollision>().StoreLight();
        GameObject lamp = Find("1");
        // The Checkpoint save now names lamp 1, its flame shows, and its box becomes solid.
        Assert.Equal(1, PlayerPrefs.GetInt("Checkpoint"));
        Assert.True(Child(lamp, 0));
        Assert.False(lamp.GetComponent<BoxCollider>().isTrigger);
        Engine.Run(1);
        // After 1 s the lamp light ball sits on the lamp's light child, one unit above the lamp;
        // 4.1 s later it is gone.
        Assert.Equal(lamp.transform.GetChild(1).position.ToString(), Find("LampLightBall(Clone)").transform.position.ToString());
        Engine.Run(4.1f);
        Assert.Empty(All("LampLightBall(Clone)"));
    }

    [Fact]
    public void LightBallTextShowsCanvasAndStopsTime()
    {
        Load();
        GameObject trigger = Find("LightBallText");
        At(6, -4);
        Assert.False(trigger.activeSelf);
        Assert.True(Find("Canvas").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndgameChangesTheNextLoad()
    {
        Load(checkpoint: 2);
        At(75, 0);
        // Reaching Endgame clears the saved checkpoint to 0 and sets Endgame; the reload below
        // reads that flag.
        Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
        Assert.Equal(1, PlayerPrefs.GetInt("Endgame"));
        Level.Load();
        Engine.Frame(1 / 60f);
        Assert.False(Find("Door").activeSelf || Find("Text").activeSelf || Find("HiddenCube").activeSelf);
        Assert.True(Find("Red").activeSelf && Find("Mind").activeSelf);
        GameObject lamp = Find("1");
        Assert.Equal("red", lamp.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(Color.red, lamp.transform.GetChild(0).GetComponent<ParticleSystem>().startColor);
        Assert.Equal(Color.red, lamp.transform.GetChild(1).GetComponent<Light>().color);
        player = Find("Player");
        At(75, 4);
        Assert.Equal(0, PlayerPrefs.GetInt("Endgame"));
    }

    [Fact]
    public void BossFightStartsTheBossAndAllies()
    {
        Load();
        At(90, 0);
        Assert.InRange(Find("Main Camera").transform.position.z, -30, -29);
        Assert.True(Find("TutsText").activeSelf);
        Assert.False(Find("Cube").activeSelf);
        GameObject ally = Find("Ally 1");
        At(100, 0);
        Assert.True(Find("LampText").activeSelf);
        player.GetComponent<LightCollision>().StoreLight();
        // Storing light at the ally turns on its light, child 0.
        Assert.True(Child(ally, 0));
        Engine.Run(4.1f);
        GameObject boss = Find("Boss");
        Assert.Equal("Boss", boss.GetComponent<Animator>().state);
        Assert.NotEqual(Quaternion.identity, boss.transform.GetChild(1).rotation);
        Assert.Equal(2, All("LightBall(Clone)").Count);
        // The firing window closes after 5 s and the lamp goes dark
        Engine.Run(3);
        Assert.False(Child(ally, 0));
        Assert.Equal(2, All("LightBall(Clone)").Count);
    }

    [Fact]
    public void RotatorsTurnAsTheirCommentsSay()
    {
        Load();
        Engine.Run(1);
        // A turn of a about z has z = sin(a / 2): 80 degrees a second, 5 for the circles
        Assert.InRange(Find("Rotating (1)").transform.rotation.z, 0.6f, 0.7f);
        Assert.InRange(Find("Rotating (4)").transform.rotation.z, -0.7f, -0.6f);
        Assert.InRange(Find("Circle 0").transform.rotation.z, 0.04f, 0.05f);
        Assert.InRange(Find("Circle 1").transform.rotation.z, -0.05f, -0.04f);
    }

    [Fact]
    public void MiniGameBallsGoAfterTwoSecondsOrOnTheShield()
    {
        Load();
        Engine.Run(4);
        List<GameObject> balls = All("MiniBall(Clone)");
        // Between 10 and 20 balls exist after 4 s; the bounds below check where they may be.
        Assert.InRange(balls.Count, 10, 20);
        foreach (GameObject ball in balls)
        {
            Vector3 position = ball.transform.position;
            Assert.InRange(position.y, -64, -39.9f);
            Assert.InRange(position.x, 239, 300);
            // No ball may remain left of x 279 within 5.2 of y -50, the shield's band.
            Assert.False(position.x < 279 && Math.Abs(position.y + 50) < 5.2f);
        }
    }
}
