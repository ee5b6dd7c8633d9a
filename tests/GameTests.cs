/*
 * Plays the whole game through Game.Run commands and checks positions, headings, visibility and
 * the scene index through the engine's object list. The engine state is static, so each test first
 * calls Start. Start clears the quit flag and, through Game.Begin, clears the objects and rebuilds
 * the menu scene. Level and Lose then play further into the game. The lookup helpers search all
 * registered objects, hidden ones included, so a destroyed object gives null and Shown gives false
 * for it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The game as the example builds and runs it. The stand-in's state is static, so the tests stay in this one class.
public class GameTests
{
    static void Start()
    {
        Application.quitting = false;
        Game.Begin();
    }

    static void Play(params string[] commands)
    {
        foreach (var c in commands) Game.Run(c);
    }

    // play, then the level's first frame
    static void Level()
    {
        Start();
        // The tests below show the level loading between 141 and 150 frames after "play".
        Play("play", "wait 150");
    }

    // Guard0 starts next to the player and chases them down.
    static void Lose()
    {
        Level();
        // At 1.5 units, the guard's and player's colliders (0.5 each) do not yet touch, so contact
        // needs the guard to move closer.
        Put("Guard0", 1.5f, 0);
        Play("wait 20");
    }

    static GameObject Obj(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    static bool Shown(string name) => Obj(name)?.activeInHierarchy == true;
    static Vector3 Pos(string name) => Obj(name).transform.position;
    static void Put(string name, float x, float z) => Obj(name).transform.position = new Vector3(x, 0, z);
    static float Heading(string name) => Game.Heading(Obj(name).transform);
    static bool SkyLit() => Obj("Directional Light").GetComponent<Light>().enabled;

    [Fact]
    public void TheCentrepieceSpins()
    {
        Start();
        Play("wait 10");
        // The precision argument rounds both values to two decimals before comparing.
        Assert.Equal(1, Heading("Center"), 2);
    }

    [Fact]
    public void ADTurnTheMenuCamera()
    {
        Start();
        Play("d 10", "a 5");
        // The expected 20° comes from 10 frames turning right and 5 turning left.
        Assert.Equal(20, Heading("Main Camera"), 2);
    }

    [Fact]
    public void PlayShattersTheCentrepiecePushesTheBlocksAndLoadsTheLevel()
    {
        Start();
        Play("play");
        Assert.Null(Obj("Center"));
        Assert.True(Shown("Broken Center"));
        var blocks = Engine.objects.Where(o => o.name == "Block").Select(o => o.transform.position).ToList();
        // Each pushed block started with |x + z| = 3, so a value above 3.1 means it moved outward.
        Assert.All(blocks.Take(3), p => Assert.True(System.Math.Abs(p.x + p.z) > 3.1f));
        // The fourth block has no Rigidbody and must stay where it was made.
        Assert.Equal(new Vector3(0, 0, -3), blocks[3]);
        Play("wait 140");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play("wait 10");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("Player"));
    }

    [Fact]
    public void QuitEndsTheGameFromTheMainMenuAndTheGameOverMenu()
    {
        Start();
        Play("quit");
        Assert.True(Application.quitting);
        Lose();
        Play("quit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void TheLevelStartsDarkWithGuard0OnPatrol()
    {
        Level();
        Play("wait 50");
        Assert.False(SkyLit());
        Assert.False(Shown("Guard1"));
        // Guard0 is expected to have left its first waypoint (z = -4) towards its second, by less
        // than one unit.
        Assert.InRange(Pos("Guard0").z, -3.99f, -3f);
    }

    [Fact]
    public void WSMoveThePlayerAlongItsFacingAndADTurnIt()
    {
        Level();
        // The expected numbers imply 0.04 units and 2° per frame. The first "w 10" reaches z =
        // 0.4, "d 45" turns to 90°, the next "w 10" reaches x = 0.4, and "s 5" backs to x = 0.2.
        Play("w 10", "d 45", "w 10", "s 5");
        Assert.Equal(90, Heading("Player"), 2);
        Assert.Equal(0.2f, Pos("Player").x, 4);
        Assert.Equal(0.4f, Pos("Player").z, 4);
    }

    [Fact]
    public void TheHeadLooksAtTheMouseAndRightClickSwitchesTheLamp()
    {
        Level();
        Play("mouse 0 11");
        Assert.Equal(270, Heading("Head"), 2);
        Play("rclick");
        // A second right click must bring back both objects.
        Assert.False(Shown("Headlamp") || Shown("FOV Cone"));
        Play("rclick");
        Assert.True(Shown("Headlamp") && Shown("FOV Cone"));
    }

    [Fact]
    public void TheCameraAndFocalPointFollowThePlayerUntilGameOver()
    {
        Level();
        Play("d 20", "w 20");
        Assert.Equal(Pos("Player") + new Vector3(0, 10, -6), Pos("Main Camera"));
        Assert.Equal(Pos("Player"), Pos("Focal Point"));
        Assert.Equal(Heading("Player"), Heading("Focal Point"));
        // GameOver is called directly, so the camera's fixed position can be checked without a
        // guard catching the player.
        Object.FindObjectOfType<GameManager>().GameOver();
        var camera = Pos("Main Camera");
        Play("w 10");
        Assert.Equal(camera, Pos("Main Camera"));
    }

    [Fact]
    public void WalkingIntoTheWallBreaksItButAGuardTouchingItDoesNot()
    {
        Level();
        // At z = 4.2 the guard is 1.2 from the wall's centre, within the radii sum of 1.5, so the
        // two touch from the first frame.
        Put("Guard0", 0, 4.2f);
        Play("wait 1");
        Assert.True(Shown("Wall"));
        // At 0.04 units per frame, 40 frames bring the player to z = 1.6, within 1.5 of the wall
        // at z = 3.
        Play("w 40");
        Assert.Null(Obj("Wall"));
        Assert.True(Shown("Broken Wall"));
    }

    [Fact]
    public void ClickingTheRubyStealsItAndWakesTheGuards()
    {
        Level();
        // The click sends OnMouseDown to the Ruby's scripts.
        Play("click Ruby");
        Assert.Null(Obj("Ruby"));
        Assert.True(Shown("Ruby Burst"));
        Assert.True(Shown("Guard1") && Shown("Guard2") && Shown("Guard3"));
    }

    [Fact]
    public void AGuardThatSeesThePlayerChasesUntilTheCooldownEnds()
    {
        Level();
        var guard = Obj("Guard0").GetComponent<GuardAI>();
        var agent = guard.GetComponent<NavMeshAgent>();
        Put("Guard0", -4, 0);
        Play("wait 1");
        Assert.True(guard.alertedLight.activeInHierarchy);
        Assert.False(guard.passiveLight.activeInHierarchy);
        Assert.Equal(guard.alertedSpeed, agent.speed);
        Assert.Equal(Pos("Player"), agent.destination);
        Assert.True(guard.lazer3.isPlaying);
        // At 20 units the player is out of sight. The alert is expected to end between 145 and 155
        // frames, that is 2.9 to 3.1 s, later.
        Put("Guard0", -20, 0);
        Play("wait 145");
        Assert.True(guard.alertedLight.activeInHierarchy);
        Play("wait 10");
        Assert.False(guard.alertedLight.activeInHierarchy);
        Assert.True(guard.passiveLight.activeInHierarchy);
        Assert.Equal(guard.passiveSpeed, agent.speed);
    }

    [Fact]
    public void AGuardDoesNotSeeThePlayerFartherThan5UnitsOrBehindTheWall()
    {
        Level();
        var guard = Obj("Guard0").GetComponent<GuardAI>();
        // Six units is beyond the 5-unit sight range named in the test.
        Put("Guard0", -6, 0);
        Play("wait 1");
        Assert.False(guard.alertedLight.activeInHierarchy);
        // At z = 4.6 the guard is within 5 units of the player at the origin, with the wall
        // between them. At 1.6 from the wall's centre it is just clear of the wall's 1.5 contact
        // distance.
        Put("Guard0", 0, 4.6f);
        Play("wait 1");
        Assert.False(guard.alertedLight.activeInHierarchy);
    }

    [Fact]
    public void AGuardTouchingThePlayerEndsTheGame()
    {
        Lose();
        Assert.Null(Obj("Player"));
        Assert.True(Shown("Player Debris"));
        Assert.True(SkyLit());
        Assert.True(Shown("Game Over Menu"));
    }

    [Fact]
    public void TheGoalWinsOnlyOnceTheRubyIsStolen()
    {
        Level();
        // At z = -2 the player is 1 unit from the goal's centre, inside the 1.5 contact distance,
        // but the ruby is still there.
        Play("s 50");
        Assert.False(Shown("Victory Menu"));
        // "w 30" takes the player to z = -0.8, out of contact with the goal. The touch is then
        // forgotten, so "s 30" enters the trigger again.
        Play("w 30", "click Ruby", "s 30");
        Assert.True(Shown("Victory Menu"));
        Assert.True(SkyLit());
    }

    [Fact]
    public void RetryLoadsTheLevelAfresh()
    {
        Lose();
        // The load happens at the end of the next frame, hence the extra wait.
        Play("retry", "wait 1");
        Assert.Equal(new Vector3(0, 0, 0), Pos("Player"));
        Assert.Null(Obj("Player Debris"));
        Assert.False(Shown("Game Over Menu"));
        Assert.False(SkyLit());
    }
}
