using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    /// <summary>
    /// Compares computed points with known values to a tolerance.
    /// </summary>
    static class Near
    {
        public static void Point(double x, double y, Point3D actual, double tolerance = 1e-4)
        {
            Assert.True(System.Math.Abs(actual.X - x) < tolerance && System.Math.Abs(actual.Y - y) < tolerance,
                $"expected ({x} ; {y}), got ({actual})");
        }
    }
}
