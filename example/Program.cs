// Does the engine's part for one small level: builds the scene in code as the inspector would, sends
// Awake and Start, then plays each word as an event (see the README) and prints the state after it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each WASD word counts as one frame of this length. Positions move by velocity times 0.5, and
// coroutine waits shrink by 0.5, so a one-second wait takes two frames.
const float FrameSeconds = 0.5f;
// Holds every object made through Add, in creation order. Awake, Start and Update reach objects in
// this order.
var scene = new List<GameObject>();

// A Collider2D is added to every object before its script, so Meet always finds a collider to
// pass.
T Add<T>(string tag = "Untagged") where T : Component, new()
{
    var gameObject = new GameObject(typeof(T).Name) { tag = tag };
    gameObject.AddComponent<Collider2D>();
    scene.Add(gameObject);
    return gameObject.AddComponent<T>();
}

var player = Add<Player>("Player");
player.PlayerBody = player.gameObject.AddComponent<Rigidbody2D>();
// NextLevel is non-public, so it is set by reflection. This is the scene a buffed win over an
// enemy loads.
typeof(Player).GetField("NextLevel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
    .SetValue(player, "Level 2");

var dots = Enumerable.Range(1, 12).Select(i => Add<Dot>()).ToList();
// A dot counts as uneaten while DotBody is not null. Eating one destroys that object, which then
// compares equal to null.
dots.ForEach(dot => dot.DotBody = dot.gameObject);

var powerup = Add<Powerup>();
// The same object serves as the powerup's body and the player's reference, and it stays hidden
// until the player reveals it.
powerup.PowerBody = player.Powerup = powerup.gameObject;
powerup.gameObject.SetActive(false);

// Enemy 1 starts heading left within 5 units of the player, the others farther.
var enemies = new[] { DIRECTION.left, DIRECTION.up, DIRECTION.down, DIRECTION.right }.Select((direction, i) =>
{
    var enemy = Add<Enemy>("Enemy");
    // Enemies stand at x = 3, 8, 13 and 18.
    enemy.transform.position = new Vector3(3 + 5 * i, 0, 0);
    enemy.EnemyBody = enemy.gameObject.AddComponent<Rigidbody2D>();
    enemy.player = player.gameObject;
    enemy.MovementDirection = direction;
    return enemy;
}).ToArray();

var turnPoint = Add<MoveTriggers>();
(turnPoint.E1, turnPoint.E2, turnPoint.E3, turnPoint.E4) = (enemies[0], enemies[1], enemies[2], enemies[3]);
turnPoint.CurrentDirection = DIRECTION.left;
turnPoint.NewDirection.AddRange(new[] { DIRECTION.up, DIRECTION.down });
turnPoint.MovementBlock = turnPoint.gameObject.AddComponent<SpriteRenderer>();

var mainMenu = Add<MainMenu>();
var victoryScreen = Add<VictoryScreen>();

// Every object gets Awake before any object gets Start.
scene.ForEach(gameObject => gameObject.SendMessage("Awake"));
scene.ForEach(gameObject => gameObject.SendMessage("Start"));

// As the physics engine does, a meeting sends OnTriggerEnter2D to both, each with the other's collider.
void Meet(Component a, Component b)
{
    a.gameObject.SendMessage("OnTriggerEnter2D", b.gameObject.GetComponent<Collider2D>());
    b.gameObject.SendMessage("OnTriggerEnter2D", a.gameObject.GetComponent<Collider2D>());
}

// The null check goes through the overloaded ==, so a powerup that has been picked up and
// destroyed reads as not shown.
bool PowerupShown() => powerup != null && powerup.gameObject.activeSelf;

foreach (var word in args)
{
    // "-" is a frame with no keys, and "DSA" holds D, S and A together. An empty word also passes
    // the All check and counts as a frame with no keys.
    if (word == "-" || word.All("WASD".Contains))
    {
        Input.held.Clear();
        foreach (var key in word.Where("WASD".Contains)) Input.held.Add(Enum.Parse<KeyCode>(key.ToString()));
        // Hidden and destroyed objects get no Update.
        scene.Where(gameObject => gameObject != null && gameObject.activeSelf).ToList().ForEach(gameObject => gameObject.SendMessage("Update"));
        foreach (var body in enemies.Select(enemy => enemy.EnemyBody).Append(player.PlayerBody))
        {
            var position = body.transform.position;
            // A velocity of 0.4 along x moves the body 0.2 in one frame.
            body.transform.position = new Vector3(position.x + body.velocity.x * FrameSeconds, position.y + body.velocity.y * FrameSeconds, 0);
        }
        // Time passes after the Updates, so a coroutine started during this frame has already lost
        // half a second.
        MonoBehaviour.PassTime(FrameSeconds);
    }
    else if (word == "dot") { if (dots.FirstOrDefault(dot => dot.DotBody != null) is Dot dot) Meet(player, dot); }
    else if (word == "powerup") { if (PowerupShown()) Meet(player, powerup); }
    else if (word == "enemy") Meet(player, enemies[0]);
    else if (word == "turn") Meet(enemies[0], turnPoint);
    else if (word == "start") mainMenu.ClickedOnStartGame();
    else if (word == "credits") mainMenu.ClickedOnCredits();
    else if (word == "menu") victoryScreen.ClickedOnReturnToMenu();
    else
    {
        Console.WriteLine($"unknown event '{word}', skipped");
        // Skips the state line for an unknown word.
        continue;
    }

    Console.WriteLine($"{word}: player {(Vector2)player.transform.position} velocity {player.PlayerBody.velocity} exp {Player.PlayerExp}"
        + $" level {Player.PlayerLevel}/{Player.LevelNumber} buff {Player.BuffActive} life {player.PlayerLife}"
        + $" powerup {PowerupShown()} dots {dots.Count(dot => dot.DotBody != null)}"
        + $" block {turnPoint.MovementBlock.enabled}"
        + string.Concat(enemies.Select((enemy, i) => $" enemy{i + 1} {enemy.MovementDirection} {enemy.EnemyBody.velocity}"))
        + $" scene {SceneManager.loadedScene ?? "none"}");
}
