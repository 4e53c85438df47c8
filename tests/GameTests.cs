/*
 * Checks the game's scripts one behaviour at a time with xUnit, driving them only through Game.
 * Scene loads and builds a scene, then clears the saved values and input axes that earlier tests
 * left behind. Each test sets saved values or positions, advances time with Game.Frames, and
 * delivers contacts with Game.Touch or SendMessage. It then asserts on PlayerPrefs, UI text,
 * tagged objects and the active scene. Frame counts are chosen against dt = 0.02 s, so they sit
 * just past or short of a script's timer.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test builds its scene through the example's scene code. The stand-in's state is global, and
// the tests of one class run one at a time.
public class GameTests
{
    static string Active => SceneManager.GetActiveScene().name;

    static void Scene(string name)
    {
        // Load ends with the scene built but no script started, so the prefs cleared next are
        // already empty when Start runs on the following frame. Build's printout still shows the
        // previous test's values.
        Game.Load(name);
        PlayerPrefs.DeleteAll();
        // Axes keep their value across frames and tests, so each one is reset to 0; pressed keys
        // need no reset, as every frame clears them.
        foreach (var axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" }) Input.SetAxis(axis, 0);
    }

    static void HearJudge()
    {
        var judge = Game.judge.GetComponent<JudgeDialog>();
        // The 500-frame cap (10 s) ends the loop if the judge never finishes, so the assertions
        // fail instead of hanging.
        for (int i = 0; i < 500 && !judge.judgeDone; i++) Game.Read(judge.textDisplay, judge.continueText);
    }

    [Fact]
    public void Menu_starts_clears_and_quits()
    {
        Scene("Menu");
        var menu = Game.menu.GetComponent<Menu>();
        PlayerPrefs.SetFloat("score", 5);
        menu.clearLoad();
        Assert.Equal(0, PlayerPrefs.GetFloat("score", 0));
        // Main never runs in these tests, so Application.Quit only raises quitting, which this
        // handler records.
        bool quit = false;
        Action stop = () => quit = true;
        Application.quitting += stop;
        menu.quitGame();
        Application.quitting -= stop;
        Assert.True(quit);
        menu.startGame();
        // startGame only asks for the Lobby, which loads at the end of this frame.
        Game.Frames(1);
        Assert.Equal("Lobby", Active);
    }

    [Fact]
    public void StartRun_saves_the_run_and_loads_a_level()
    {
        Scene("Lobby");
        // One frame starts the Lobby scripts before any touch.
        Game.Frames(1);
        // A touch by Greg rather than the player is expected to leave the Lobby active.
        Game.Touch(Game.startRun, Game.greg);
        Game.Frames(1);
        Assert.Equal("Lobby", Active);
        Game.Touch(Game.startRun, Game.body);
        Game.Frames(1);
        Assert.Equal(3, PlayerPrefs.GetInt("levelAmount", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("level", 0));
        // The level scene is expected to be named by a number from 1 to levelAmount.
        Assert.InRange(int.Parse(Active), 1, 3);
    }

    [Fact]
    public void PlayerMovement_walks_forward_and_lands_on_the_floor()
    {
        Scene("1");
        var body = Game.body.transform;
        body.position = new Vector3(0, 2, 0);
        // A yaw of 90 degrees turns forward to +x.
        body.rotation = Quaternion.Euler(0, 90, 0);
        // 100 frames (2 s) let the body fall from y = 2 to the floor.
        Game.Frames(100);
        Assert.Equal(0, body.position.y);
        Input.SetAxis("Vertical", 1);
        // 50 frames at speed 5: 50 × 0.02 × 5 = 5 along x, checked to 2 decimals.
        Game.Frames(50);
        Assert.Equal(5, body.position.x, 2);
        Assert.Equal(0, body.position.z, 2);
        Assert.Equal(0, body.position.y);
    }

    [Fact]
    public void MouseLook_pitches_within_90_degrees_and_turns_the_body()
    {
        Scene("1");
        Input.SetAxis("Mouse Y", 1);
        // Holding Mouse Y for 100 frames, then −1 for 200, drives the pitch to its limits, so the
        // camera looks straight up (forward.y = 1) and then straight down.
        Game.Frames(100);
        Assert.Equal(1, Game.cameraObject.transform.forward.y, 3);
        Input.SetAxis("Mouse Y", -1);
        Game.Frames(200);
        Assert.Equal(-1, Game.cameraObject.transform.forward.y, 3);
        Input.SetAxis("Mouse Y", 0);
        Input.SetAxis("Mouse X", 45);
        // One frame of Mouse X 45 is expected to turn the body a quarter turn, to face +x.
        Game.Frames(1);
        Assert.Equal(1, Game.body.transform.forward.x, 3);
    }

    [Fact]
    public void Arm_fires_one_bullet_per_cooldown_and_the_bullet_goes_on_a_collision()
    {
        Scene("1");
        // This frame runs Start before the first press.
        Game.Frames(1);
        Input.PressMouseButton(0);
        Game.Frames(1);
        // A second press one frame (0.02 s) later falls inside the 0.3 s cooldown, so a single
        // bullet is expected.
        Input.PressMouseButton(0);
        Game.Frames(1);
        var bullet = Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        var spawn = Game.arm.GetComponent<Arm>().bulletSpawnPoint;
        Assert.Equal(spawn.position, bullet.transform.position);
        // The bullet moves at bulletSpeed 30 along the spawn point's forward.
        Assert.Equal(spawn.forward * 30, bullet.GetComponent<Rigidbody>().velocity);
        // A collision with the arm is expected to keep the bullet, one with the exit to remove it.
        bullet.SendMessage("OnCollisionEnter", new Collision { gameObject = Game.arm });
        Game.Frames(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        bullet.SendMessage("OnCollisionEnter", new Collision { gameObject = Game.exit });
        Game.Frames(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void Enemy_chases_within_lookRadius_and_hurts_once_per_defaultTimer()
    {
        Scene("1");
        var enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
        var start = enemy.transform.position;
        // At z = −50 the player is about 58 from the enemy at (−3, 0, 8), and the enemy stays
        // idle; at the origin the player is about 8.5 away, and the enemy closes in.
        Game.body.transform.position = new Vector3(0, 0, -50);
        Game.Frames(10);
        Assert.Equal(start, enemy.transform.position);
        Assert.False(enemy.GetComponent<Animator>().GetBool("IsWalk"));
        Game.body.transform.position = new Vector3(0, 0, 0);
        Game.Frames(10);
        Assert.True(Vector3.Distance(enemy.transform.position, Game.body.transform.position) < Vector3.Distance(start, Game.body.transform.position));
        Assert.True(enemy.GetComponent<Animator>().GetBool("IsWalk"));
        PlayerPrefs.SetFloat("score", 1000);
        // Two touches at the same instant count as one hit: health goes 3 → 2 and score 1000 →
        // 500.
        Game.Touch(enemy, Game.body);
        Game.Touch(enemy, Game.body);
        Assert.Equal(2, PlayerPrefs.GetFloat("health", 3));
        Assert.Equal(500, PlayerPrefs.GetFloat("score", 0));
        // 60 frames (1.2 s) outlast defaultTimer of 1 s, so the next touch hurts again.
        Game.Frames(60);
        Game.Touch(enemy, Game.body);
        Assert.Equal(1, PlayerPrefs.GetFloat("health", 3));
    }

    [Fact]
    public void EnemyHealth_dies_from_bullets_and_adds_its_score_once()
    {
        Scene("1");
        var enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
        Game.Shoot(enemy);
        // One shot leaves the enemy, with health 2, still alive.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Game.Shoot(enemy);
        // The kill's scoreWorth of 100 is expected to be added once.
        Game.Frames(5);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(100, PlayerPrefs.GetFloat("score", 0));
    }

    [Fact]
    public void PlayerHealth_shows_health_and_at_zero_returns_to_the_lobby()
    {
        Scene("1");
        // The values are set before the first frame, so the scripts start with them.
        PlayerPrefs.SetFloat("health", 2);
        PlayerPrefs.SetFloat("score", 800);
        Game.Frames(1);
        var slider = Game.body.GetComponent<HealthBar>().slider;
        Assert.Equal(3, slider.maxValue);
        Assert.Equal(2, slider.value);
        PlayerPrefs.SetFloat("score", 900);
        PlayerPrefs.SetFloat("health", 0);
        Game.Frames(1);
        // At health 0 the player is expected back in the Lobby with health reset to 3 and the
        // score cut by 500, from 900 to 400.
        Assert.Equal("Lobby", Active);
        Assert.Equal(3, PlayerPrefs.GetFloat("health", 0));
        Assert.Equal(400, PlayerPrefs.GetFloat("score", 0));
    }

    [Fact]
    public void ScoreManger_shows_and_saves_a_negative_score_as_zero()
    {
        Scene("1");
        // A score of −500 is expected to be saved and shown as 0.
        PlayerPrefs.SetFloat("score", -500);
        Game.Frames(1);
        Assert.Equal(0, PlayerPrefs.GetFloat("score", -1));
        Assert.Equal("0", Game.body.GetComponent<ScoreManger>().scoreText.text);
    }

    [Fact]
    public void NextLevel_waits_for_the_enemies_then_counts_down_to_the_trophy()
    {
        Scene("3");
        // Set after Scene cleared the prefs and before the first frame, so the level's scripts
        // read these values.
        PlayerPrefs.SetInt("levelAmount", 3);
        PlayerPrefs.SetInt("level", 1);
        Game.Frames(1);
        var text = Game.exit.GetComponent<NextLevel>().textDisplay;
        Game.Touch(Game.exit, Game.body);
        Assert.Equal("Enemies are still here!", text.text);
        // 60 frames (1.2 s) outlast timerAmount 1, so the message is cleared while scene 3 stays
        // active.
        Game.Frames(60);
        Assert.Equal("", text.text);
        Assert.Equal("3", Active);
        // Each cleared exit is expected to lower the saved level by one, 1 → 0 → −1, and at −1 the
        // Trophy scene loads.
        for (int level = 1; level >= 0; level--)
        {
            foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) GameObject.Destroy(enemy);
            Game.Frames(2);
            Game.Touch(Game.exit, Game.body);
            Game.Frames(2);
            Assert.Equal(level - 1, PlayerPrefs.GetInt("level", 9));
        }
        Assert.Equal("Trophy", Active);
    }

    [Fact]
    public void Trophy_adds_one_and_returns_to_the_lobby()
    {
        Scene("Trophy");
        PlayerPrefs.SetFloat("trophy", 2);
        Game.Frames(1);
        Game.Touch(Game.trophyObject, Game.body);
        Game.Frames(1);
        Assert.Equal(3, PlayerPrefs.GetFloat("trophy", 0));
        Assert.Equal("Lobby", Active);
    }

    [Fact]
    public void GregDialog_types_waits_for_Space_and_is_saved_when_done()
    {
        Scene("Lobby");
        Game.Frames(1);
        var greg = Game.greg.GetComponent<GregDialog>();
        // typingSpeed equals dt, so one letter appears per frame; Space pressed mid-sentence does
        // not skip ahead.
        Assert.Equal("H", greg.textDisplay.text);
        Input.PressKey(KeyCode.Space);
        Game.Frames(1);
        Assert.Equal("Hi", greg.textDisplay.text);
        // 20 more frames finish the 14 characters and show pressSpace.
        Game.Frames(20);
        Assert.Equal("Hi, I am Greg.", greg.textDisplay.text);
        Assert.True(greg.pressSpace.activeSelf);
        Input.PressKey(KeyCode.Space);
        Game.Frames(1);
        // Space at the end of a sentence starts the next one.
        Assert.Equal("C", greg.textDisplay.text);
        Game.Frames(60);
        Input.PressKey(KeyCode.Space);
        Game.Frames(1);
        Assert.Equal("true", PlayerPrefs.GetString("gregChat", ""));
        // Load keeps the prefs, so the reloaded Greg finds gregChat true and has typed nothing
        // after 5 frames.
        Game.Load("Lobby");
        Game.Frames(5);
        Assert.Equal("", Game.greg.GetComponent<GregDialog>().textDisplay.text);
    }

    [Fact]
    public void BossLevel_needs_Greg_then_tells_what_is_missing_then_opens()
    {
        Scene("Lobby");
        Game.Frames(1);
        var gate = Game.gate.GetComponent<BossLevel>();
        PlayerPrefs.SetFloat("score", 100);
        // Until gregChat is true, the gate is expected to show nothing.
        Game.Touch(Game.gate, Game.body);
        Game.Frames(1);
        Assert.Equal("", gate.ScoreText.text);
        PlayerPrefs.SetString("gregChat", "true");
        Game.Frames(1);
        Game.Touch(Game.gate, Game.body);
        Game.Frames(1);
        // With no trophies and 100 score: 1 − 0 = 1 trophy and 300 − 100 = 200 score missing.
        Assert.Equal("Trophies missing: 1 ", gate.TrophyText.text);
        Assert.Equal("Score missing: 200 ", gate.ScoreText.text);
        // 110 frames (2.2 s) outlast timerAmount 2, which clears the text without leaving the
        // Lobby.
        Game.Frames(110);
        Assert.Equal("", gate.TrophyText.text);
        Assert.Equal("Lobby", Active);
        // Load keeps gregChat, and 1 trophy with 300 score meets the gate's needs, so the touch
        // loads Boss.
        Game.Load("Lobby");
        PlayerPrefs.SetFloat("trophy", 1);
        PlayerPrefs.SetFloat("score", 300);
        Game.Frames(1);
        Game.Touch(Game.gate, Game.body);
        Game.Frames(1);
        Assert.Equal("Boss", Active);
    }

    [Fact]
    public void Boss_fight_starts_only_after_the_judge()
    {
        Scene("Boss");
        var timerText = Game.bossTimer.GetComponent<BossTimer>().timerDisplay;
        // For 300 frames (6 s) without the dialog, nothing spawns and no timer shows. The canon at
        // z = 12 already faces the player at the origin (forward.z = −1).
        Game.Frames(300);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("BossBullet"));
        Assert.Equal("", timerText.text);
        Assert.Equal(-1, Game.canon.transform.forward.z, 3);
        HearJudge();
        // After the dialog, 110 frames are expected to bring enemies, bullets and the timer text.
        Game.Frames(110);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("BossBullet"));
        Assert.StartsWith("Survive ", timerText.text);
    }

    [Fact]
    public void BossBullet_costs_one_health_and_goes()
    {
        Scene("Boss");
        HearJudge();
        // 60 frames (1.2 s) after the dialog give the canon, with timeBetweenFiring 1, time to
        // fire.
        Game.Frames(60);
        var bullet = GameObject.FindGameObjectsWithTag("BossBullet")[0];
        Game.Touch(bullet, Game.body);
        Game.Frames(1);
        Assert.Equal(2, PlayerPrefs.GetFloat("health", 3));
        Assert.DoesNotContain(bullet, GameObject.FindGameObjectsWithTag("BossBullet"));
        Game.Frames(60);
        bullet = GameObject.FindGameObjectsWithTag("BossBullet")[0];
        // Cutting the timer to 0.1 s (5 frames) is expected to remove the bullet within the 10
        // frames that follow.
        bullet.GetComponent<BossBullet>().timer = 0.1f;
        Game.Frames(10);
        Assert.DoesNotContain(bullet, GameObject.FindGameObjectsWithTag("BossBullet"));
    }

    [Fact]
    public void BossTimer_loads_End_past_zero()
    {
        Scene("Boss");
        HearJudge();
        // The 5 s timer is 250 frames: after 240 the scene is still Boss, and 20 more pass zero
        // and load End.
        Game.Frames(240);
        Assert.Equal("Boss", Active);
        Game.Frames(20);
        Assert.Equal("End", Active);
    }

    [Fact]
    public void SceneTransition_takes_only_the_player()
    {
        Scene("End");
        Game.Frames(1);
        // The door touched by its own Collider rather than the player is expected to stay put.
        Game.Touch(Game.door, Game.door);
        Game.Frames(1);
        Assert.Equal("End", Active);
        Game.Touch(Game.door, Game.body);
        Game.Frames(1);
        Assert.Equal("Lobby", Active);
    }
}
