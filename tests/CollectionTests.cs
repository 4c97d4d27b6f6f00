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

        // Job 11: a deep copy clones every member as its own type.
        [Fact]
        public void GeometryCollectionCloneKeepsEveryMembersType()
        {
            Polyline polyline = new Polyline();
            polyline.Add(new Line(new Point3D(0, 0), new Point3D(10, 0)));
            MultipointLine multipoint = new MultipointLine();
            multipoint.Add(new Point3D(0, 0));
            multipoint.Add(new Point3D(3, 4));
            Clothoid clothoid = new Clothoid();
            clothoid.PointStart = new Point3D(0, 0);
            clothoid.PointEnd = new Point3D(2, 50);
            GeometryCollection collection = new GeometryCollection();
            foreach (IGeometry geometry in new IGeometry[] { new Point3D(1, 1), new Line(new Point3D(0, 0), new Point3D(1, 0)),
                new CircularArc(new Point3D(0, 0), 1, 0, Math.PI / 2), clothoid,
                new Parabola(new Point3D(0, 0), new Point3D(10, 0), -0.1, 0.1), polyline, multipoint })
                collection.Add(geometry);

            GeometryCollection copy = (GeometryCollection)collection.Clone();

            Assert.Equal(collection.Count, copy.Count);
            for (int i = 0; i < collection.Count; i++)
            {
                Assert.IsType(collection[i].GetType(), copy[i]);
                Assert.NotSame(collection[i], copy[i]);
            }
            Assert.Equal(5, ((MultipointLine)copy[6]).Length, 9);
            Assert.NotSame(polyline[0], ((Polyline)copy[5])[0]);
        }

        // Job 12: an area's ends are its first segment's start and its last segment's end; its copy is an Area.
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
            Area copy = (Area)area.Clone();
            Assert.Equal(new Point3D(10, 10), copy.PointEnd);
            Assert.NotSame(area[1], copy[1]);
        }
    }
}
