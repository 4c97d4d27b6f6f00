using System;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class CollectionTests
    {
        // Job 9: an offset point is handed to the segment the distance lies on.
        [Fact]
        public void PolylinePointAtOffsetOnSecondSegment()
        {
            Polyline polyline = new Polyline();
            polyline.Add(new Line(new Point3D(0, 0), new Point3D(10, 0)));
            polyline.Add(new Line(new Point3D(10, 0), new Point3D(10, 10)));

            Near.Point(11, 2, polyline.ComputePointAlong(12, 1));
        }

        // Job 10
        [Fact]
        public void MultipointLinePointAtOffsetOnSecondLeg()
        {
            MultipointLine line = new MultipointLine();
            line.Add(new Point3D(0, 0));
            line.Add(new Point3D(3, 0));
            line.Add(new Point3D(3, 4));

            Assert.Equal(7, line.Length, 9);
            Near.Point(5, 2, line.ComputePointAlong(5, 2));
        }

        // Job 12: an area's ends are its first segment's start and its last segment's end.
        [Fact]
        public void AreaStartAndEndPoints()
        {
            Area area = new Area();
            Assert.True(area.IsEmpty);
            area.Add(new Line(new Point3D(0, 0), new Point3D(10, 0)));
            area.Add(new Line(new Point3D(10, 0), new Point3D(10, 10)));

            Assert.False(area.IsEmpty);
            Assert.Equal(GeometryType.Area, area.GeometryType);
            Assert.Equal(new Point3D(0, 0), area.PointStart);
            Assert.Equal(new Point3D(10, 10), area.PointEnd);
        }
    }
}
