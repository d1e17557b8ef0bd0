/*
 * Builds a 16-unit-long Obstacle wall across the line from start to finish in an empty scene. The
 * path must end within 3 of the finish, swing past |z| > 8 to get round the wall, and keep every
 * node clear of Obstacle colliders within 3. When an 8-by-8 box covers the finish, and then the
 * start, the result must be the start node alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PathfinderTests
{
    [Fact]
    public void PathGoesAroundAnObstacleOrGivesTheStartAloneWhenWalledInOrOut()
    {
        StatsTests.EmptyScene();
        GameObject wall = new GameObject("wall") { tag = "Obstacle" };
        wall.AddComponent<BoxCollider>().size = new Vector3(2, 2, 16);
        Vector3 start = new Vector3(-10, 0, 0);
        Vector3 finish = new Vector3(10, 0, 0);

        List<Pathfinder.Node> path = new Pathfinder().FindPath(start, finish, 2, 3);
        Assert.True((path.Last().Coordinates - finish).magnitude < 3);
        Assert.Contains(path, n => System.Math.Abs(n.Coordinates.z) > 8);
        Assert.DoesNotContain(path, n => Physics.OverlapSphere(n.Coordinates, 3).Any(c => c.tag == "Obstacle"));

        wall.transform.position = finish;
        wall.GetComponent<BoxCollider>().size = new Vector3(8, 2, 8);
        path = new Pathfinder().FindPath(start, finish, 2, 3);
        Assert.Equal(start, Assert.Single(path).Coordinates);

        wall.transform.position = start;
        path = new Pathfinder().FindPath(start, finish, 2, 3);
        Assert.Equal(start, Assert.Single(path).Coordinates);
    }
}
