using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor's scene holds, built in code: the state machine and its screens, the two
/// cameras, the spawns, the den and the prefabs. Art and sound are named blank placeholders.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        // La state machine d'abord : les autres scripts la lisent dans leur Awake
        var machine = new GameObject("StateMachine").AddComponent<StateMachine>();
        machine.nbrSpawEnnemy = 2;
        machine.nbrSpawHeros = 2;

        // Les deux caméras, celle du jeu porte le canon et l'écureuil
        var cameraMenus = Make("Menus Camera", "MainCamera");
        cameraMenus.AddComponent<Camera>();
        var cameraGame = Make("Game Camera", "MainCamera", null, new Vector3(0, 1.5f, 0));
        cameraGame.AddComponent<Camera>();
        var shoot = cameraGame.AddComponent<ShootBullet>();
        shoot.posCanon = Make("Canon", null, cameraGame, new Vector3(0, 1.2f, 0.5f)).transform;
        shoot.audioCanon = cameraGame.AddComponent<AudioSource>();
        Make("Squirrel", "Player", cameraGame, new Vector3(0, 1, 0));

        // Les prefabs, inactifs donc hors de la scène
        var bullet = Make("Bullet", "Bullet");
        Body(bullet, 0.2f);
        shoot.ballPrefab = machine.BallPrefab = bullet;
        var catHit = new AudioClip { name = "CatHit" };
        var pigeonHit = new AudioClip { name = "PigeonHit" };
        machine.CatPrefab = Enemy("Cat", catHit, pigeonHit);
        machine.PigeonPrefab = Enemy("Pigeon", catHit, pigeonHit);
        machine.NutPrefab = Make("Nut", "Nuts");
        machine.NutPrefab.AddComponent<Rigidbody>().isKinematic = true;

        // Les écrans
        machine.MenuCamera = Make("MenuCamera");
        var menu = machine.MenuCamera.AddComponent<StateMenu>();
        menu.cameraMenus = cameraMenus;
        menu.cameraGame = cameraGame;
        GameObject Help(string name)
        {
            var help = Make(name);
            var script = help.AddComponent<StateHelp>();
            script.cameraMenus = cameraMenus;
            script.cameraGame = cameraGame;
            return help;
        }
        machine.Help1 = Help("Help1");
        machine.Help2 = Help("Help2");
        machine.Help3 = Help("Help3");
        machine.GameCamera = Make("GameCamera");
        var game = machine.GameCamera.AddComponent<StateGame>();
        game.cameraGame = cameraGame;
        game.cameraMenus = cameraMenus;
        var life = machine.GameCamera.AddComponent<LifePointRender>();
        life.healthImage = Make("HP", null, machine.GameCamera).AddComponent<Image>();
        life.sprite0 = new Sprite { name = "HP0" };
        life.sprite1 = new Sprite { name = "HP1" };
        life.sprite2 = new Sprite { name = "HP2" };
        life.sprite3 = new Sprite { name = "HP3" };
        life.sprite4 = new Sprite { name = "HP4" };
        life.sprite5 = new Sprite { name = "HP5" };
        foreach (var side in new[] { "LeftSide", "RightSide", "UpSide", "DownSide" })
            Make(side, null, machine.GameCamera).AddComponent<CameraRotation>().myCamera = cameraGame.GetComponent<Camera>();
        GameObject Score(string name)
        {
            var score = Make(name);
            score.AddComponent<StateScore>().textScore = score.AddComponent<Text>();
            return score;
        }
        machine.WinCamera = Score("WinCamera");
        machine.LoseCamera = Score("LoseCamera");

        // Les points d'apparition devant le joueur, qui regarde vers +z, et la maison des ennemis derrière
        for (int i = 0; i < 2; i++)
        {
            Make("Spawn", "Spawn", null, new Vector3(8 * i - 4, 0, 20)).SetActive(true);
            Make("SpawnHeros", "SpawnHeros", null, new Vector3(2 * i - 1, 0, 0)).SetActive(true);
        }
        var den = Make("DenEnnemyPosition", "Den", null, new Vector3(0, 0.5f, 30));
        den.AddComponent<SphereCollider>().radius = 1;
        den.SetActive(true);

        // Seul le menu est affiché au chargement
        machine.MenuCamera.SetActive(true);
    }

    // Le bouton Suivant des écrans
    public static void Next() => StateMachine.instance.Help1.GetComponent<StateHelp>().NextSlide();

    // Un objet à la racine reste inactif tant que la scène le remplit; la position est dans le monde
    static GameObject Make(string name, string tag = null, GameObject parent = null, Vector3 position = default)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent == null) go.SetActive(false);
        go.transform.position = position;
        go.transform.parent = parent?.transform;
        return go;
    }

    static void Body(GameObject go, float radius)
    {
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<SphereCollider>().radius = radius;
    }

    // Un ennemi n'a qu'un enfant, son modèle
    static GameObject Enemy(string tag, AudioClip catHit, AudioClip pigeonHit)
    {
        var enemy = Make(tag, tag);
        Body(enemy, 0.5f);
        Make("Model", null, enemy);
        var script = enemy.AddComponent<Ennemy>();
        script.audioCatHit = catHit;
        script.audioPigeonHit = pigeonHit;
        script.audioSource = enemy.AddComponent<AudioSource>();
        return enemy;
    }
}
