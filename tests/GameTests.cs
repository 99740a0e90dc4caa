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
        Engine.Clear();
        Random.InitState(1);
        Scene.Load();
        machine = StateMachine.instance;
    }

    Transform GameCamera => machine.GameCamera.GetComponent<StateGame>().cameraGame.transform;

    static GameObject[] Enemies() => GameObject.FindGameObjectsWithTag("Cat").Concat(GameObject.FindGameObjectsWithTag("Pigeon")).ToArray();

    static void Wait(float seconds)
    {
        for (int frame = Mathf.RoundToInt(seconds / Time.deltaTime); frame > 0; frame--) Engine.Step();
    }

    // Du menu à la partie, par les trois pages d'aide
    static void Play()
    {
        for (int i = 0; i < 4; i++) Scene.Next();
    }

    // Un clic qui vise une position, la caméra du jeu regardant droit devant
    void Shoot(Vector3 target)
    {
        var d = target - GameCamera.position;
        Input.Click(400 + 300 * d.x / d.z / 0.57735f, 300 + 300 * d.y / d.z / 0.57735f);
        Engine.Step();
    }

    [Fact]
    public void NextShowsEachScreenInTurnAndTheMenuAfterTheScore()
    {
        var screens = new[] { machine.MenuCamera, machine.Help1, machine.Help2, machine.Help3, machine.GameCamera, machine.WinCamera, machine.LoseCamera };
        var cameraGame = GameCamera.gameObject;
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal((State)i, machine.state);
            Assert.Equal(screens[i], screens.Single(s => s.activeInHierarchy));
            Assert.Equal(i == 4, cameraGame.activeInHierarchy);
            Assert.Equal(i < 4, machine.MenuCamera.GetComponent<StateMenu>().cameraMenus.activeInHierarchy);
            Scene.Next();
        }
        Assert.Equal(State.GAME, machine.state);

        machine.nbHealth = 0;
        Engine.Step();
        Assert.True(machine.LoseCamera.activeInHierarchy);
        Scene.Next();
        Assert.Equal(State.MENU, machine.state);
        Assert.Equal(machine.MenuCamera, screens.Single(s => s.activeInHierarchy));
    }
}
