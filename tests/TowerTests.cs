/*
 * Places each kind of combat tower at one spot beside the tesla tower, with waves turned off, and
 * checks range, shooting, pooling, targeting and slowing against hand-made enemies. Every distance
 * assertion scales from Range, which follows the power formula. Place waits 70 frames so the tower
 * is ready to fire before any enemy appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// towers fight; TowerManager
public class TowerTests : SceneTest
{
    /// <summary>
    /// Spot is √13 ≈ 3.61 from the origin, which gives a range of about 5.55.
    /// </summary>
    static readonly Vector3 Spot = new Vector3(-2, 0, 3);
    // power 10 over the distance to the tesla tower, times the range modifier of 2
    static readonly float Range = 10f / Spot.magnitude * 2;

    /// <summary>
    /// Turns waves off, begins the scene, then buys and places the tower of the given id at Spot.
    /// </summary>
    T Place<T>(int id) where T : CombatTower
    {
        NoWaves();
        Begin();
        T tower = PlaceTower(id, Spot).GetComponent<T>();
        // past the first shot delay and reload window, which count from time 0
        Frames(70);
        return tower;
    }

    Projectile[] Flying()
    {
        // FindObjectsOfType returns only active objects, so shots already put back in the pool are
        // not counted.
        return Object.FindObjectsOfType<Projectile>();
    }

    [Fact]
    public void RangeIsPowerFromTheTeslaDistanceTimesTheModifierAndBonus()
    {
        TowerStraight tower = Place<TowerStraight>(0);
        // Every node sits on a circle around the tower whose radius is the computed range.
        Assert.All(tower.nodes, n => Assert.Equal(Range, Vector3.Distance(n.transform.position, Spot), 3));
        Assert.Equal(Spot.magnitude, tower.distanceBetweenThisAndTeslaTower, 3);

        // An energy bonus of 1 scales the range by 1.5.
        tower.energyBonus = 1;
        Frames(1);
        Assert.All(tower.nodes, n => Assert.Equal(Range * 1.5f, Vector3.Distance(n.transform.position, Spot), 3));
        // The eight nodes are at eight distinct points.
        Assert.Equal(8, tower.nodes.Select(n => n.transform.position).Distinct().Count());
    }

    [Fact]
    public void ARangeModifierInTheLevelSetsTheModifier()
    {
        Level.Make("RangeModifier", null, typeof(RangeModifier)).GetComponent<RangeModifier>().newRange = 3;
        TowerStraight tower = Place<TowerStraight>(0);
        Assert.Equal(3f, tower.rangeModifier);
        // A modifier of 3 instead of 2 gives 10 / d × 3, which is 1.5 times Range.
        Assert.Equal(Range * 1.5f, Vector3.Distance(tower.nodes[0].transform.position, Spot), 2);
    }

    [Fact]
    public void StraightTowerShootsAheadEveryShootDelayAndHitsPayEnergy()
    {
        Place<TowerStraight>(0);
        // The enemy stands 3 units straight ahead in +z, inside the range.
        Enemy enemy = MakeEnemy(Spot + new Vector3(0, 0, 3), 30);
        Frames(3);
        Projectile shot = Flying().Single();
        Assert.Equal(new Vector3(0, 0, 1), shot.direction);
        Assert.Equal(10, shot.damage);

        // The first hit takes 10 of the 30 health and pays energy, and the shot goes back to the
        // pool.
        Frames(15);
        Assert.Equal(20, enemy.health);
        Assert.Equal(255, GUIScript.energy);
        Assert.False(shot.gameObject.activeSelf);

        // Every further 25 frames another shot hits, so three hits kill; the body is destroyed one
        // frame later and counted.
        Frames(25);
        Assert.Equal(10, enemy.health);
        Frames(25);
        Assert.True(enemy.isDead);
        Frames(1);
        Assert.True(enemy == null);
        Assert.Equal(1, GUIScript.numberOfDeadEnemies);
    }

    [Fact]
    public void ShotsGoBackToThePoolPastTheirRange()
    {
        TowerStraight tower = Place<TowerStraight>(0);
        Enemy behind = MakeEnemy(Spot - new Vector3(0, 0, 3), 30);
        Frames(3);
        Projectile shot = Flying().Single();
        // A long shoot delay stops further shots, so the shot already in flight can be followed.
        tower.shootDeley = 100;
        Frames(30);
        Assert.False(shot.gameObject.activeSelf);
        // The shot flew forward, away from the enemy behind, and was put away only after passing
        // the range.
        Assert.True(Vector3.Distance(shot.transform.position, Spot) > Range);
        Assert.Equal(30, behind.health);
    }

    [Fact]
    public void AnEmptyPoolMeansNoShot()
    {
        // With nothing in the pool, the tower never has a shot to fire.
        level.pool.pooledAmount = 0;
        Place<TowerStraight>(0);
        Enemy enemy = MakeEnemy(Spot + new Vector3(0, 0, 3), 30);
        Frames(50);
        Assert.Equal(30, enemy.health);
    }

    [Fact]
    public void DiagonalTowerFiresFourDiagonalShots()
    {
        Place<TowerDiagonal>(1);
        Enemy enemy = MakeEnemy(Spot + new Vector3(2, 0, 2), 100);
        Frames(3);
        Projectile[] shots = Flying();
        Assert.Equal(4, shots.Length);
        // cos 45° ≈ 0.707 is each component of a unit diagonal.
        float d = Mathf.Cos(45 * Mathf.Deg2Rad);
        Assert.Contains(shots, s => s.direction == new Vector3(d, 0, d));
        Assert.Contains(shots, s => s.direction == new Vector3(-d, 0, -d));
        Assert.Contains(shots, s => s.direction == new Vector3(-d, 0, d));
        Frames(20);
        // Only the (d, 0, d) shot crosses the enemy at (2, 0, 2), so the enemy loses a single hit
        // of 10.
        Assert.Equal(90, enemy.health);
    }

    [Fact]
    public void TrackingTowerShootsTheWeakestEnemyInRange()
    {
        TowerTracking tower = Place<TowerTracking>(2);
        // Restarting the shot timer makes the first shot wait until all three enemies exist.
        tower.timeOfLastShot = Time.time;
        // enemies are told apart by the time they started, so they start a frame apart
        Enemy strong = MakeEnemy(Spot + new Vector3(0, 0, 3), 50);
        Frames(1);
        Enemy weak = MakeEnemy(Spot + new Vector3(3, 0, 0), 20);
        Frames(1);
        // This enemy stands just outside the range, so it is not a target even though it is the
        // weakest.
        Enemy outside = MakeEnemy(Spot + new Vector3(-Range - 1, 0, 0), 5);
        Frames(40);
        Assert.Equal(10, weak.health);
        Assert.Equal(50, strong.health);
        Assert.Equal(5, outside.health);
    }

    [Fact]
    public void SlowTowerHalvesSpeedInRangeAndGivesItBackOutside()
    {
        Place<TowerSlow>(3);
        // The enemy has speed 10 and slow speed 5, and stands one unit ahead on a path heading
        // away in +z.
        Enemy enemy = MakeEnemy(Spot + new Vector3(0, 0, 1), 30, 10);
        Frames(3);
        Assert.Equal(5f, enemy.moveSpeed);
        Assert.True(enemy.goingSlow);
        Frames(100);
        // Once it has walked past the range, it has its full speed back.
        Assert.True(Vector3.Distance(enemy.transform.position, Spot) > Range);
        Assert.Equal(10f, enemy.moveSpeed);
        Assert.False(enemy.goingSlow);
    }

    [Fact]
    public void TowerManagerListsTheTowersAndEnemiesPresentAtStart()
    {
        NoWaves();
        GameObject tower = Object.Instantiate(level.towers[1]);
        Enemy enemy = MakeEnemy(new Vector3(5, 0, 5), 10);
        TowerManager manager = Level.Make("TowerManager", null, typeof(TowerManager)).GetComponent<TowerManager>();
        Begin();
        // Only objects present when the scene began are listed.
        Assert.Equal(new Tower[] { tower.GetComponent<TowerDiagonal>() }, manager.allTowers);
        Assert.Equal(new[] { enemy }, manager.allEnemies);

        // A tower placed later is not added to the list.
        PlaceTower(0, Spot);
        Assert.Single(manager.allTowers);
    }
}
