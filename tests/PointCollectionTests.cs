/*
 * Tests Point3DCollection as a polygon and as a vertex list, and TerrainModel as vertices,
 * triangular faces and an edge table. MakeTerrain and MakePolygon build the fixtures. The Clone
 * checks expect copies to keep order and Ids but hold new instances.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class PointCollectionTests
    {
        /// <summary>
        /// A 10 m square split along its 0-2 diagonal into two faces; each vertex's z equals its
        /// Id.
        /// </summary>
        static TerrainModel MakeTerrain()
        {
            TerrainModel terrain = new TerrainModel();
            double[][] corners = { new double[] { 0, 0 }, new double[] { 10, 0 }, new double[] { 10, 10 }, new double[] { 0, 10 } };
            // Vertices go in from Id 3 down to 0, so the later sort has work to do.
            for (int id = 3; id >= 0; id--)
                terrain.AddVertex(new Vertex(new Point3D(corners[id][0], corners[id][1], id)) { Id = id });
            terrain.AddFace(new Face(0, 1, 2));
            // Two triangles have six edges, but the shared 0-2 edge is one undirected edge, so
            // five remain.
            terrain.AddFace(new Face(2, 0, 3));
            return terrain;
        }

        static Point3DCollection MakePolygon(params double[] coordinates)
        {
            Point3DCollection polygon = new Point3DCollection();
            // Values are read as x, y pairs, so an odd count runs past the array.
            for (int i = 0; i < coordinates.Length; i += 2)
                polygon.Add(new Point3D(coordinates[i], coordinates[i + 1]));
            return polygon;
        }

        // Job 13: the winding number inside a convex and a concave polygon, and outside them.
        [Fact]
        public void PointInsideConvexAndConcavePolygons()
        {
            Point3DCollection square = MakePolygon(0, 0, 10, 0, 10, 10, 0, 10);
            // The corner at (10 ; 5) cuts a notch into the top, so (10 ; 15) is outside while (3 ;
            // 15) beside it is inside.
            Point3DCollection notched = MakePolygon(0, 0, 20, 0, 20, 20, 10, 5, 0, 20);

            Assert.True(square.IsPointIn(new Point3D(5, 5)));
            Assert.False(square.IsPointIn(new Point3D(15, 5)));
            Assert.True(notched.IsPointIn(new Point3D(10, 2)));
            Assert.True(notched.IsPointIn(new Point3D(3, 15)));
            Assert.False(notched.IsPointIn(new Point3D(10, 15)));
            Assert.False(notched.IsPointIn(new Point3D(-1, 25)));
            // Two points enclose nothing, so even a point on their edge counts as outside.
            Assert.False(MakePolygon(0, 0, 10, 0).IsPointIn(new Point3D(5, 0)));
        }

        // Job 13: bounding box, closest point, vertices by Id, copy and XML.
        [Fact]
        public void PointCollectionBoxClosestVertexCopyAndXml()
        {
            Point3DCollection points = MakePolygon(0, 0, 20, 0, 20, 20);
            Point3DCollection vertices = new Point3DCollection();
            // Ids go in out of order, 2, 0, 1, 5, so Id 0 sits at index 1 and Id 5 at index 3; the
            // missing Ids 3 and 4 give null or -1.
            foreach (int id in new[] { 2, 0, 1, 5 })
                vertices.Add(new Vertex(new Point3D(id, id)) { Id = id });

            Assert.Equal(new RectangleD(0, 20, 20, 0), points.BoundRect);
            // (18 ; 25) is nearest (20 ; 20), and the stored instance itself comes back.
            Assert.Same(points[2], points.ClosestPoint(new Point3D(18, 25)));
            Assert.Same(vertices[3], vertices.GetVertex(5));
            Assert.Null(vertices.GetVertex(3));
            Assert.Equal(1, vertices.GetVertexIndex(0));
            Assert.Equal(3, vertices.GetVertexIndex(5));
            Assert.Equal(-1, vertices.GetVertexIndex(4));
            // The copy keeps the order, with Id 1 still at index 2, but holds new vertex objects.
            Point3DCollection copy = (Point3DCollection)vertices.Clone();
            Assert.Equal(2, copy.GetVertexIndex(1));
            Assert.NotSame(vertices[2], copy[2]);

            XmlSerializer serializer = new XmlSerializer(typeof(Point3DCollection));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, points);
            Point3DCollection read = (Point3DCollection)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(new Point3D(20, 20), read[2]);
            // The box must survive the XML round trip.
            Assert.Equal(points.BoundRect, read.BoundRect);
        }

        // Job 14: one edge entry per undirected edge, the box, sorting by Id, emptiness and Clear.
        [Fact]
        public void TerrainModelEdgesSortAndClear()
        {
            TerrainModel terrain = MakeTerrain();

            Assert.False(terrain.IsEmpty);
            Assert.Equal(GeometryType.TerrainModel, terrain.GeometryType);
            Assert.Equal(new RectangleD(0, 10, 10, 0), terrain.BoundRect);
            Assert.Equal(5, terrain.m_LineHash.Count);
            // Both faces list the shared edge as 2 then 0, yet it is stored once under "0-2".
            Assert.True(terrain.m_LineHash.ContainsKey("0-2"));
            Assert.False(terrain.m_LineHash.ContainsKey("2-0"));
            // After sorting, the vertex at each index has that index as its Id.
            terrain.SortVertexCollection();
            for (int id = 0; id < 4; id++)
                Assert.Equal(id, ((Vertex)terrain.VertexCollection[id]).Id);

            // Clear empties the vertices, the edges and the box together.
            terrain.Clear();
            Assert.True(terrain.IsEmpty);
            Assert.Equal(0, terrain.m_LineHash.Count);
            Assert.True(terrain.BoundRect.IsEmpty);
        }

        // Job 14: the copy keeps its vertices' Ids, so it sorts and finds them like the original.
        [Fact]
        public void TerrainModelCopyKeepsVertexIdsAndFaces()
        {
            TerrainModel terrain = MakeTerrain();

            TerrainModel copy = (TerrainModel)terrain.Clone();
            copy.SortVertexCollection();

            Assert.Equal(2, copy.FaceCollection.Count);
            Assert.Equal(5, copy.m_LineHash.Count);
            for (int id = 0; id < 4; id++)
            {
                // The sorted copy finds each Id at the same index; its vertices are new objects
                // but equal in value.
                Assert.Equal(id, copy.VertexCollection.GetVertexIndex(id));
                Assert.NotSame(terrain.VertexCollection.GetVertex(id), copy.VertexCollection.GetVertex(id));
                Assert.Equal(terrain.VertexCollection.GetVertex(id), copy.VertexCollection.GetVertex(id));
            }
        }
    }
}
