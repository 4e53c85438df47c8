// The host's part, which Unity would do from the game's scenes (they are not written): when the
// stand-in loads a scene, Build makes that scene's objects in code, wired through the scripts'
// public fields, and Main plays the game as a player would, from the menu to the end.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from outside its scripts. The static constructor hooks Build to sceneLoaded, so
/// every scene load ends its frame with Build creating that scene's objects and storing them in the
/// static fields. Main and the helpers advance time only through Frames, in steps of dt. They
/// deliver contacts with Touch and read dialog and exit texts back from the scripts' fields. After
/// a load the objects exist, but their scripts start only on the next frame, so Main follows each
/// load with extra frames before it touches anything.
/// </summary>
public static class Game
{
    /// <summary>
    /// Seconds per frame: Frames(50) is one second of game time, and a script timer of 5 s lasts
    /// 250 frames.
    /// </summary>
    public const float dt = 0.02f;

    // What the player touches or reads in the scene last built.
    public static GameObject body, cameraObject, arm, menu, greg, startRun, gate, exit, trophyObject, judge, canon, bossTimer, door;

    /// <summary>
    /// Runs before Main or a test first calls into Game, so Build is subscribed before the first
    /// scene loads; without it no scene would get any objects.
    /// </summary>
    static Game() => SceneManager.sceneLoaded += Build;

    public static void Main()
    {
        // Once Main runs, any Application.Quit ends the process with exit code 0.
        Application.quitting += () => Environment.Exit(0);
        Load("Menu");
        // Load's own frame only builds the menu; this frame runs its Awake and Start.
        Frames(1);
        // clearLoad first resets saved values such as the score, so the run starts fresh;
        // startGame then asks for the Lobby, which loads at the end of the next frame.
        menu.GetComponent<Menu>().clearLoad();
        menu.GetComponent<Menu>().startGame();
        // The first frame loads and builds the Lobby, and the second starts its scripts, so Greg's
        // dialog is typing when the reading loop begins.
        Frames(2);
        while (PlayerPrefs.GetString("gregChat", "false") != "true") Read(greg.GetComponent<GregDialog>().textDisplay, greg.GetComponent<GregDialog>().continueText);
        Touch(startRun, body);
        Frames(2);
        // Level scenes have numeric names and fall to Build's default case; the loop ends once a
        // scene with another name is active.
        while (int.TryParse(SceneManager.GetActiveScene().name, out _))
        {
            // Turning and walking for 10 frames (0.2 s) moves the player; both axes are then set
            // back to 0, as an axis holds its value until it is changed.
            Input.SetAxis("Mouse X", 5);
            Input.SetAxis("Vertical", 1);
            Frames(10);
            Input.SetAxis("Mouse X", 0);
            Input.SetAxis("Vertical", 0);
            // This first touch comes while both enemies live, so it only sets the exit's message,
            // printed next.
            Touch(exit, body);
            Console.WriteLine("  exit: " + exit.GetComponent<NextLevel>().textDisplay.text);
            // Shoot repeats until the enemy's health reaches 0; with health 2 from Enemy, that
            // takes two shots each.
            foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
                while (enemy.GetComponent<EnemyHealth>().health > 0) Shoot(enemy);
            // Two frames pass before the exit is touched again with no enemies left, and two more
            // follow so the next scene is built and started before the loop test.
            Frames(2);
            Touch(exit, body);
            Frames(2);
        }
        Touch(trophyObject, body);
        Frames(2);
        // The gate checks the saved trophies and score against its trophyNeeded of 1 and
        // scoreNeeded of 300; two frames build and start the Boss scene.
        Touch(gate, body);
        Frames(2);
        while (!judge.GetComponent<JudgeDialog>().judgeDone) Read(judge.GetComponent<JudgeDialog>().textDisplay, judge.GetComponent<JudgeDialog>().continueText);
        while (GameObject.FindGameObjectsWithTag("BossBullet").Length == 0) Frames(1);
        // After the judge's dialog, the player takes the first boss bullet, then waits out the
        // boss timer of 5 s (250 frames) until the scene changes.
        Touch(GameObject.FindGameObjectsWithTag("BossBullet")[0], body);
        while (SceneManager.GetActiveScene().name == "Boss") Frames(1);
    }

