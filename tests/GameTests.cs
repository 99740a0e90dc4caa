using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Les jeux tournent dans la scène du lecteur; le moteur de remplacement est statique, d'où une seule classe
public class GameTests
{
    readonly StateMachine machine;

    public GameTests()
    {
        // Clear must run before Load, or objects left from an earlier test would stay in the scene
        // and be returned by Find.
        Engine.Clear();
        Random.InitState(1);
        Scene.Load();
        machine = StateMachine.instance;
    }

    Transform GameCamera => machine.GameCamera.GetComponent<StateGame>().cameraGame.transform;

    static GameObject[] Enemies() => GameObject.FindGameObjectsWithTag("Cat").Concat(GameObject.FindGameObjectsWithTag("Pigeon")).ToArray();

    // Du menu à la partie, par les trois pages d'aide
    static void Play()
    {
        // Four Next calls go from the menu through Help1, Help2 and Help3 to the game, states 0 to
        // 4.
        for (int i = 0; i < 4; i++) Scene.Next();
    }

    // Un clic qui vise une position, la caméra du jeu regardant droit devant
    void Shoot(Vector3 target)
    {
        var d = target - GameCamera.position;
        // This inverts ScreenPointToRay for a camera looking along +z: pixel x = 400 + 400 *
        // (dx/dz) / (tan30 * 4/3) = 400 + 300 * dx/dz / tan30. A target straight ahead gives (400,
        // 300). It is only valid while the camera is unrotated.
        Input.Click(400 + 300 * d.x / d.z / 0.57735f, 300 + 300 * d.y / d.z / 0.57735f);
        Engine.Step();
    }

    [Fact]
    public void RoundSpawnsEnemiesAndIsWonPast150Seconds()
    {
        Play();
        // The game camera is expected to sit 1 unit above one of the hero spawn points.
        Assert.Contains(machine.SpawnHeros, s => Vector3.Distance(s.transform.position + new Vector3(0, 1, 0), GameCamera.position) < 0.01f);
        while (Enemies().Length == 0) Engine.Step();
        // Play runs no frames, so Time.time counts frames since load; the extra 0.05 allows for
        // the last 0.02 s frame.
        Assert.InRange(Time.time, 15, 16.05f);
        var enemy = Enemies()[0].transform.position;
        // Only x and z are compared, since the enemy's height need not match the spawn's.
        Assert.Contains(machine.SpawnEnnemy, s => s.transform.position.x == enemy.x && s.transform.position.z == enemy.z);
        var first = Time.time;
        while (Enemies().Length == 1) Engine.Step();
        Assert.InRange(Time.time - first, 3, 7.05f);

        // Setting the time skips the wait; one frame should give WIN and remove every enemy.
        machine.timeInGame = 150;
        Engine.Step();
        Assert.Equal(State.WIN, machine.state);
        Assert.Empty(Enemies());
    }

    [Fact]
    public void HoveringAnEdgeTurnsTheGameCameraWithinItsLimits()
    {
        Play();
        var left = GameObject.Find("LeftSide").GetComponent<CameraRotation>();
        // The handler gets null rather than event data.
        left.OnPointerEnter(null);
        Engine.Wait(0.5f);
        left.OnPointerExit(null);
        var turned = GameCamera.rotation;
        Engine.Wait(0.5f);
        Assert.Equal(turned, GameCamera.rotation);
        // For a pure yaw θ, y = sin(θ/2), so -0.1 to -0.3 is a turn of about 11.5° to 35° to the
        // left.
        Assert.InRange(turned.y, -0.3f, -0.1f);

        left.OnPointerEnter(null);
        Engine.Wait(2);
        // A y between -0.38 and -0.39 is about 45°, where the turn should have stopped.
        Assert.InRange(GameCamera.rotation.y, -0.39f, -0.38f);

        // Vers le bas rien ne tourne tant que la caméra regarde à l'horizontale
        var level = GameCamera.rotation;
        GameObject.Find("DownSide").GetComponent<CameraRotation>().OnPointerEnter(null);
        Engine.Wait(1);
        Assert.Equal(level, GameCamera.rotation);
    }

