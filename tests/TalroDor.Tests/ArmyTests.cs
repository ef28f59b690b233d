/*
 * Checks how NLArmy reads an army text: a header of t and d before the colon, then entries split
 * by semicolons, such as wolf@gate=4. A + shares one count among several types at random, and a >
 * or < sign moves a count up or down.
 */
using System.Linq;
using SELSATIX.Army;
using Xunit;

public class ArmyTests
{
    [Fact]
    public void ArmyTextGivesHeaderNodesAndSplitCounts()
    {
        // The header sets Time to 1.5 and Duration to 20. The entry orc+goblin=10 becomes two
        // nodes whose counts add up to 10.
        var army = new NLArmy("t=1.5;d=20:wolf@gate=4;orc+goblin=10");
        Assert.Equal(1.5f, army.Time);
        Assert.Equal(20f, army.Duration);
        Assert.Equal(3, army.Nodes.Count);
        Assert.Equal("wolf@gate=4", army.Nodes[0].ToString());
        Assert.Equal(new[] { "orc", "goblin" }, army.Nodes.Skip(1).Select(n => n.Who));
        Assert.Equal(10, army.Nodes[1].Count + army.Nodes[2].Count);
        Assert.All(army.Nodes, n => Assert.True(n.Count >= 0));
        // The share is drawn: over 100 armies the first type's count cannot stay the same.
        Assert.True(Enumerable.Range(0, 100).Select(_ => new NLArmy("orc+goblin=10").Nodes[0].Count).Distinct().Count() > 1);
    }

    [Theory]
    [InlineData("x>100", 100, 120)]
    [InlineData("x<100", 80, 100)]
    public void SignsRaiseOrLowerTheCountByUpToAFifth(string text, int min, int max)
    {
        int[] counts = Enumerable.Range(0, 100).Select(_ => new NLArmy(text).Nodes.Single().Count).ToArray();
        Assert.All(counts, c => Assert.InRange(c, min, max));
        Assert.Contains(counts, c => c != 100);   // each of 100 draws keeps 100 with a chance of 1 in 20 at most
    }

    [Fact]
    public void EntriesWithoutCountOrTypeAreSkipped()
    {
        // Entries with no type, an empty count or a count that is not a number are dropped, so
        // only c=2 is left.
        var army = new NLArmy("=5;a=;b=x;c=2");
        Assert.Equal("c=2", army.Nodes.Single().ToString());
    }
}