    /// <summary>
    /// Prints a line and presses Space only once the dialog reports continueText; otherwise it just
    /// lets a frame pass so typing goes on. The key is down for that one frame.
    /// </summary>
    public static void Read(TextMeshProUGUI text, bool complete)
    {
        if (complete)
        {
            Console.WriteLine("  " + text.text);
            Input.PressKey(KeyCode.Space);
        }
        Frames(1);
    }

    public static void Shoot(GameObject enemy)
    {
        // 20 frames (0.4 s) outlast the arm's 0.3 s timeBetweenFiring, so the press fires.
        Frames(20);
        Input.PressMouseButton(0);
        Frames(1);
        // The newest bullet is the last one tagged Bullet, because new objects are appended to the
        // scene list.
        var bullet = GameObject.FindGameObjectsWithTag("Bullet").Last();
        // Both sides get the contact: the enemy receives the bullet's Collider, and the bullet
        // receives the enemy's.
        Touch(enemy, bullet);
        Touch(bullet, enemy);
        Frames(1);
    }

    // Loads the scene at the end of one frame, so its scripts start with the next.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(dt);
    }

    /// <summary>
    /// Calls OnTriggerEnter at once, outside any frame, on each of target's components that has
    /// one. It passes other's first Collider: a Make object's plain Collider, or the body's
    /// CharacterController.
    /// </summary>
    public static void Touch(GameObject target, GameObject other) => target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    static void Build(Scene scene)
    {
        // Prints the saved values as each scene begins, using 0, 3 and 0 for keys that are unset.
        Console.WriteLine($"{scene.name}: score {PlayerPrefs.GetFloat("score", 0)}, health {PlayerPrefs.GetFloat("health", 3)}, trophies {PlayerPrefs.GetFloat("trophy", 0)}");
        // Rig comes first because the level and Boss cases wire body into their scripts; the load
        // destroyed the previous player, so each scene gets a new one.
        if (scene.name != "Menu") Rig();
        switch (scene.name)
        {
            case "Menu":
                menu = Make("Menu");
                menu.AddComponent<Menu>().startScene = "Lobby";
                break;
            case "Lobby":
                greg = Make("Greg", 0, 3);
                var gregDialog = greg.AddComponent<GregDialog>();
                gregDialog.textDisplay = Ui<TextMeshProUGUI>("GregText");
                gregDialog.sentences = new[] { "Hi, I am Greg.", "Clear the levels and bring me trophies." };
                gregDialog.pressSpace = Make("PressSpace");
                // 0.02 equals dt; the tests see one letter added per frame.
                gregDialog.typingSpeed = 0.02f;
                startRun = Make("StartRun", 5, 5);
                var run = startRun.AddComponent<StartRun>();
                run.levelAmount = 3;
                run.level = 1;
                gate = Make("Gate", -5, 5);
                var boss = gate.AddComponent<BossLevel>();
                boss.TrophyText = Ui<TextMeshProUGUI>("TrophyText");
                boss.ScoreText = Ui<TextMeshProUGUI>("ScoreText");
                boss.trophyNeeded = 1;
                // With a saved score of 100, the gate reports 300 − 100 = 200 missing.
                boss.scoreNeeded = 300;
                boss.trophyMessage = "Trophies missing:";
                boss.scoreMessage = "Score missing:";
                boss.timerAmount = 2;
                break;
            case "Trophy":
                trophyObject = Make("Trophy", 0, 5);
                trophyObject.AddComponent<trophy>();
                break;
            case "Boss":
                judge = Make("Judge", 0, 15);
                var judgeDialog = judge.AddComponent<JudgeDialog>();
                judgeDialog.textDisplay = Ui<TextMeshProUGUI>("JudgeText");
                judgeDialog.sentences = new[] { "You stand before the judge.", "Survive!" };
                judgeDialog.pressSpace = Make("PressSpace");
                judgeDialog.typingSpeed = 0.02f;
                var spawner = Make("Spawner").AddComponent<BossEnemy>();
                // Prefab takes the enemy out of the scene, so only the spawner's copies act and
                // are found by tag.
                spawner.bossEnemy = Engine.Prefab(Enemy(0, 0));
                spawner.spawnPointLeft = new Vector3(-8, 0, 10);
                spawner.spawnPointRight = new Vector3(8, 0, 10);
                spawner.timerAmount = 2;
                spawner.timerAmount2 = 3;
                spawner.judge = judge;
                canon = Make("Canon", 0, 12);
                var canonScript = canon.AddComponent<BossCanon>();
                canonScript.player = body;
                canonScript.judge = judge;
                canonScript.bulletSpawnPoint = Child("Muzzle", canon, new Vector3(0, 0, 1)).transform;
                canonScript.bulletPrefab = Engine.Prefab(Make("BossBullet", tag: "BossBullet"));
                canonScript.bulletPrefab.AddComponent<Rigidbody>();
                canonScript.bulletPrefab.AddComponent<BossBullet>().timer = 3;
                canonScript.bulletSpeed = 10;
                canonScript.timeBetweenFiring = 1;
                bossTimer = Make("BossTimer");
                var timer = bossTimer.AddComponent<BossTimer>();
                timer.timerDisplay = Ui<TextMeshProUGUI>("TimerText");
                timer.message = "Survive";
                timer.judge = judge;
                // 5 s is 250 frames at dt.
                timer.timer = 5;
                break;
            case "End":
                door = Make("Door", 0, 5);
                door.AddComponent<SceneTransition>().sceneToLoad = "Lobby";
                break;
            default:
                Enemy(-3, 8);
                Enemy(3, 8);
                exit = Make("Exit", 0, 20);
                var next = exit.AddComponent<NextLevel>();
                // body is the player Rig just made for this scene.
                next.player = body;
                next.message = "Enemies are still here!";
                next.textDisplay = Ui<TextMeshProUGUI>("Message");
                next.timerAmount = 1;
                break;
        }
    }

    static void Rig()
    {
        body = new GameObject("Player") { tag = "Player" };
        var movement = body.AddComponent<PlayerMovement>();
        movement.controller = body.AddComponent<CharacterController>();
        movement.speed = 5;
        movement.groundCheck = Child("GroundCheck", body, new Vector3(0, 0, 0)).transform;
        movement.groundMask = new LayerMask { value = 1 };
        body.AddComponent<PlayerManager>().player = body;
        var bar = body.AddComponent<HealthBar>();
        bar.slider = Ui<Slider>("HealthBar");
        body.AddComponent<PlayerHealth>().healthBar = bar;
        body.AddComponent<AllEnemiesGone>();
        body.AddComponent<ScoreManger>().scoreText = Ui<Text>("ScoreText");
        // Eye height: the camera sits 1.6 above the body's origin.
        cameraObject = Child("Camera", body, new Vector3(0, 1.6f, 0));
        cameraObject.AddComponent<MouseLook>().playerBody = body.transform;
        arm = Child("Arm", cameraObject, new Vector3(0.3f, -0.3f, 0.5f));
        var gun = arm.AddComponent<Arm>();
        gun.bulletSpawnPoint = Child("SpawnPoint", arm, new Vector3(0, 0, 0.5f)).transform;
        gun.bulletPrefab = Engine.Prefab(Make("Bullet", tag: "Bullet"));
        gun.bulletPrefab.AddComponent<Rigidbody>();
        gun.bulletPrefab.AddComponent<Bullet>();
        gun.bulletSpeed = 30;
        gun.timeBetweenFiring = 0.3f;
        gun.canFire = true;
    }

    static GameObject Enemy(float x, float z)
    {
        var enemy = Make("Enemy", x, z, "Enemy");
        enemy.AddComponent<NavMeshAgent>().speed = 2;
        var controller = enemy.AddComponent<EnemyController>();
        controller.defaultTimer = 1;
        var health = enemy.AddComponent<EnemyHealth>();
        health.health = 2;
        health.scoreWorth = 100;
        var animation = enemy.AddComponent<EnemyAnimation>();
        animation.enemycontroller = controller;
        // Controller and animation share one Animator instance.
        animation.animator = controller.animator = enemy.AddComponent<Animator>();
        return enemy;
    }

    static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, 0, z);
        // Every made object gets a Collider so that Touch can hand it over as the other object.
        obj.AddComponent<Collider>();
        return obj;
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // The parent is set before localPosition, so the offset is relative to the parent; the
        // parent setter alone would keep the child at the world origin.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Each UI element is its own unparented object; scripts only write its component.
    /// </summary>
    static T Ui<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
}
