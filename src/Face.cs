using System;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de Face.
    /// </summary>
    public class Face : ICloneable
    {
        #region Members
        /// <summary>
        /// Three vertex numbers of one triangle. TerrainModel builds its edge keys from them, so
        /// the order decides which way a new edge is stored.
        /// </summary>
        int m_Pt1;
        int m_Pt2;
        int m_Pt3;
        #endregion

        #region Accessors
        /// <summary>
        /// Numéro du premier sommet.
        /// </summary>
        public int Pt1
        {
            get { return m_Pt1; }
            set { m_Pt1 = value; }
        }

        /// <summary>
        /// Numéro du second sommet.
        /// </summary>
        public int Pt2
        {
            get { return m_Pt2; }
            set { m_Pt2 = value; }
        }

        /// <summary>
        /// Numéro du troisième sommet.
        /// </summary>
        public int Pt3
        {
            get { return m_Pt3; }
            set { m_Pt3 = value; }
        }
        #endregion

        #region ctors
        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        protected Face()
        {
        }

        /// <summary>
        /// Constructeur par valeurs.
        /// </summary>
        /// <param name="pt1">Premier sommet.</param>
        /// <param name="pt2">Second sommet.</param>
        /// <param name="pt3">Troisième sommet.</param>
        public Face(int pt1, int pt2, int pt3)
        {
            m_Pt1 = pt1;
            m_Pt2 = pt2;
            m_Pt3 = pt3;
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="other">Face à copier.</param>
        public Face(Face other)
        {
            m_Pt1 = other.Pt1;
            m_Pt2 = other.Pt2;
            m_Pt3 = other.Pt3;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copie de la face.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public object Clone()
        {
            // All fields are ints, so the copy shares nothing with the source.
            Face copy = new Face(this);
            return copy;
        }
        #endregion
    }
}
