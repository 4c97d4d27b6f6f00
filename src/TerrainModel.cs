using System;
using System.Collections;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de Trianglules.
    /// </summary>
    public class TerrainModel : IGeometry, ICloneable
    {
        #region Member

        Point3DCollection           m_VertexCollection;
        FaceCollection              m_FaceCollection; 
        /// <summary>
        /// Maps keys of the form "a-b", built from vertex numbers, to LineDict values, with one
        /// entry per undirected edge.
        /// </summary>
        public Hashtable             m_LineHash;
        RectangleD                  m_BoundRect;

        /// <summary>
        /// Classe de tri d'une collection de sommets selon leur identifiant.
        /// </summary>
        private class VertexSorter : IComparer
        {
		    #region IComparer Members

            /// <summary>
            /// Compare deux sommets selon leur identifiant.
            /// </summary>
            /// <param name="x">Premier sommet.</param>
            /// <param name="y">Second sommet.</param>
            /// <returns>Résultat de la comparaison des identifiants.</returns>
            public int Compare(object x, object y)
            {
                // Casts to Vertex, so sorting throws InvalidCastException if the list holds a
                // plain Point3D.
                Vertex v1 = (Vertex)x;
                IComparable n1 = v1.Id;

                Vertex v2 = (Vertex)y;
                IComparable n2 = v2.Id;

			    return n1.CompareTo(n2);
		    }

		    #endregion
	    }
        #endregion

        #region Accessors
        /// <summary>
        /// Collection de sommets contenus dans le triangule.
        /// </summary>
        public Point3DCollection VertexCollection
        {
            get { return m_VertexCollection; }
        }

        public FaceCollection FaceCollection
        {
            get { return m_FaceCollection; }
            set { m_FaceCollection = value; }
        }

        /// <summary>
        /// Renvoie si le TIN est vide.
        /// </summary>
        public bool IsEmpty
        {
            get 
            {
                // Only faces count. A model holding vertices but no faces reports empty.
                return (m_FaceCollection.Count > 0 ? false : true);
            }

            set
            {
                // On remet les membres de la classe à zéro dans ce cas.
                if ( value == true)
                {
                    // Setting true resets faces, vertices and the box, but unlike Clear() it keeps
                    // the edge table. Setting false does nothing.
                    m_FaceCollection.Clear();
                    m_VertexCollection.Clear();
                    m_BoundRect.Left = double.MaxValue;
                    m_BoundRect.Right = double.MinValue;
                    m_BoundRect.Top = double.MinValue;
                    m_BoundRect.Bottom = double.MaxValue;
                }
            }
        }

        /// <summary>
        /// Type de géométrie réel.
        /// </summary>
        public GeometryType GeometryType
        {
            get { return GeometryType.TerrainModel; }
        }

        /// <summary>
        /// Renvoie le rectangle englobant.
        /// </summary>
        public RectangleD BoundRect
        {
            get { return m_BoundRect; }
        }
        #endregion

        #region ctors
        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public TerrainModel()
        {
            m_VertexCollection = new Point3DCollection();
            m_FaceCollection = new FaceCollection();
            // 1000 is only the starting capacity; the table grows as needed.
            m_LineHash = new System.Collections.Hashtable(1000);

            // The box starts inverted (Left above Right, Bottom above Top), so any real coordinate
            // is smaller or larger. It stays inverted until a vertex is added.
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;  
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        public TerrainModel(TerrainModel other)
        {
            // The vertex list is copied through Point3DCollection.Clone, which clones each point
            // as its own type, so the vertices keep the Ids that the copied faces name.
            m_VertexCollection = (Point3DCollection)other.VertexCollection.Clone();
            m_FaceCollection = (FaceCollection)other.FaceCollection.Clone();
            m_LineHash = (Hashtable)other.m_LineHash.Clone();
            m_BoundRect = other.BoundRect;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Trie la collection de sommets.
        /// </summary>
        public void SortVertexCollection()
        {
            IComparer myComparer = new VertexSorter();
            // Sorts the raw ArrayList, bypassing CollectionBase hooks. GetVertexIndex's walk
            // relies on this ascending-Id order.
            VertexCollection.InnerList.Sort(myComparer);
        }

        /// <summary>
        /// Ajoute un sommet au TIN.
        /// </summary>
        /// <param name="vertex">Sommet à rajouter.</param>
        public void AddVertex(Point3D vertex)
        {
            VertexCollection.Add(vertex);
            // The collection grows its own box inside Add. The model's box is grown separately
            // here.
            m_BoundRect += vertex.BoundRect;
        }

        /// <summary>
        /// Ajoute une facette au TIN.
        /// </summary>
        /// <param name="face">Facette à rajouter.</param>
        public void AddFace(Face face)
        {
            FaceCollection.Add(face);

            LineDict line;
            string sKey, sInvKey;

            // Both orientations are checked so that an edge shared by two faces is stored once.
            // Example: after face (3,7,9), face (7,3,12) finds "3-7" and adds no "7-3".
            sKey = face.Pt1 + "-" + face.Pt2;
            sInvKey = face.Pt2 + "-" + face.Pt1;

            line = new LineDict( face.Pt1, face.Pt2 );

            if ( !m_LineHash.ContainsKey(sKey) && !m_LineHash.ContainsKey(sInvKey))
                m_LineHash.Add(sKey , line);

            sKey = face.Pt1 + "-" + face.Pt3 ;
            sInvKey = face.Pt3 + "-" + face.Pt1;

            line = new LineDict( face.Pt1, face.Pt3);

            if ( !m_LineHash.ContainsKey(sKey) && !m_LineHash.ContainsKey(sInvKey))
                m_LineHash.Add(sKey,line);

            sKey = face.Pt2 + "-" + face.Pt3 + "";
            sInvKey = face.Pt3 + "-" + face.Pt2;

            line = new LineDict( face.Pt2, face.Pt3);

            if ( !m_LineHash.ContainsKey(sKey) && !m_LineHash.ContainsKey(sInvKey))
                m_LineHash.Add(sKey,line);
        }

        /// <summary>
        /// Supprime toutes les entitées du TIN.
        /// </summary>
        public void Clear()
        {
            m_VertexCollection.Clear();
            m_FaceCollection.Clear();
            // Unlike IsEmpty = true, this also empties the edge table.
            m_LineHash.Clear();

            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }

        /// <summary>
        /// Clône la classe.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public object Clone()
        {
            TerrainModel copy = new TerrainModel(this);

            return copy;
        }
        #endregion
    }
}
