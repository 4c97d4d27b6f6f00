using System;
using Xunit;

namespace ZENLARIX.Geometry.Tests
{
    public class PointCollectionTests
    {
        static TerrainModel MakeTerrain()
        {
            TerrainModel terrain = new TerrainModel();
            double[][] corners = { new double[] { 0, 0 }, new double[] { 10, 0 }, new double[] { 10, 10 }, new double[] { 0, 10 } };
            for (int id = 3; id >= 0; id--)
                terrain.AddVertex(new Vertex(new Point3D(corners[id][0], corners[id][1], id)) { Id = id });
            terrain.AddFace(new Face(0, 1, 2));
            terrain.AddFace(new Face(2, 0, 3));
            return terrain;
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
                Assert.Equal(id, copy.VertexCollection.GetVertexIndex(id));
                Assert.NotSame(terrain.VertexCollection.GetVertex(id), copy.VertexCollection.GetVertex(id));
                Assert.Equal(terrain.VertexCollection.GetVertex(id), copy.VertexCollection.GetVertex(id));
            }
        }
    }
}
