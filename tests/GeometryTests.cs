// Polygon2D (the debris of a BreakableBox): a box moved to world space and split again and again, largest piece
// first as the box does, keeps its area; every piece is convex and holds its centre; triangles cover it, clockwise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the game's polygon type through reflection. Call, Get and Points reach its methods,
/// properties and indexed corners, and WorldBox makes a unit box that a moved, turned and stretched
/// transform carries into world space. Each test splits boxes with Split, which fills a two-slot
/// array with halves. It then checks the pieces with cross products: where the cut runs, that the
/// area survives repeated splits, that every piece is convex around its centre, and that
/// ToTriangles covers each polygon.
/// </summary>
public class GeometryTests : GameTest
{
    // Polygon2D is internal to the game's assembly: reached as the game's own code reaches it.
    static readonly Type Poly = typeof(GameController).Assembly.GetType("Sytatro.Polygon2D");
    /// <summary>
    /// Static and instance, public and non-public together, so a single lookup finds both the
    /// static Box and instance members such as Split.
    /// </summary>
    const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static object Call(object target, string name, params object[] args)
    {
        return Poly.GetMethod(name, Any).Invoke(target, args);
    }

    static T Get<T>(object poly, string property) { return (T)Poly.GetProperty(property, Any).GetValue(poly); }

    static Vector2[] Points(object poly)
    {
        var at = Poly.GetProperty("Item", Any);
        // Count and the indexer property, named Item by reflection, give the corners in their
        // stored order.
        return Enumerable.Range(0, Get<int>(poly, "Count")).Select(i => (Vector2)at.GetValue(poly, new object[] { i })).ToArray();
    }

    /// <summary>
    /// Twice the signed area of triangle o, a, b: positive for a counter-clockwise turn. For
    /// example, o (0,0), a (1,0), b (0,1) gives 1.
    /// </summary>
    static float Cross(Vector2 o, Vector2 a, Vector2 b) { return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x); }

    static object WorldBox()
    {
        var t = new GameObject("Box").transform;
        t.position = new Vector3(3, 4, 0);
        t.rotation = Quaternion.Euler(0, 0, 30);
        t.localScale = new Vector3(2, 1, 1);
        var box = Call(null, "Box", Vector2.one);
        Call(box, "Transform", t);
        return box;
    }

    [Fact]
    public void TheCutCrossesTheLongestDiagonalThroughTheCentre()
    {
        var box = WorldBox();
        var corners = Points(box);
        var halves = Array.CreateInstance(Poly, 2);
        Call(box, "Split", halves);
        var cut = Points(halves.GetValue(0)).Intersect(Points(halves.GetValue(1))).ToArray();
        Assert.Equal(2, cut.Length);
        // The two corners the halves share are the cut's ends, and a zero dot product puts the cut
        // at right angles to the diagonal from corner 0 to corner 2.
        Assert.Equal(0f, Vector2.Dot(cut[1] - cut[0], corners[2] - corners[0]), 3);
        Assert.Equal(0f, (Get<Vector2>(box, "Center") - (cut[0] + cut[1]) / 2).magnitude, 4);
    }

    [Theory]
    [InlineData(false)]     // a square: the first cut runs through two corners
    [InlineData(true)]      // a 2 x 1 box turned and moved to world space
    public void SplittingKeepsTheAreaInConvexPiecesHoldingTheirCentres(bool world)
    {
        var pieces = new List<object> { world ? WorldBox() : Call(null, "Box", Vector2.one) };
        float area = Get<float>(pieces[0], "Area");
        var halves = Array.CreateInstance(Poly, 2);
        while (pieces.Count < 6)
        {
            var largest = pieces.OrderByDescending(p => Get<float>(p, "Area")).First();
            var before = Points(largest);
            Call(largest, "Split", halves);
            // Split must leave the piece it cuts unchanged.
            Assert.Equal(before, Points(largest));
            pieces.Remove(largest);
            pieces.AddRange(halves.Cast<object>());
        }
        Assert.Equal(area, pieces.Sum(p => Get<float>(p, "Area")), 4);
        foreach (var piece in pieces)
        {
            var pts = Points(piece);
            var c = Get<Vector2>(piece, "Center");
            // With six pieces, each must hold more than a twentieth of the box, so slivers fail.
            Assert.True(Get<float>(piece, "Area") > area / 20);
            var turns = pts.Select((p, i) => Cross(p, pts[(i + 1) % pts.Length], pts[(i + 2) % pts.Length])).ToArray();
            // The tolerance lets a corner lying on a straight edge, with a turn near zero, pass
            // either way.
            Assert.True(turns.All(x => x >= -1e-4f) || turns.All(x => x <= 1e-4f), "a piece is not convex");
            // A centre strictly inside gives one sign for every edge; a centre on an edge adds a
            // zero and fails.
            var sides = pts.Select((p, i) => Math.Sign(Cross(p, pts[(i + 1) % pts.Length], c))).Distinct().ToArray();
            Assert.Single(sides);
        }
    }

    [Fact]
    public void TrianglesAreAClockwiseFanCoveringThePolygon()
    {
        var box = WorldBox();
        var halves = Array.CreateInstance(Poly, 2);
        Call(box, "Split", halves);
        foreach (var poly in new[] { box, halves.GetValue(0), halves.GetValue(1) })
        {
            var tris = (Vector2[])Call(poly, "ToTriangles");
            // A fan over n corners has n - 2 triangles of 3 points, so a 4-corner box gives 6
            // points.
            Assert.Equal(3 * (Get<int>(poly, "Count") - 2), tris.Length);
            float area = 0;
            for (int i = 0; i < tris.Length; i += 3)
            {
                float twice = Cross(tris[i], tris[i + 1], tris[i + 2]);
                Assert.True(twice < 0, "a triangle is not clockwise");
                // Clockwise triangles have a negative cross product, so subtracting half of it
                // adds their area.
                area -= twice / 2;
            }
            Assert.Equal(Get<float>(poly, "Area"), area, 3);
        }
    }
}
