using System;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class SegmentTests
    {
        static Clothoid MakeClothoid(double radiusStart, double radiusEnd, bool clockwise = true)
        {
            Clothoid clothoid = new Clothoid();
            clothoid.PointStart = new Point3D(0, 0);
            clothoid.Direction = 0;
            clothoid.RadiusStart = radiusStart;
            clothoid.RadiusEnd = radiusEnd;
            clothoid.Length = 50;
            clothoid.IsClockwise = clockwise;
            clothoid.PointEnd = clothoid.ComputePointAlong(50);
            return clothoid;
        }

        // Job 5: a positive offset lies right of travel, a negative one left.
        [Fact]
        public void LinePointAtOffsetOnEitherSide()
        {
            Line line = new Line(new Point3D(0, 0), new Point3D(10, 0));

            Near.Point(4, -3, line.ComputePointAlong(4, 3));
            Near.Point(4, 3, line.ComputePointAlong(4, -3));
        }

        // Job 6: the turn of the three points, not their angles, sets the direction of an arc across angle 0.
        [Fact]
        public void ArcThroughThreePointsAcrossAngleZero()
        {
            Point3D below = new Point3D(1, -1), middle = new Point3D(Math.Sqrt(2), 0), above = new Point3D(1, 1);

            CircularArc arc = new CircularArc(below, middle, above);
            Assert.False(arc.IsClockwise);
            Assert.Equal(Math.PI / 2 * Math.Sqrt(2), arc.Length, 6);
            Near.Point(Math.Sqrt(2), 0, arc.ComputePointAlong(arc.Length / 2));

            CircularArc reversed = new CircularArc(above, middle, below);
            Assert.True(reversed.IsClockwise);
            Assert.Equal(Math.PI / 2 * Math.Sqrt(2), reversed.Length, 6);
            Near.Point(Math.Sqrt(2), 0, reversed.ComputePointAlong(reversed.Length / 2));
        }

        // Job 7: the curvature runs linearly from the straight start to 1/200.
        [Fact]
        public void ClothoidRadiusAtDistance()
        {
            Clothoid clothoid = MakeClothoid(0, 200);

            Assert.Equal(400, clothoid.CalcRadiusAtDist(25), 6);
            Assert.Equal(200, clothoid.CalcRadiusAtDist(50), 6);
        }

        // Job 7: a point beside the clothoid, to the left of travel.
        [Fact]
        public void ClothoidPointAtNegativeOffsetIsLeftOfTravel()
        {
            Clothoid clothoid = MakeClothoid(0, 200);

            Near.Point(1.0888, 50.0466, clothoid.ComputePointAlong(50, -1));
        }

        // Job 8: the vertical curve's height, direction, offset point, projection and its clamp.
        [Fact]
        public void ParabolaPointDirectionAndProjection()
        {
            Parabola parabola = new Parabola(new Point3D(0, 100), new Point3D(200, 100), -0.02, 0.02);

            Assert.Equal(5000, parabola.Parameter, 9);
            Near.Point(100, 99, parabola.ComputePointAlong(100));
            Assert.Equal(Math.PI / 2, parabola.CalcDirectionAtDist(100), 9);
            Near.Point(100, 98, parabola.ComputePointAlong(100, 1));

            parabola.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(100, 105));
            Near.Point(100, 99, foot);
            Assert.Equal(100, along, 9);
            Assert.Equal(6, offset, 9);

            parabola.ProjectPoint(out foot, out along, out offset, new Point3D(250, 100));
            Near.Point(200, 100, foot);
            Assert.Equal(200, along, 9);
            Assert.Equal(50, offset, 9);
        }
    }
}
