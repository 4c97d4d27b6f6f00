/*
 * Tests the composite geometries. Polyline and MultipointLine turn one distance into a position on
 * the right part. SegmentCollection and GeometryCollection keep a bounding box as members come and
 * go, Area reports its ends, and Clone copies deeply. MakePolyline supplies an L-shaped fixture;
 * the other tests build their own objects.
 */
using System;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class CollectionTests
    {
        /// <summary>
        /// 10 m east from the origin, then 5 m north: distances 0 to 10 fall on the first line, 10
        /// to 15 on the second.
        /// </summary>
        static Polyline MakePolyline()
        {
            Polyline polyline = new Polyline();
            polyline.Add(new Line(new Point3D(0, 0), new Point3D(10, 0)));
            polyline.Add(new Line(new Point3D(10, 0), new Point3D(10, 5)));
            return polyline;
        }

        // Job 9: across segments (and at an offset), at the very end, direction, projection over all segments and box.
        [Fact]
        public void PolylinePointsDirectionProjectionAndBox()
        {
            Polyline polyline = MakePolyline();

            // The last argument of these Assert.Equal calls is the count of decimal places
            // compared.
            Assert.Equal(15, polyline.Length, 12);
            Assert.Equal(GeometryType.Polyline, polyline.GeometryType);
            Assert.Equal(new Point3D(10, 5), polyline.PointEnd);
            // Distance 12 lies 2 m into the north-running line, at (10 ; 2); distance 15 is
            // exactly its end.
            Near.Point(10, 2, polyline.ComputePointAlong(12));
            Near.Point(10, 5, polyline.ComputePointAlong(15));
            // A positive offset goes right of travel; heading north, right is east, so 1 m gives
            // (11 ; 2).
            Near.Point(11, 2, polyline.ComputePointAlong(12, 1));
            // Directions are azimuths clockwise from north: the east-running line gives π/2, the
            // end of the northward line gives 0, and past the end the answer is NaN.
            Assert.Equal(Math.PI / 2, polyline.CalcDirectionAtDist(4), 12);
            Assert.Equal(0, polyline.CalcDirectionAtDist(15), 12);
            Assert.True(double.IsNaN(polyline.CalcDirectionAtDist(20)));
            // (12 ; 3) drops onto the second line at (10 ; 3): 10 m of first line plus 3 m gives
            // 13, and the point lies 2 m away.
            polyline.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(12, 3));
            Near.Point(10, 3, foot);
            Assert.Equal((13.0, 2.0), (along, offset));
            // RectangleD takes left, right, top, bottom, so this is x from 0 to 10 and y from 0 to
            // 5.
            Assert.Equal(new RectangleD(0, 10, 5, 0), polyline.BoundRect);
        }

        // Job 9: an empty Polyline, or a distance past its end, answers the default point.
        [Fact]
        public void PolylineWithoutASegmentAnswersTheDefaultPoint()
        {
            Assert.True(new Polyline().PointStart.IsEmpty);
            Assert.True(new Polyline().ComputePointAlong(1, 1).IsEmpty);
            // Distance 16 passes the 15 m end, so the point is empty, as it is for a polyline with
            // no segment.
            Assert.True(MakePolyline().ComputePointAlong(16).IsEmpty);
            Assert.True(double.IsNaN(new Polyline().CalcDirectionAtDist(0)));
        }

        // Job 10: the running length, the point (and offset) and direction at a vertex and at the end, projection.
        [Fact]
        public void MultipointLinePointsDirectionAndProjection()
        {
            // Legs of 3 m east then 4 m north, for a running length of 7.
            MultipointLine line = new MultipointLine();
            line.Add(new Point3D(0, 0));
            line.Add(new Point3D(3, 0));
            line.Add(new Point3D(3, 4));

            Near.Point(3, 0, line.ComputePointAlong(3));
            Near.Point(3, 4, line.ComputePointAlong(7));
            // Distance 5 is 2 m up the north leg at (3 ; 2); 2 m right of northward travel gives
            // (5 ; 2).
            Near.Point(5, 2, line.ComputePointAlong(5, 2));
            // At the vertex the expected direction is 0, the north leg's, not the first leg's π/2.
            Assert.Equal(0, line.CalcDirectionAtDist(3), 12);
            Assert.True(line.ComputePointAlong(-1).IsEmpty);
            // (1 ; -1) falls on the first leg at (1 ; 0), 1 m along and 1 m off.
            line.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(1, -1));
            Near.Point(1, 0, foot);
            Assert.Equal((1.0, 1.0), (along, offset));
            MultipointLine copy = (MultipointLine)line.Clone();
            Assert.Equal(7, copy.Length, 12);
            // Setting IsEmpty drops the copied points, so the new 2 m leg alone makes the length.
            copy.IsEmpty = true;
            copy.Add(new Point3D(0, 0));
            copy.Add(new Point3D(0, 2));
            Assert.Equal(2, copy.Length, 12);
        }

        // Job 11: adding and inserting grow the box, removing keeps it, clearing resets it; the copy is deep.
        [Fact]
        public void SegmentCollectionAddRemoveInsertClear()
        {
            SegmentCollection collection = new SegmentCollection();
            Line first = new Line(new Point3D(0, 0), new Point3D(10, 0));
            collection.Add(first);
            // The cast adds the polyline as one segment member; the copy later still holds it as a
            // Polyline.
            collection.Add((ISegment)MakePolyline());
            SegmentCollection more = new SegmentCollection();
            more.Add(new Line(new Point3D(-5, -5), new Point3D(0, 0)));
            collection.Add(more);

            Assert.Equal(3, collection.Count);
            // The box unites the three members: x from -5 to 10, y from -5 to 5.
            Assert.Equal(new RectangleD(-5, 10, 5, -5), collection.BoundRect);
            // Removing and re-inserting the same line leaves the box unchanged.
            collection.Remove(first);
            collection.Insert(0, first);
            Assert.Same(first, collection[0]);
            Assert.Equal(new RectangleD(-5, 10, 5, -5), collection.BoundRect);
            // Inserting at Count appends, and the new line stretches the box right to 20.
            collection.Insert(collection.Count, new Line(new Point3D(10, 0), new Point3D(20, 0)));
            Assert.Equal(new RectangleD(-5, 20, 5, -5), collection.BoundRect);

            // The deep copy keeps each member's type, holds new instances and has the same box.
            SegmentCollection copy = (SegmentCollection)collection.Clone();
            Assert.IsType<Polyline>(copy[1]);
            Assert.NotSame(first, copy[0]);
            Assert.Equal(collection.BoundRect, copy.BoundRect);

            collection.Clear();
            Assert.Equal(0, collection.Count);
            // Clear resets the box to empty as well as the count.
            Assert.True(collection.BoundRect.IsEmpty);
        }

        // Job 11: a deep copy clones every member as its own type; an insert grows the box.
        [Fact]
        public void GeometryCollectionCloneKeepsEveryMembersType()
        {
            Polyline polyline = new Polyline();
            polyline.Add(new Line(new Point3D(0, 0), new Point3D(10, 0)));
            MultipointLine multipoint = new MultipointLine();
            multipoint.Add(new Point3D(0, 0));
            multipoint.Add(new Point3D(3, 4));
            // Only the ends are set here; the end at (2 ; 50) is what lifts the box's top to 50.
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
                // Each copy must have the original's runtime type and be a separate instance.
                Assert.IsType(collection[i].GetType(), copy[i]);
                Assert.NotSame(collection[i], copy[i]);
            }
            Assert.Equal(5, ((MultipointLine)copy[6]).Length, 9);
            // The polyline's inner line is copied too, not shared.
            Assert.NotSame(polyline[0], ((Polyline)copy[5])[0]);
            collection.Insert(0, new Point3D(-3, 20));
            // Left -3 comes from the inserted point, right 10 from the lines, top 50 from the
            // clothoid, bottom from the parabola. Its parameter is 10 / (0.1 − (−0.1)) = 50, and
            // its low point lies 0.1 × 50 = 5 along, at −0.1 × 5 + 5² / (2 × 50) = −0.25.
            Assert.Equal(new RectangleD(-3, 10, 50, -0.25), collection.BoundRect);
        }

        // Job 12: an area's ends are its first segment's start and its last segment's end; its copy is an Area.
        [Fact]
        public void AreaStartAndEndPoints()
        {
            // A new Area is empty until a segment is added.
            Area area = new Area();
            Assert.True(area.IsEmpty);
            area.Add(new Line(new Point3D(0, 0), new Point3D(10, 0)));
            area.Add(new Line(new Point3D(10, 0), new Point3D(10, 10)));

            Assert.False(area.IsEmpty);
            Assert.Equal(GeometryType.Area, area.GeometryType);
            Assert.Equal(new Point3D(0, 0), area.PointStart);
            Assert.Equal(new Point3D(10, 10), area.PointEnd);
            // The copy keeps its type, end and box but holds its own segments.
            Area copy = (Area)area.Clone();
            Assert.Equal(new Point3D(10, 10), copy.PointEnd);
            Assert.Equal(area.BoundRect, copy.BoundRect);
            Assert.NotSame(area[1], copy[1]);
        }
    }
}
