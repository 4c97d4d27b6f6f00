namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de Vertex.
    /// </summary>
    public class Vertex : Point3D
    {

        #region Members

        int m_Id;
        #endregion

        #region Accessors

        /// <summary>
        /// Numéro de sommet.
        /// Son importance est primordiale,
        /// pour permettre le passage du TIN au MNT.
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }  

        #endregion

        /// <summary>
        /// Constructeur de la classe à partir d'un point.
        /// </summary>
        /// <param name="point">Point de base à partir duquel construire le sommet.</param>
        public Vertex(Point3D point) :
            base() 
        {
            // Only the coordinates are copied. Id stays 0 until it is set.
            this.X = point.X;
            this.Y = point.Y;
            this.Z = point.Z;
        }

        /// <summary>
        /// Clône le sommet avec son numéro.
        /// </summary>
        /// <returns>Copie du sommet.</returns>
        public override object Clone()
        {
            Vertex copy = new Vertex(this);
            copy.Id = m_Id;
            return copy;
        }
    }
}
