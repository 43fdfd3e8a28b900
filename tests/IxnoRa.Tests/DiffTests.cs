/*
 * Tests Diff.Compare on character arrays, flattening the result into strings so a whole alignment
 * can be compared at once. One test checks the default alignment, the other how
 * XContinuousIfYContinuous changes it.
 */
using System.Linq;
using IxnoRa.Utilities;
using Xunit;

namespace IxnoRa.Tests
{
    public class DiffTests
    {
        private static string[] Nodes(DiffResult<char, char> result)
        {
            // Each node becomes "=" for a match or "!" otherwise, then its X run, "/" and its Y
            // run. For example, an unmatched "x" with nothing in Y gives "!x/".
            return result.Select(node => (node.IsMatch ? "=" : "!") + new string(node.X.ToArray()) + "/" + new string(node.Y.ToArray())).ToArray();
        }

        [Fact]
        public void CompareFindsTheLongestAlignment()
        {
            Assert.Equal(new[] { "=a/a", "!x/", "=bc/bc", "!/d" }, Nodes(Diff.Compare("axbc".ToCharArray(), "abcd".ToCharArray())));
        }

        [Fact]
        public void XContinuousIfYContinuousRefusesASkipInXAlongAStepInY()
        {
            char[] x = "a_b".ToCharArray();
            char[] y = "ab".ToCharArray();

            Assert.Equal(new[] { "=a/a", "!_/", "=b/b" }, Nodes(Diff.Compare(x, y)));
            // With the option, skipping "_" in x while y moves on from a to b is refused, so "_b"
            // and "b" form one mismatched node.
            Assert.Equal(new[] { "=a/a", "!_b/b" }, Nodes(Diff.Compare(x, y, DiffOptions.XContinuousIfYContinuous)));
        }
    }
}