    [Fact]
    public void AClickShootsABulletAlongTheRayForTwoSeconds()
    {
        Play();
        var canon = GameCamera.GetComponent<ShootBullet>().posCanon.position;
        // Before rotation, (600, 450) gives a ray direction of (0.5 * 0.577 * 4/3, 0.5 * 0.577, 1)
        // = (0.385, 0.289, 1).
        Input.Click(600, 450);
        Engine.Step();
        var bullet = GameObject.FindGameObjectWithTag("Bullet");
        var velocity = bullet.GetComponent<Rigidbody>().velocity;
        Assert.True(Vector3.Distance(Camera.main.ScreenPointToRay(new Vector3(600, 450, 0)).direction, velocity.normalized) < 0.001f);
        // The bullet is expected one physics step, velocity * 0.02, past the canon in the same
        // frame that fires it. Its Rigidbody has no gravity, so the velocity stays unchanged.
        Assert.True(Vector3.Distance(canon + velocity * Time.deltaTime, bullet.transform.position) < 0.001f);
        Engine.Wait(1.9f);
        // The bullet should still exist 1.9 s after the shot and be gone by 2.1 s.
        Assert.True(bullet != null);
        Engine.Wait(0.2f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void ACatStealsANutAndAnotherTakesItBackToTheDenWhenItIsShot()
    {
        Play();
        var player = GameObject.FindGameObjectWithTag("Player").transform.position;
        var thief = Object.Instantiate(machine.CatPrefab, player + new Vector3(0, 0, 3), Quaternion.Euler(0, 45, 0));
        Engine.Wait(1);
        // One child more than the prefab's single Model, with one life lost.
        Assert.Equal(2, thief.transform.childCount);
        Assert.Equal(4, machine.nbHealth);

        var other = Object.Instantiate(machine.CatPrefab, thief.transform.position + new Vector3(2, 0, 1), Quaternion.Euler(0, 45, 0));
        Shoot(thief.transform.position);
        Engine.Wait(0.5f);
        Assert.Equal("CatHit", thief.GetComponent<Ennemy>().audioSource.clip.name);
        // After the shot the thief is back to its model only, and the other cat is expected to
        // hold the nut, with nothing falling.
        Assert.Equal(1, thief.transform.childCount);
        Assert.True(thief != null);
        Engine.Wait(1);
        Assert.True(thief == null);
        Assert.Equal(2, other.transform.childCount);
        Assert.True(machine.fallingNuts == null);
        Assert.Equal(4, machine.nbHealth);

        var den = GameObject.Find("DenEnnemyPosition").transform.position;
        var last = other.transform.position;
        // The 30 s bound stops the loop if the cat never reaches the den, and last keeps the cat's
        // position from the frame before it vanished.
        while (other != null && Time.time < 30)
        {
            last = other.transform.position;
            Engine.Step();
        }
        Assert.True(Vector3.Distance(den, last) < 2);
    }

    [Fact]
    public void TheHpSpriteFollowsTheLives()
    {
        Play();
        var hp = machine.GameCamera.GetComponent<LifePointRender>().healthImage;
        Engine.Step();
        Assert.Equal("HP5", hp.sprite.name);
        machine.nbHealth = 2;
        Engine.Step();
        Assert.Equal("HP2", hp.sprite.name);
    }

    [Fact]
    public void NextShowsEachScreenInTurnAndTheMenuAfterTheScore()
    {
        var screens = new[] { machine.MenuCamera, machine.Help1, machine.Help2, machine.Help3, machine.GameCamera, machine.WinCamera, machine.LoseCamera };
        var cameraGame = GameCamera.gameObject;
        for (int i = 0; i < 5; i++)
        {
            // The screens array is in State order, and exactly one screen should be active at each
            // step.
            Assert.Equal((State)i, machine.state);
            Assert.Equal(screens[i], screens.Single(s => s.activeInHierarchy));
            Assert.Equal(i == 4, cameraGame.activeInHierarchy);
            Assert.Equal(i < 4, machine.MenuCamera.GetComponent<StateMenu>().cameraMenus.activeInHierarchy);
            Scene.Next();
        }
        Assert.Equal(State.GAME, machine.state);

        // Zero lives should show the lose screen after one frame, and Next from there returns to
        // the menu.
        machine.nbHealth = 0;
        Engine.Step();
        Assert.True(machine.LoseCamera.activeInHierarchy);
        Scene.Next();
        Assert.Equal(State.MENU, machine.state);
        Assert.Equal(machine.MenuCamera, screens.Single(s => s.activeInHierarchy));
    }

    [Fact]
    public void ALostRoundScoresItsTimeAloneAndTheNextRoundStartsAfresh()
    {
        Play();
        while (machine.state == State.GAME) Engine.Step();
        Assert.Equal(State.LOSE, machine.state);
        // The score is the round time in hundredths of a second, so 42.37 s gives "Score 4237".
        Assert.Equal("Score " + Mathf.RoundToInt(machine.timeInGame * 100), machine.LoseCamera.GetComponent<Text>().text);

        Scene.Next();
        Play();
        // A new round should start again with 5 lives and zero time.
        Assert.Equal(5, machine.nbHealth);
        Assert.Equal(0f, machine.timeInGame);
        Engine.Step();
        Assert.Equal(State.GAME, machine.state);
    }
}
