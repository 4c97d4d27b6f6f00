/*
 * Tests Line, CircularArc, Clothoid and Parabola on the shared segment operations: point at a
 * distance and offset, direction, projection to foot, distance and offset, box and Clone. When
 * computing points, positive offsets lie right of travel. Projection reports the offset as a
 * distance, so points on either side come back positive. MakeClothoid builds a 50 m spiral heading
 * north from the origin.
 */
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
            // The end point is computed last, from the curve once every other property is set, so
            // it lies on the curve.
            clothoid.PointEnd = clothoid.ComputePointAlong(50);
            return clothoid;
        }

        // Job 5: point along, projection inside and past an end, side of a point.
        [Fact]
        public void LinePointProjectionAndSide()
        {
            Line line = new Line(new Point3D(0, 0), new Point3D(10, 0));

            // An east-running line has azimuth π/2 all along.
            Assert.Equal(Math.PI / 2, line.CalcDirectionAtDist(3), 12);
            Near.Point(4, 0, line.ComputePointAlong(4));
            // (4 ; 3) lies left of travel, yet the expected offset is +3.
            line.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(4, 3));
            Near.Point(4, 0, foot);
            Assert.Equal((4.0, 3.0), (along, offset));
            // (13 ; 4) lies past the end, so the foot stops at (10 ; 0), at distance 10. The
            // offset is the 5 m to that end, from the 3-4-5 triangle.
            line.ProjectPoint(out foot, out along, out offset, new Point3D(13, 4));
            Near.Point(10, 0, foot);
            Assert.Equal((10.0, 5.0), (along, offset));
            // PointPosition gives -1 left of travel, 1 right, and 0 on the line's extension even
            // beyond its end.
            Assert.Equal(-1, line.PointPosition(new Point3D(5, 1)));
            Assert.Equal(1, line.PointPosition(new Point3D(5, -1)));
            Assert.Equal(0, line.PointPosition(new Point3D(20, 0)));

            Line copy = (Line)line.Clone();
            // Swapping the copy's ends leaves the original untouched.
            copy.SwapPoints();
            Assert.Equal(new Point3D(10, 0), copy.PointStart);
            Assert.Equal(new Point3D(0, 0), line.PointStart);
        }

        // Job 5: a positive offset lies right of travel, a negative one left.
        [Fact]
        public void LinePointAtOffsetOnEitherSide()
        {
            Line line = new Line(new Point3D(0, 0), new Point3D(10, 0));

            // Right of eastward travel is south, so offset 3 lands at y = -3 and offset -3 at y =
            // 3.
            Near.Point(4, -3, line.ComputePointAlong(4, 3));
            Near.Point(4, 3, line.ComputePointAlong(4, -3));
        }

        // Job 6: an arc from its centre, radius and angles; its point, direction, projection and box.
        [Fact]
        public void ArcFromCentrePointDirectionProjectionAndBox()
        {
            // The expected points show this arc starting at (10 ; 0) and running counterclockwise
            // through (0 ; 10) to (-10 ; 0). That is half of a 10 m circle, 10π long.
            CircularArc arc = new CircularArc(new Point3D(0, 0), 10, 0, Math.PI);

            Assert.Equal(10 * Math.PI, arc.Length, 9);
            Assert.Equal(Math.PI, arc.AngleCentral, 12);
            Assert.Equal(0, arc.AzimuthStart, 12);
            Assert.Equal(Math.PI, arc.AzimuthEnd, 12);
            Near.Point(0, 10, arc.ComputePointAlong(5 * Math.PI));
            // At the top, offset -2 is left of westward travel, toward the centre, giving (0 ; 8).
            Near.Point(0, 8, arc.ComputePointAlong(5 * Math.PI, -2));
            Assert.Equal(3 * Math.PI / 2, arc.CalcDirectionAtDist(5 * Math.PI), 9);
            arc.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(20, 20));
            // (20 ; 20) projects radially onto the 45° point. The distance along is 10 × π/4 =
            // 2.5π, and the offset √800 − 10 is the distance from the centre less the radius.
            Near.Point(Math.Sqrt(50), Math.Sqrt(50), foot);
            Assert.Equal(2.5 * Math.PI, along, 9);
            Assert.Equal(Math.Sqrt(800) - 10, offset, 9);
            // (12 ; -3) lies before the start, so the projection stops at the start, distance 0.
            arc.ProjectPoint(out foot, out along, out offset, new Point3D(12, -3));
            Near.Point(10, 0, foot);
            Assert.Equal(0, along, 9);
            arc.IsEmpty = false;
            // The box spans the upper half circle, x from -10 to 10 and y from 0 to 10.
            Assert.Equal(new RectangleD(-10, 10, 10, 0), arc.BoundRect);
            CircularArc copy = (CircularArc)arc.Clone();
            Assert.Equal(arc.Length, copy.Length, 12);
            // The copy's centre is its own; changing it leaves the original at 0.
            copy.Center.X = 5;
            Assert.Equal(0, arc.Center.X);
        }

        // Job 6: from start, end and bulge; from start, end, centre and direction; the errors.
        [Fact]
        public void ArcFromBulgeAndFromCentreWithErrors()
        {
            // A bulge of 1 is tan(θ/4) for θ = π, a half circle. On the 2 m chord that means
            // radius 1 and length π, and counterclockwise travel dips to (1 ; -1).
            CircularArc half = new CircularArc(new Point3D(0, 0), new Point3D(2, 0), 1);
            Assert.False(half.IsClockwise);
            Assert.Equal(1, half.Radius, 12);
            Assert.Equal(Math.PI, half.Length, 9);
            Near.Point(1, -1, half.ComputePointAlong(Math.PI / 2));
            Assert.Equal(new RectangleD(0, 2, 0, -1), half.BoundRect);

            // A clockwise quarter of radius 10 from east to south of the origin: 5π long, midpoint
            // (√50 ; -√50), heading south (π) at the start.
            CircularArc quarter = new CircularArc(new Point3D(10, 0), new Point3D(0, -10), new Point3D(0, 0), true);
            Assert.Equal(5 * Math.PI, quarter.Length, 9);
            Near.Point(Math.Sqrt(50), -Math.Sqrt(50), quarter.ComputePointAlong(2.5 * Math.PI));
            Assert.Equal(Math.PI, quarter.CalcDirectionAtDist(0), 9);

            // Three collinear points define no circle. Ends at 10 and 11 from the centre fit no
            // arc, and Assert.Throws expects exactly Exception there.
            Assert.Throws<ArgumentException>(() => new CircularArc(new Point3D(0, 0), new Point3D(1, 1), new Point3D(2, 2)));
            Assert.Throws<Exception>(() => new CircularArc(new Point3D(10, 0), new Point3D(0, 11), new Point3D(0, 0), false));
        }

        // Job 6: the turn of the three points, not their angles, sets the direction of an arc across angle 0.
        [Fact]
        public void ArcThroughThreePointsAcrossAngleZero()
        {
            // All three lie on a circle of radius √2 around the origin, spanning -45° to 45°
            // across the x axis, so the arc is a quarter, √2·π/2 long.
            Point3D below = new Point3D(1, -1), middle = new Point3D(Math.Sqrt(2), 0), above = new Point3D(1, 1);

            CircularArc arc = new CircularArc(below, middle, above);
            // Below, middle, above turns left, so the arc runs counterclockwise; given in reverse
            // it runs clockwise. Both midpoints land on (√2 ; 0).
            Assert.False(arc.IsClockwise);
            Assert.Equal(Math.PI / 2 * Math.Sqrt(2), arc.Length, 6);
            Near.Point(Math.Sqrt(2), 0, arc.ComputePointAlong(arc.Length / 2));

            CircularArc reversed = new CircularArc(above, middle, below);
            Assert.True(reversed.IsClockwise);
            Assert.Equal(Math.PI / 2 * Math.Sqrt(2), reversed.Length, 6);
            Near.Point(Math.Sqrt(2), 0, reversed.ComputePointAlong(reversed.Length / 2));
        }

        // Job 7: the end points and directions of the four radius cases, turning either way.
        [Theory]
        [InlineData(0, 200, true, 2.0810, 49.9219, 0.125)]
        [InlineData(200, 0, true, 4.1592, 49.7919, 0.125)]
        [InlineData(400, 200, true, 4.1554, 49.7530, 0.1875)]
        [InlineData(200, 400, true, 5.1916, 49.6556, 0.1875)]
        [InlineData(0, 200, false, -2.0810, 49.9219, -0.125)]
        [InlineData(-400, -200, true, 4.1554, 49.7530, 0.1875)]
        public void ClothoidEndPointAndDirection(double radiusStart, double radiusEnd, bool clockwise, double x, double y, double direction)
        {
            // The end direction is the length times the mean curvature: 50 × (1/200) / 2 = 0.125
            // rad, and 50 × (1/400 + 1/200) / 2 = 0.1875 rad. Here a radius of 0 stands for a
            // straight end, and the sign of the radii changes nothing. Only IsClockwise turns the
            // curve to the other side.
            Clothoid clothoid = MakeClothoid(radiusStart, radiusEnd, clockwise);

            Near.Point(x, y, clothoid.PointEnd);
            // AngleFrom0To2Pi wraps the counterclockwise case's -0.125 into the 0 to 2π range the
            // direction is compared in.
            Assert.Equal(MyMath.AngleFrom0To2Pi(direction), clothoid.CalcDirectionAtDist(50), 9);
        }

        // Job 7: a point beside the curve projects back to its distance and offset, in every radius case.
        [Theory]
        [InlineData(0, 200)]
        [InlineData(200, 0)]
        [InlineData(400, 200)]
        [InlineData(200, 400)]
        [InlineData(-200, 0)]
        public void ClothoidProjectsAPointBesideIt(double radiusStart, double radiusEnd)
        {
            // The point lies 2 m left of the curve at 30 m; projecting it must give back 30 and 2
            // in every radius case.
            Clothoid clothoid = (Clothoid)MakeClothoid(radiusStart, radiusEnd).Clone();

            clothoid.ProjectPoint(out Point3D foot, out double along, out double offset, clothoid.ComputePointAlong(30, -2));
            Assert.Equal(30, along, 4);
            Assert.Equal(2, offset, 4);
            Near.Point(clothoid.ComputePointAlong(30).X, clothoid.ComputePointAlong(30).Y, foot);
            // (0 ; -5) lies straight behind the start, so the projection stops there, at distance
            // exactly 0 with offset 5.
            clothoid.ProjectPoint(out foot, out along, out offset, new Point3D(0, -5));
            Assert.Equal(0, along);
            Assert.Equal(5, offset, 9);
        }

        // Job 7: the parameter from the radii and length, and the unit clothoid's coordinates.
        [Fact]
        public void ClothoidParameterAndFresnelCoordinates()
        {
            // A straight start (infinite radius) into 200 over 50 gives √(200 × 50) = 100. For
            // -400 and 200 the sign drops out: 50 / (1/200 − 1/400) = 20000.
            Assert.Equal(100, Clothoid.CalcParameter(double.PositiveInfinity, 200, 50), 9);
            Assert.Equal(Math.Sqrt(20000), Clothoid.CalcParameter(-400, 200, 50), 9);
            // The unit-clothoid coordinates at angle 0.125, scaled by the parameter 100, give the
            // 0 → 200 case's end point (2.0810 ; 49.9219), with across on x and along on y.
            Clothoid.CalcClothCoord(0.125, out double along, out double across);
            Near.Point(0.499219, 0.020810, new Point3D(along, across), 1e-6);
            // The unit-clothoid projection's offset is the plan distance to its foot, and the foot
            // lies on the curve at angle distance² / 2.
            Clothoid.ProjectPointA1(out Point3D foot, out double distance, out double offset, new Point3D(0.3, 0.1));
            Assert.Equal(foot.ClosestDistance(new Point3D(0.3, 0.1), true), offset, 9);
            Clothoid.CalcClothCoord(distance * distance / 2, out along, out across);
            Near.Point(along, across, foot, 1e-9);
        }

        // Job 7: the curvature runs linearly from the straight start to 1/200.
        [Fact]
        public void ClothoidRadiusAtDistance()
        {
            Clothoid clothoid = MakeClothoid(0, 200);

            // Curvature grows linearly from 0 to 1/200 over 50 m, so halfway it is 1/400, a radius
            // of 400.
            Assert.Equal(400, clothoid.CalcRadiusAtDist(25), 6);
            Assert.Equal(200, clothoid.CalcRadiusAtDist(50), 6);
        }

        // Job 7: a point beside the clothoid, to the left of travel.
        [Fact]
        public void ClothoidPointAtNegativeOffsetIsLeftOfTravel()
        {
            Clothoid clothoid = MakeClothoid(0, 200);

            // At the end the heading is 0.125 rad east of north. One metre left of it is (2.0810 −
            // cos 0.125 ; 49.9219 + sin 0.125) = (1.0888 ; 50.0466).
            Near.Point(1.0888, 50.0466, clothoid.ComputePointAlong(50, -1));
        }

        // Job 8: the vertical curve's height, box down to its low point, direction, offset point, projection and its clamp.
        [Fact]
        public void ParabolaPointDirectionAndProjection()
        {
            // The parameter is the length over the grade change, 200 / 0.04 = 5000. The low point
            // is 0.02 × 5000 = 100 along, at 100 − 0.02 × 100 + 100² / 10000 = 99.
            Parabola parabola = new Parabola(new Point3D(0, 100), new Point3D(200, 100), -0.02, 0.02);

            Assert.Equal(5000, parabola.Parameter, 9);
            Assert.Equal(99, parabola.BoundRect.Bottom, 9);
            Near.Point(100, 99, parabola.ComputePointAlong(100));
            // At the low point the curve is flat and heads east, so offset 1 to the right goes
            // down to (100 ; 98).
            Assert.Equal(Math.PI / 2, parabola.CalcDirectionAtDist(100), 9);
            Near.Point(100, 98, parabola.ComputePointAlong(100, 1));

            // (100 ; 105) drops straight onto the low point, 6 above it.
            parabola.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(100, 105));
            Near.Point(100, 99, foot);
            Assert.Equal(100, along, 9);
            Assert.Equal(6, offset, 9);

            // (250 ; 100) lies past the end, so the foot stops at (200 ; 100), 50 away.
            parabola.ProjectPoint(out foot, out along, out offset, new Point3D(250, 100));
            Near.Point(200, 100, foot);
            Assert.Equal(200, along, 9);
            Assert.Equal(50, offset, 9);
        }
    }
}
