/*
 * Builds a tutorial canvas around a TutorialRunner before the scene starts, wiring up its buttons,
 * panels, arrows and targets. The test then walks every step, from the welcome text to the start
 * of the waves. Steps advance either through nextStep or through the game actions the tutorial
 * waits for: opening the build menu, and buying and confirming towers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the tutorial
public class TutorialTests : SceneTest
{
    TutorialRunner runner;

    public TutorialTests()
    {
        // Marks the GUI as being in tutorial mode before the scene begins.
        gui.isTutorial = true;
        GameObject canvas = Level.Make("TutorialCanvas", null, typeof(TutorialRunner));
        runner = canvas.GetComponent<TutorialRunner>();
        runner.canvas = canvas;
        runner.myButton = Level.Make("Continue", canvas, typeof(Button));
        runner.buttonText = Level.Make("Text", canvas, typeof(Text)).GetComponent<Text>();
        // The first three build buttons are the ones the tutorial enables in turn.
        runner.allButtons = gui.buttons.Take(3).Select(b => b.GetComponent<Button>()).ToArray();
        runner.BuildButton = Level.Make("Build", canvas, typeof(Button)).GetComponent<Button>();
        runner.verticalScroll = Level.Make("Scroll", canvas, typeof(Scrollbar)).GetComponent<Scrollbar>();
        runner.myStartMenu = Level.Make("StartMenu", canvas);
        runner.myTutorial = new[] { Level.Make("Intro", canvas), Level.Make("Grass", canvas) };
        runner.arrows = Enumerable.Range(0, 6).Select(i => Level.Make("Arrow", canvas, typeof(RectTransform))).ToArray();
        runner.targets = Enumerable.Range(0, 6).Select(i => Level.Make("Target", canvas, typeof(RectTransform), typeof(Button)).GetComponent<Button>()).ToArray();
        // Each target gets a size of 100×40, half of the 200×80 later asserted for the first
        // arrow.
        foreach (Button target in runner.targets)
        {
            ((RectTransform)target.transform).sizeDelta = new Vector2(100, 40);
        }
    }

    void Next(int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            // Several steps are taken before a single frame lets the runner react.
            runner.nextStep();
        }
        Frames(1);
    }

    void BuyAndPlace(int id, Vector3 spot)
    {
        // Buys, clicks and confirms without touching the build menu.
        gui.GetReadyToSpawnTowerOfType(id);
        Click(spot);
        level.towerInterface.ConfirmTowerPlacement();
        Frames(1);
    }

    [Fact]
    public void StepsFollowThePlayerToTheStartOfTheGame()
    {
        Begin();
        Assert.Equal("Welcome To Tesla Tower Defense!", runner.buttonText.text);
        Assert.False(level.spawnManager.gameObject.activeSelf);
        Assert.False(runner.BuildButton.interactable);
        // Going back from step 0 keeps the step at 0.
        runner.GoBack();
        Assert.Equal(0, TutorialRunner.tutorialStep);

        Next(2);
        Assert.True(runner.BuildButton.interactable);
        Assert.True(runner.arrows[0].activeSelf);
        Assert.Equal(new Vector2(200, 80), runner.arrows[0].GetComponent<RectTransform>().sizeDelta);
        // Opening the build menu moves step 2 on to 3 by itself.
        gui.dropBuild();
        Frames(1);
        Assert.Equal(3, TutorialRunner.tutorialStep);
        runner.verticalScroll.value = 0;
        // Going back also resets the scroll to its top value of 1.
        runner.GoBack();
        Assert.Equal(2, TutorialRunner.tutorialStep);
        Assert.Equal(1f, runner.verticalScroll.value);
        Frames(1);

        Next(2);
        Assert.Equal(5, TutorialRunner.tutorialStep);
        // At step 5 only the first tower button is enabled.
        Assert.Equal(new[] { true, false, false }, runner.allButtons.Select(b => b.interactable));
        gui.GetReadyToSpawnTowerOfType(0);
        Click(new Vector3(-2, 0, 3));
        // Clicking the floor moves to step 6 and shows the second panel before the placement is
        // confirmed.
        Assert.Equal(6, TutorialRunner.tutorialStep);
        Assert.True(runner.myTutorial[1].activeSelf);
        level.towerInterface.ConfirmTowerPlacement();
        Frames(1);
        Assert.Equal(7, TutorialRunner.tutorialStep);
        // Waves have not started by step 7.
        Assert.False(gui.gameStarted && level.spawnManager.gameObject.activeSelf);

        BuyAndPlace(1, new Vector3(3, 0, 3));
        Assert.Equal(8, TutorialRunner.tutorialStep);
        Next(1);
        BuyAndPlace(2, new Vector3(3, 0, -3));
        // Step 8 needs a nextStep, and the third tower then takes the tutorial from step 9 to 10.
        Assert.Equal(10, TutorialRunner.tutorialStep);

        Next(3);
        Assert.All(runner.allButtons, b => Assert.True(b.interactable));
        // Three more steps end the tutorial: every button is enabled, the spawner is on, the start
        // components are hidden and the runner is destroyed.
        Assert.True(level.spawnManager.gameObject.activeSelf);
        Assert.False(level.startComponents.activeSelf);
        Assert.True(runner == null);
        // Three seconds later, enemies have spawned.
        Frames(150);
        Assert.True(level.spawnManager.transform.childCount > 0);
    }
}
