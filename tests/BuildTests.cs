/*
 * Drives the tower-building flow through the scene harness. Each test calls Begin, then works
 * GUIScript and the level's tower interface with clicks, stepped frames and direct calls. It
 * checks the static GUIScript fields (state, energy, selectedTower, towerBought) against objects
 * in the scene. The state values the tests expect follow the flow: 0 idle, 1 a tower type chosen,
 * 2 a bought tower waiting for confirmation, 3 a placed tower selected.
 */
using UnityEngine;
using Xunit;

// the build menu, buying, placing, a placed tower, the start of play, the HUD
public class BuildTests : SceneTest
{
    /// <summary>
    /// Its coordinates are whole, so it already sits on the grid the GridSnapper test expects, and
    /// position checks against it need no rounding.
    /// </summary>
    static readonly Vector3 Spot = new Vector3(-2, 0, 3);

    [Fact]
    public void BuildMenuTogglesDropMeshesAndUnlockedTowerButtons()
    {
        Begin();
        gui.dropBuild();
        Assert.True(gui.menuOut);
        Assert.All(gui.dropMesh, m => Assert.True(m.activeSelf));
        Assert.True(gui.buttons[0].activeSelf);
        Assert.False(gui.buttons[1].activeSelf);

        gui.dropBuild();
        Assert.False(gui.menuOut);
        Assert.All(gui.dropMesh, m => Assert.False(m.activeSelf));
        Assert.False(gui.buttons[0].activeSelf);
    }

    [Fact]
    public void TutorialMenuShowsTheFirstThreeTowers()
    {
        // The flag is set ahead of Begin. With it on, button 2 shows and button 3 stays hidden, so
        // towers 0 to 2 are offered.
        gui.isTutorial = true;
        Begin();
        gui.dropBuild();
        Assert.True(gui.buttons[2].activeSelf);
        Assert.False(gui.buttons[3].activeSelf);
    }

    [Fact]
    public void BuyingSpendsThePriceOrPlaysCannotBuy()
    {
        Begin();
        gui.GetReadyToSpawnTowerOfType(2);
        Assert.Equal(1, GUIScript.state);
        Assert.Equal(2, GUIScript.selectedTower);
        // Energy falls from the 300 that CancelGivesTheFullPriceBack gets back to 150, so tower
        // type 2 costs 150.
        Assert.Equal(150, GUIScript.energy);
        Assert.True(gui.canBuy.isPlaying);

        // not at state 0: nothing
        gui.GetReadyToSpawnTowerOfType(0);
        Assert.Equal(2, GUIScript.selectedTower);
        Assert.Equal(150, GUIScript.energy);

        GUIScript.state = 0;
        // 199 is below the price of type 3, so the buy is refused and both state and energy stay
        // as they were.
        GUIScript.energy = 199;
        gui.GetReadyToSpawnTowerOfType(3);
        Assert.True(gui.cannotBuy.isPlaying);
        Assert.Equal(0, GUIScript.state);
        Assert.Equal(199, GUIScript.energy);
    }

    [Fact]
    public void AClickOnTheFloorMakesTheTowerAndAStillClickMovesIt()
    {
        Begin();
        gui.dropBuild();
        gui.GetReadyToSpawnTowerOfType(1);
        Click(Spot);

        GameObject tower = GUIScript.towerBought;
        Assert.IsType<TowerDiagonal>(tower.GetComponent<CombatTower>());
        Assert.Equal(Spot, tower.transform.position);
        Assert.Equal(7f, tower.GetComponentInChildren<Light>().intensity);
        Assert.Equal(2, GUIScript.state);
        Assert.True(level.towerInterface.confirmPlacementButton.activeSelf);
        Assert.True(level.towerInterface.cancelButton.activeSelf);

        // A second floor click while in state 2 moves the unconfirmed tower; its position is read
        // only after 30 frames have run.
        Click(new Vector3(2, 0, 3));
        Frames(30);
        Assert.Equal(new Vector3(2, 0, 3), tower.transform.position);

        // a click on the floor while the mouse moves does not
        Host.MoveMouse(100, 100);
        Host.Press();
        Frames(30);
        Host.Release();
        Assert.Equal(new Vector3(2, 0, 3), tower.transform.position);
    }

