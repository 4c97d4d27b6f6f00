using System;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class PointTests
    {
        // Job 1: the mirror image across an axis through the origin.
        [Fact]
        public void SymmetricMirrorsAcrossTheAxis()
        {
            Near.Point(0, 1, new Point3D(1, 0).Symmetric(new Vector(1, 1)));
        }
    }
}
