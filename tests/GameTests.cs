/*
 * Xunit tests drive each game script by hand, with no scene or physics. Make builds an object with
 * a Collider2D. MakePlayer also sends Awake and Start, then clears the held keys and the loaded
 * scene. Enter delivers one trigger to one side only. Input, SceneManager, the running coroutines
 * and several Player values are static and shared by every test, so the tests must not run in
 * parallel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// The collider goes on before the script so that Enter can find one to pass. The object's name
    /// is the tag.
    /// </summary>
    static T Make<T>(string tag = "Untagged") where T : Component, new()
    {
        var gameObject = new GameObject(tag) { tag = tag };
        gameObject.AddComponent<Collider2D>();
        return gameObject.AddComponent<T>();
    }

    static Player MakePlayer()
    {
        var player = Make<Player>("Player");
        player.transform.position = new Vector3(1, 2, 0);
        player.PlayerBody = player.gameObject.AddComponent<Rigidbody2D>();
        // NextLevel is non-public, so it is set by reflection. If the field were renamed, GetField
        // would return null and this line would throw.
        typeof(Player).GetField("NextLevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player, "Level 2");
        player.gameObject.SendMessage("Awake");
        player.gameObject.SendMessage("Start");
        // These are static, so keys held or a scene loaded in an earlier test would otherwise leak
        // into this one.
        Input.held.Clear();
        SceneManager.loadedScene = null;
        return player;
    }

    /// <summary>
    /// Unlike Meet in the example, only the target's handler runs, so each test chooses which
    /// script's reaction it checks.
    /// </summary>
    static void Enter(Component target, Component other) =>
        target.gameObject.SendMessage("OnTriggerEnter2D", other.gameObject.GetComponent<Collider2D>());

    static Dot MakeDot()
    {
        var dot = Make<Dot>();
        dot.DotBody = dot.gameObject;
        return dot;
    }

    [Theory]
    [InlineData(false, .4f)]
    [InlineData(true, .8f)]
    public void KeysSetThePlayersVelocityInWASDOrder(bool buff, float speed)
    {
        var player = MakePlayer();
        Player.BuffActive = buff;
        // With D, S and A held, the result is A's (-1, 0), the earliest of them in W, A, S, D
        // order. An empty key string gives zero velocity.
        foreach (var (keys, x, y) in new[] { ("W", 0, 1), ("A", -1, 0), ("S", 0, -1), ("D", 1, 0), ("DSA", -1, 0), ("", 0, 0) })
        {
            Input.held.Clear();
            foreach (var key in keys) Input.held.Add(System.Enum.Parse<KeyCode>(key.ToString()));
            player.gameObject.SendMessage("Update");
            Assert.Equal(new Vector2(x * speed, y * speed), player.PlayerBody.velocity);
        }
    }

    [Fact]
    public void ThePlayerEatsADotAndNothingElseDoes()
    {
        var player = MakePlayer();
        var dot = MakeDot();
        // An enemy's collider touching the dot leaves the exp at 0 and the dot in place; only the
        // player's collider eats it.
        Enter(dot, Make<Enemy>("Enemy"));
        Assert.Equal(0, Player.PlayerExp);
        Assert.False(dot.DotBody == null);

        Enter(dot, player);
        Assert.Equal(10, Player.PlayerExp);
        Assert.True(dot.DotBody == null);
    }

    [Fact]
    public void TheTwelfthDotRevealsThePowerupOnTheNextUpdate()
    {
        var player = MakePlayer();
        var powerup = player.Powerup = new GameObject("Powerup");
        powerup.SetActive(false);
        // Eleven dots and an Update still leave the powerup hidden. The twelfth shows it only on
        // the following Update, not at the moment it is eaten.
        for (var i = 0; i < 11; i++) Enter(MakeDot(), player);
        player.gameObject.SendMessage("Update");
        Assert.False(powerup.activeSelf);

        Enter(MakeDot(), player);
        Assert.False(powerup.activeSelf);
        player.gameObject.SendMessage("Update");
        Assert.True(powerup.activeSelf);
        player.gameObject.SendMessage("Update");
        Assert.Equal(Player.LevelNumber, Player.PlayerLevel);
    }

    [Fact]
    public void ThePlayerPicksUpThePowerup()
    {
        var player = MakePlayer();
        var powerup = Make<Powerup>();
        powerup.PowerBody = powerup.gameObject;
        // After pickup the powerup object is destroyed, so it compares equal to null through the
        // overloaded ==.
        Enter(powerup, player);
        Assert.True(Player.BuffActive);
        Assert.True(powerup.gameObject == null);
    }

    [Fact]
    public void AnEnemyCostsALifeAndTheFourthEndsTheGame()
    {
        var player = MakePlayer();
        var enemy = Make<Enemy>("Enemy");
        // Lives drop from 4 to 3, 2 and 1, and each touch moves the player back to (1, 2, 0),
        // where it stood at Start. Only the fourth touch loads a scene.
        for (var touch = 1; touch <= 3; touch++)
        {
            player.transform.position = new Vector3(5, 5, 0);
            Enter(player, enemy);
            Assert.Equal(4 - touch, player.PlayerLife);
            Assert.Equal(new Vector3(1, 2, 0), player.transform.position);
            Assert.Null(SceneManager.loadedScene);
        }
        Enter(player, enemy);
        Assert.Equal("Game Over Screen", SceneManager.loadedScene);
    }

    [Fact]
    public void WithTheBuffTouchingAnEnemyWinsTheLevel()
    {
        var player = MakePlayer();
        Player.BuffActive = true;
        // 120 exp plus one dot makes 130 with no scene loaded. The buffed enemy touch then loads
        // NextLevel and resets the buff, exp and lives, and LevelNumber goes up to 3.
        Player.PlayerExp = 120;
        Enter(player, MakeDot());
        Assert.Null(SceneManager.loadedScene);

        Enter(player, Make<Enemy>("Enemy"));
        Assert.Equal("Level 2", SceneManager.loadedScene);
        Assert.False(Player.BuffActive);
        Assert.Equal(0, Player.PlayerExp);
        Assert.Equal(3, Player.LevelNumber);
        Assert.Equal(4, player.PlayerLife);
    }

    /// <summary>
    /// The enemy stays at the origin. Beyond five units it moves at .6 along its heading; within
    /// five it moves at .8. Distance counts z too, so (3, 0, 4.5) is about 5.41 away and the enemy
    /// patrols.
    /// </summary>
    [Theory]
    [InlineData(DIRECTION.up, 10, 0, 0, .6f)]
    [InlineData(DIRECTION.left, 4, 0, -.8f, 0)]
    [InlineData(DIRECTION.down, 6, 0, 0, -.6f)]
    [InlineData(DIRECTION.right, 3, 0, .8f, 0)]
    [InlineData(DIRECTION.right, 3, 4.5f, .6f, 0)]
    public void EnemiesPatrolAndChaseWithinFiveUnits(DIRECTION direction, float playerX, float playerZ, float x, float y)
    {
        var enemy = Make<Enemy>();
        enemy.EnemyBody = enemy.gameObject.AddComponent<Rigidbody2D>();
        enemy.player = new GameObject("Player");
        enemy.player.transform.position = new Vector3(playerX, 0, playerZ);
        enemy.MovementDirection = direction;
        enemy.gameObject.SendMessage("Update");
        Assert.Equal(new Vector2(x, y), enemy.EnemyBody.velocity);
    }

    [Fact]
    public void ATurnPointReroutesOnlyEnemiesHeadingItsWay()
    {
        var turnPoint = Make<MoveTriggers>();
        var enemies = new[] { DIRECTION.left, DIRECTION.right, DIRECTION.left, DIRECTION.down }
            .Select(direction => { var enemy = Make<Enemy>(); enemy.MovementDirection = direction; return enemy; }).ToArray();
        (turnPoint.E1, turnPoint.E2, turnPoint.E3, turnPoint.E4) = (enemies[0], enemies[1], enemies[2], enemies[3]);
        turnPoint.CurrentDirection = DIRECTION.left;
        turnPoint.NewDirection.AddRange(new[] { DIRECTION.up, DIRECTION.right });
        turnPoint.MovementBlock = turnPoint.gameObject.AddComponent<SpriteRenderer>();
        turnPoint.gameObject.SendMessage("Start");
        // Start hides the block renderer.
        Assert.False(turnPoint.MovementBlock.enabled);

        var chosen = new HashSet<DIRECTION>();
        // The new direction is picked at random, so the loop repeats until both choices up and
        // right are seen.
        for (var i = 0; i < 40; i++)
        {
            enemies[0].MovementDirection = DIRECTION.left;
            Enter(turnPoint, enemies[0]);
            chosen.Add(enemies[0].MovementDirection);
        }
        Assert.Equal(new HashSet<DIRECTION> { DIRECTION.up, DIRECTION.right }, chosen);
        // enemies[2] also heads left and is rerouted without entering itself. Enemies heading
        // right or down keep their course.
        Assert.Contains(enemies[2].MovementDirection, chosen);
        Assert.Equal(DIRECTION.right, enemies[1].MovementDirection);
        Assert.Equal(DIRECTION.down, enemies[3].MovementDirection);
    }

    [Theory]
    [InlineData(0, "Level 1")]
    [InlineData(1, "Credits Screen")]
    [InlineData(2, "Main Menu")]
    public void ButtonsLoadTheirSceneAfterOneSecond(int button, string scene)
    {
        // Another test may have loaded a scene. These menu objects get no Awake or Start.
        SceneManager.loadedScene = null;
        var mainMenu = Make<MainMenu>();
        // Picks one of the three buttons by its index.
        new System.Action[] { mainMenu.ClickedOnStartGame, mainMenu.ClickedOnCredits, Make<VictoryScreen>().ClickedOnReturnToMenu }[button]();
        // Half a second leaves the one-second wait running. The second half brings it to zero,
        // which loads the scene.
        MonoBehaviour.PassTime(.5f);
        Assert.Null(SceneManager.loadedScene);
        MonoBehaviour.PassTime(.5f);
        Assert.Equal(scene, SceneManager.loadedScene);
    }
}