    [Fact]
    public void ConfirmingPlacesTheTowerAndStartsPlay()
    {
        Begin();
        Assert.True(level.startComponents.activeSelf);
        // The checks below describe a confirmed tower: combat state 1, a creation time recorded,
        // snapping on and no Rigidbody left.
        GameObject tower = PlaceTower(0, Spot);

        CombatTower combat = tower.GetComponent<CombatTower>();
        Assert.Equal(1, combat.state);
        Assert.True(combat.creationTime > 0);
        Assert.True(tower.GetComponent<GridSnapper>().enabled);
        // Compared with == rather than Assert.Null, because a destroyed component equals null only
        // through UnityEngine.Object's operator; the reference itself is still set.
        Assert.True(tower.GetComponent<Rigidbody>() == null);
        Assert.False(level.towerInterface.confirmPlacementButton.activeSelf);
        Assert.Equal(0, GUIScript.state);
        Assert.True(GUIScript.hasPlacedATower);

        // the first confirmed tower starts the waves
        Assert.True(gui.gameStarted);
        Assert.False(level.startComponents.activeSelf);
        Assert.True(gui.siren.isPlaying);
        // After 120 frames the spawn manager is expected to hold at least one spawned child.
        Frames(120);
        Assert.True(level.spawnManager.transform.childCount > 0);
    }

    [Fact]
    public void UnlockedFifthAndSixthTowersAreBoughtPlacedAndConfirmed()
    {
        Begin();
        gui.UnlockedTowers[4] = gui.UnlockedTowers[5] = true;
        // 550 is exactly the price of towers 4 and 5 together, since energy ends at 0 once both
        // are confirmed.
        GUIScript.energy = 550;
        gui.dropBuild();
        Assert.True(gui.buttons[5].activeSelf);

        for (int id = 4; id < 6; id++)
        {
            GameObject tower = PlaceTower(id, new Vector3(2 * id, 0, 3));
            Assert.Equal(id, tower.GetComponent<CombatTower>().towerID);
            Assert.Equal(1, tower.GetComponent<CombatTower>().state);
            Assert.Equal(0, GUIScript.state);
        }
        Assert.Equal(0, GUIScript.energy);
    }

    [Fact]
    public void GridSnapperKeepsAPlacedTowerOnTheGrid()
    {
        Begin();
        // After one frame the GridSnapper rounds -2.3 to -2 and 3.4 to 3.
        GameObject tower = PlaceTower(0, new Vector3(-2.3f, 0, 3.4f));
        Frames(1);
        Assert.Equal(new Vector3(-2, 0, 3), tower.transform.position);
    }

    [Fact]
    public void CancelGivesTheFullPriceBack()
    {
        Begin();
        gui.dropBuild();
        gui.GetReadyToSpawnTowerOfType(3);
        Click(Spot);
        GameObject tower = GUIScript.towerBought;
        level.towerInterface.cancelBuild();
        // A frame is stepped so that a deferred destroy has run before the tower is compared with
        // null.
        Frames(1);

        // The full 300 comes back, while selling a placed tower returns only half its price (75 of
        // 150 in the next test).
        Assert.Equal(300, GUIScript.energy);
        Assert.True(tower == null);
        Assert.Equal(0, GUIScript.state);
        Assert.False(gui.gameStarted);
    }

    [Fact]
    public void APlacedTowerIsSelectedRotatedSoldAndDeselected()
    {
        Begin();
        GameObject tower = PlaceTower(2, Spot);
        Assert.Equal(150, GUIScript.energy);
        Frames(20);

        Click(Spot);
        Assert.Equal(3, GUIScript.state);
        Assert.True(level.towerInterface.RotateButton.activeSelf);
        Assert.True(level.towerInterface.SellButton.activeSelf);
        level.towerInterface.rotateTower();
        Assert.Equal(new Vector3(1, 0, 0), tower.transform.forward);
        Assert.Equal(Spot, tower.transform.position);

        // a click elsewhere deselects
        Frames(20);
        Click(new Vector3(5, 0, -5));
        Assert.Equal(0, GUIScript.state);
        Assert.False(level.towerInterface.SellButton.activeSelf);

        Frames(20);
        Click(Spot);
        level.towerInterface.sellTower();
        Frames(1);
        // Selling refunds 75, half of the 150 that type 2 cost.
        Assert.Equal(150 + 75, GUIScript.energy);
        Assert.True(tower == null);
        Assert.Equal(0, GUIScript.state);
    }

    [Fact]
    public void HudShowsEnergyAndEnemiesLeft()
    {
        Begin();
        GUIScript.energy = 1234;
        GUIScript.numberOfDeadEnemies = 3;
        Frames(1);
        Assert.Equal("1234", gui.energyCount.text);
        // Both labels update within one frame of the values changing; with 3 enemies dead, the
        // count reads 5.
        Assert.Equal("5", gui.enemyCount.text);
    }
}
