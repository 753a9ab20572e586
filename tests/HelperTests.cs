/*
 * Calls the extension helpers for lists, arrays, vectors and transforms directly, with no scene
 * loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void ListHelpersDropNullsAndReadTheLastItem()
    {
        var list = new List<string> { "a", null, null, "b" };
        // CheckEmptyItems returns the number of nulls it removed (2 here) and changes the list in
        // place, keeping a and b in their order.
        Assert.Equal(2, list.CheckEmptyItems());
        Assert.Equal(new[] { "a", "b" }, list);
        Assert.Equal("b", list.LastItem());
        Assert.Contains(list.RandomItem(), list);
    }

    [Fact]
    public void ArrayHelpersPickDistinctItemsWhenFewerAreAsked()
    {
        var items = new[] { 1, 2, 3, 4 };
        // Asking for 3 of 4 items must give 3 distinct values, all taken from the array.
        int[] picks = items.RandomArray(3);
        Assert.Equal(3, new HashSet<int>(picks).Count);
        Assert.All(picks, p => Assert.True(items.Contains(p)));
        // The file has no System.Linq using, so this Contains is the program's own helper, and it
        // gives false for null even in an array of two nulls.
        Assert.False(new string[2].Contains(null));
    }

    [Fact]
    public void VectorHelpersKeepTheNamedComponents()
    {
        var v = new Vector3(1, 2, 3);
        var r = new Vector3(4, 5, 6);
        // XZ with no argument sets y to 0; X, XZ and YZ with an argument keep the named components
        // of v and take the others from r.
        Assert.Equal(new Vector3(1, 0, 3), v.XZ());
        Assert.Equal(new Vector3(1, 5, 6), v.X(r));
        Assert.Equal(new Vector3(1, 5, 3), v.XZ(r));
        Assert.Equal(new Vector3(4, 2, 3), v.YZ(r));
    }

    [Fact]
    public void ChildsListsEveryChild()
    {
        var parent = new GameObject("parent").transform;
        for (int i = 0; i < 3; i++) new GameObject("child" + i).transform.SetParent(parent);
        // Childs lists the children in the order they were parented.
        Assert.Equal(new[] { "child0", "child1", "child2" }, System.Array.ConvertAll(parent.Childs(), c => c.name));
    }
}
