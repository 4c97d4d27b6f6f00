using System;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de LineDict.
    /// </summary>
    public struct LineDict : ICloneable
    {
        #region Members
        /// <summary>
        /// Identifiant du point de début de la ligne.
        /// </summary>
        int m_BegLine;
        /// <summary>
        /// Identifiant du point de fin de la ligne.
        /// </summary>
        int m_EndLine;
        #endregion

        #region Accessors

        /// <summary>
        /// Identifiant du point de début de la ligne.
        /// </summary>
        public int BegLine
        {
            get { return m_BegLine; }
            set { m_BegLine = value; }
        }

        /// <summary>
        /// Identifiant du point de fin de la ligne.
        /// </summary>
        public int EndLine
        {
            get { return m_EndLine; }
            set { m_EndLine = value; }
        }
        #endregion

        #region ctors

        /// <summary>
        /// Constructeur par valeurs.
        /// </summary>
        /// <param name="iBegLine">Identifiant du point de début de la ligne.</param>
        /// <param name="iEndLine">Identifiant du point de fin de la ligne.</param>
        public LineDict(int iBegLine, int iEndLine)
        {
            // The begin/end order follows the face that first produced this edge. TerrainModel
            // keeps one entry per undirected edge, so the reverse direction is never stored.
            m_BegLine = iBegLine;
            m_EndLine = iEndLine;
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="other">Ligne à copier.</param>
        public LineDict(LineDict other)
        {
            m_BegLine = other.BegLine;
            m_EndLine = other.EndLine;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clône la classe.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public object Clone()
        {
            // A struct is already copied on assignment. Clone returns that copy boxed as object.
            LineDict copy = new LineDict(this);
            return copy;
        }
        #endregion
    }
}
