/*
 * Checks MathHelpers: 200 integer draws over 0 to 1 hit both ends, 200 float draws stay inside
 * their bounds, and Percent(20, 6) returns 30.
 */
using System.Linq;
using IxradexFramework.Helpers;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void RandomNumbersIncludeBothEndsAndPercentIsThePartOfTheTotal()
    {
        int[] draws = Enumerable.Range(0, 200).Select(_ => MathHelpers.GetRandomNumber(0, 1)).ToArray();
        Assert.Contains(0, draws);
        Assert.Contains(1, draws);
        Assert.All(Enumerable.Range(0, 200).Select(_ => MathHelpers.GetRandomNumber(3.33f, 83.83f)), f => Assert.InRange(f, 3.33f, 83.83f));
        Assert.Equal(30f, MathHelpers.Percent(20f, 6f));
    }
}
