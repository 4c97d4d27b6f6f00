/*
 * Tests the basic types: Point3D distances, azimuths, arithmetic, text, XML and mirroring; Vector
 * products, angles and rotation; MyMath angle ranges, conversions and comparisons; and RectangleD
 * union and containment. The expected values show Point3D azimuths running clockwise from north,
 * while Vector angles run counterclockwise from the x axis.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class PointTests
    {
        // Job 1: distances, azimuths, the point at an azimuth and distance, arithmetic and text.
        [Fact]
        public void PointDistanceAzimuthArithmeticAndText()
        {
            Point3D origin = new Point3D(0, 0, 0);
            Point3D point = new Point3D(3, 4, 12);

            // With true the distance is in plan, 5 from the 3-4-5 triangle; with false z counts
            // too, √(9 + 16 + 144) = 13.
            Assert.Equal(5, origin.ClosestDistance(point, true), 12);
            Assert.Equal(13, origin.ClosestDistance(point, false), 12);
            // (1 ; -1) lies south-east, 3π/4 clockwise from north; (-2 ; 0) lies west, 3π/2.
            Assert.Equal(3 * Math.PI / 4, origin.AzimutTo(new Point3D(1, -1)), 12);
            Assert.Equal(3 * Math.PI / 2, origin.AzimutTo(new Point3D(-2, 0)), 12);
            // Azimuth π/2 points east, so 5 m from (1 ; 1) reaches (6 ; 1).
            Near.Point(6, 1, new Point3D(1, 1).ComputePoint(Math.PI / 2, 5));
            Assert.Equal(new Point3D(4, 6, 15), origin + point + new Point3D(1, 2, 3));
            // (3, 4, 12) × 2 / 4 = (1.5, 2, 6).
            Assert.Equal(new Point3D(1.5, 2, 6), (point - origin) * 2 / 4);
            // The text is X then Y, each to four decimals in the current culture, with no z.
            Assert.Equal($"{1.5:F4} ; {2:F4}", new Point3D(1.5, 2).ToString());
            Assert.True(new Point3D().IsEmpty);
        }

        // Job 1: the XML text is "Y X [Z]", and it reads back to the same point.
        [Fact]
        public void PointXmlRoundTrip()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Point3D));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, new Point3D(10, 20, 5));

            // The XML order is Y, X, Z, so the point (10, 20, 5) is written 20 10 5.
            Assert.Contains(">20 10 5<", writer.ToString());
            Point3D read = (Point3D)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(new Point3D(10, 20, 5), read);
        }

        // Job 1: the mirror image across an axis through the origin, a vertical one included.
        [Fact]
        public void SymmetricMirrorsAcrossTheAxis()
        {
            // Across y = x, (1 ; 0) maps to (0 ; 1); across the vertical axis x changes sign, so
            // (1 ; 2) maps to (-1 ; 2).
            Near.Point(0, 1, new Point3D(1, 0).Symmetric(new Vector(1, 1)));
            Near.Point(-1, 2, new Point3D(1, 2).Symmetric(new Vector(0, 1)));
        }

        // Job 2
        [Fact]
        public void VectorProductsAnglesAndRotation()
        {
            // From (1 ; 1) to (4 ; 5) gives (3, 4): norm 5, unit vector (0.6, 0.8).
            Vector vector = new Vector(new Point3D(1, 1), new Point3D(4, 5));

            Assert.Equal(5, vector.Norm(), 12);
            Assert.Equal(0, new Vector(1, 0).DotProduct(new Vector(0, 1)), 12);
            Assert.True(new Vector(0, 0, 1) == new Vector(1, 0).CrossProduct(new Vector(0, 1)));
            // (2·1 − 3·1, 3·1·2 − 1·1... ) reduces to (2 − 3, 6 − 1, 1 − 4) = (−1, 5, −3).
            Assert.Equal(new Vector(-1, 5, -3), Vector.CrossProduct(new Vector(1, 2, 3), new Vector(2, 1, 1)));
            // (0, −1) lies 3π/2 counterclockwise from the x axis; turning from (0, 1) to (1, 0) is
            // clockwise, so the signed angle is −π/2.
            Assert.Equal(3 * Math.PI / 2, new Vector(0, -1).Angle(), 12);
            Assert.Equal(-Math.PI / 2, new Vector(0, 1).AngleTo(new Vector(1, 0)), 12);
            Vector unit = vector.GetUnitVector();
            Assert.Equal(0.6, unit.X, 12);
            Assert.Equal(0.8, unit.Y, 12);
            // Rotation is counterclockwise: (2, 0) turned by π/2 becomes (0, 2).
            Vector rotated = new Vector(2, 0).Rotate(Math.PI / 2);
            Assert.Equal(0, rotated.X, 12);
            Assert.Equal(2, rotated.Y, 12);
            Vector tilted = new Vector(1, 0, 1).Rotate(Math.PI / 2);
            Assert.Equal(0, tilted.X, 12);
            Assert.Equal(1, tilted.Y, 12);
            Vector polar = new Vector();
            // A length of 2 at angle π points along negative x.
            polar.SetPolar(2, Math.PI);
            Assert.Equal(-2, polar.X, 12);
            Assert.True(new Vector(1, 2, 3) + new Vector(1, 1, 1) - new Vector(0, 1, 2) == new Vector(2, 2, 2));
            // (2, 2, 2) / 2 is (1, 1, 1), so a differing z alone makes the vectors unequal.
            Assert.True(new Vector(2, 2, 2) / 2 != new Vector(1, 1, 2));
            Assert.True(new Vector(1, 2) == new Vector(1, 2));
            Assert.False(new Vector(1, 2) != new Vector(1, 2));
            Assert.Equal(new Vector(1, 2), new Vector(1, 2));
        }

        // Job 3: angle ranges that wrap through 0, their complement, and sweeps.
        [Fact]
        public void AngleRangesAcrossZero()
        {
            // The range 6.0 to 0.5 wraps through 0, so 0.1 and 6.1 are inside and 3.0 outside;
            // true as the last argument tests the complement.
            Assert.True(MyMath.IsAngleBetween(0.1, 6.0, 0.5, false));
            Assert.True(MyMath.IsAngleBetween(6.1, 6.0, 0.5, false));
            Assert.False(MyMath.IsAngleBetween(3.0, 6.0, 0.5, false));
            Assert.True(MyMath.IsAngleBetween(3.0, 6.0, 0.5, true));
            Assert.False(MyMath.IsAngleBetween(0.1, 6.0, 0.5, true));
            Assert.True(MyMath.IsAngleBetween(1.0, 0.5, 2.0, false));
            // From 6.0 forward to 1.0 passes 0: 1.0 + 2π − 6.0 ≈ 1.283.
            Assert.Equal(1.0 + 2 * Math.PI - 6.0, MyMath.AngleDiference(6.0, 1.0), 12);
            Assert.Equal(1.5, MyMath.AngleDiference(0.5, 2.0), 12);
            Assert.Equal(0, MyMath.AngleDiference(2.0, 2.0), 12);
            Assert.Equal(3 * Math.PI / 2, MyMath.AngleFrom0To2Pi(-Math.PI / 2), 12);
            // The test expects π to map to 3π/2, which matches π/2 − π = −π/2 wrapped into 0 to
            // 2π.
            Assert.Equal(3 * Math.PI / 2, MyMath.SwitchMathSurveyAngle(Math.PI), 12);
        }

        // Job 3: unit conversions, tolerances, ranges and swaps.
        [Fact]
        public void ConversionsTolerancesAndSwaps()
        {
            // 200 grads make a half turn, π.
            Assert.Equal(180, MyMath.RadToDeg(Math.PI), 9);
            Assert.Equal(Math.PI, MyMath.GraToRad(200), 12);
            Assert.Equal(1, MyMath.FootToMeters(MyMath.MetersToFoot(1)), 12);
            // NaN counts as equal to NaN; a 1e-9 difference fails at the default tolerance, while
            // at three decimals 0.0004 passes and 0.0006 fails.
            Assert.True(MyMath.Equal(double.NaN, double.NaN));
            Assert.False(MyMath.Equal(1, 1 + 1E-9));
            Assert.True(MyMath.Equal(1, 1.0004, 3));
            Assert.False(MyMath.Equal(1, 1.0006, 3));
            // BetWeen gives -1 below the range, 0 inside including the upper bound, and 1 above.
            Assert.Equal(-1, MyMath.BetWeen(0, 1, 10));
            Assert.Equal(0, MyMath.BetWeen(10, 1, 10));
            Assert.Equal(1, MyMath.BetWeen(11, 1, 10));
            int low = 5, high = 2;
            // SwapIfGreater puts the smaller value first; Swap then exchanges them regardless.
            MyMath.SwapIfGreater(ref low, ref high);
            Assert.Equal((2, 5), (low, high));
            MyMath.Swap(ref low, ref high);
            Assert.Equal((5, 2), (low, high));
        }

        // Job 4: a union ignores empty rectangles, and Contains is strict.
        [Fact]
        public void RectangleUnionAndStrictContains()
        {
            Assert.True(RectangleD.Empty.IsEmpty);
            // Empty rectangles drop out of the union. Taking left, right, top, bottom, (0, 10, 5,
            // 0) and (-2, 4, 8, 1) unite to (-2, 10, 8, 0), which is 12 wide and 8 high.
            RectangleD box = RectangleD.Empty + new RectangleD(0, 10, 5, 0) + RectangleD.Empty + new RectangleD(-2, 4, 8, 1);

            Assert.Equal(new RectangleD(-2, 10, 8, 0), box);
            Assert.Equal(12, box.Width);
            Assert.Equal(8, box.Height);
            Assert.Equal("[X=-2 Y=0 Width=12 Height=8]", box.ToString());
            Assert.True(box.Contains(new Point3D(0, 4)));
            // Contains is strict: (10 ; 4) on the right edge and (0 ; 9) above the top are both
            // outside.
            Assert.False(box.Contains(new Point3D(10, 4)));
            Assert.False(box.Contains(new Point3D(0, 9)));
        }
    }
}
