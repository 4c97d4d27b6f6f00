using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Classe représentant un point 3D.
    /// </summary>
    [Serializable]
    public class Point3D : IGeometry, ICloneable
    {
        #region Members

        /// <summary>
        /// Coordonnée X du point.
        /// </summary>
        double m_X;
        /// <summary>
        /// Coordonnée Y du point.
        /// </summary>
        double m_Y;
        /// <summary>
        /// Coordonnée Z du point.
        /// </summary>
        double m_Z;

        #endregion

        #region Accessors
        /// <summary>
        /// Coordonnée X du point.
        /// </summary>
        [XmlIgnore()]
        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        /// <summary>
        /// Coordonnée Y du point.
        /// </summary>
        [XmlIgnore()]
        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        /// <summary>
        /// Coordonnée Z du point.
        /// </summary>
        [XmlIgnore()]
        public double Z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        /// <summary>
        /// Renvoie si le point est considéré 2D ou non.
        /// </summary>
        public bool Is2D
        {
            // Z set to NaN is what marks a point as 2D; the two-argument constructor and Set(x, y)
            // store it. IsNaN is required because NaN never compares equal to itself.
            get { return double.IsNaN(m_Z); }
        }

        /// <summary>
        /// Get/Set les coordonnées du point.
        /// Xml helper.
        /// </summary>
        [XmlText()]
        public string Coordinates
        {
            get
            {
                // Y is written before X. For example X=10, Y=20 gives "20 10". The setter reads
                // the same order, so a round trip keeps the axes.
                if ( Is2D )
                    return XmlConvert.ToString(m_Y) + " " + XmlConvert.ToString(m_X);

                return XmlConvert.ToString(m_Y) + " " + XmlConvert.ToString(m_X) + " " +
                        XmlConvert.ToString(m_Z);
            }
            set
            {
                string val = value;
                string[] coords = val.Split(new char[]{' '});

                // With fewer than two tokens the point is left unchanged. With exactly two, Z
                // keeps whatever it held before, which is NaN on a point made by the default
                // constructor.
                if ( coords.Length > 1)
                {
                    m_Y = XmlConvert.ToDouble(coords[0]);
                    m_X = XmlConvert.ToDouble(coords[1]);
                }

                if ( coords.Length > 2 )
                    m_Z = XmlConvert.ToDouble(coords[2]);
            }
        }

        /// <summary>
        /// Renvoie si le point n'a pas ses propriétés initialisées.
        /// </summary>
        [XmlIgnore()]
        public bool IsEmpty
        {
            // Emptiness is judged on X alone. Y and Z are not looked at.
            get { return ( double.IsNaN(m_X) ? true : false ); }
            set { if (value) m_X = double.NaN; }
        }

        /// <summary>
        /// Renvoie le rectangle englobant.
        /// </summary>
        public RectangleD BoundRect
        {
            // Zero-size box at the point, in the order left, right, top, bottom.
            get { return new RectangleD(m_X, m_X, m_Y, m_Y); }
        }

        /// <summary>
        /// Type de géométrie réel.
        /// </summary>
        public GeometryType GeometryType
        {
            get { return GeometryType.Point3D; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clône la classe.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public virtual object Clone()
        {
            // Vertex overrides this, so cloning a Vertex keeps its Id.
            Point3D copy = new Point3D(this);
            return copy;
        }

        #endregion

        #region ctors

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public Point3D()
        {
            // All three values start as NaN, so a new point is both empty and 2D. XmlSerializer
            // also needs this parameterless constructor.
            m_X = double.NaN;
            m_Y = double.NaN;
            m_Z = double.NaN;
        }

        /// <summary>
        /// Constructeur par valeurs.
        /// </summary>
        /// <param name="xCoordinate">Coordonnée X.</param>
        /// <param name="yCoordinate">Coordonnée Y.</param>
        /// <param name="zCoordinate">Coordonnée Z.</param>
        public Point3D(double xCoordinate, double yCoordinate, double zCoordinate)
        {
            m_X = xCoordinate;
            m_Y = yCoordinate;
            m_Z = zCoordinate;
        }

        /// <summary>
        /// Constructeur par valeurs.
        /// </summary>
        /// <param name="xCoordinate">Coordonnée X.</param>
        /// <param name="yCoordinate">Coordonnée Y.</param>
        public Point3D(double xCoordinate, double yCoordinate)
        {
            m_X = xCoordinate;
            m_Y = yCoordinate;
            m_Z = double.NaN;
        }

        /// <summary>
        /// Constructeur par valeurs.
        /// </summary>
        /// <param name="other">Point d'où récupérer les attributs.</param>
        public Point3D(Point3D other)
        {
            m_X = other.X;
            m_Y = other.Y;
            m_Z = other.Z;
        }
        #endregion

        /// <summary>
        /// Set la position du point.
        /// </summary>
        /// <param name="coordX">Coordonnée X.</param>
        /// <param name="coordY">Coordonnée Y.</param>
        public void Set(double coordX, double coordY)
        {
            m_X = coordX;
            m_Y = coordY;
            m_Z = double.NaN;
        }

        /// <summary>
        /// Set la position du point.
        /// </summary>
        /// <param name="coordX">Coordonnée X.</param>
        /// <param name="coordY">Coordonnée Y.</param>
        /// <param name="coordZ">Coordonnée Z.</param>
        public void Set(double coordX, double coordY, double coordZ)
        {
            m_X = coordX;
            m_Y = coordY;
            m_Z = coordZ;
        }

        /// <summary>
        /// Calcul la distance a un point.
        /// </summary>
        /// <param name="point">Point à partir duquel on calcul la distance.</param>
        /// <param name="in2D">Booléen testant si on est en 2D ou 3D.</param>
        /// <returns>Distance entre les deux points.</returns>
        public double ClosestDistance(Point3D point, Boolean in2D)
        {
            // Example: (0,0) to (3,4) gives 5. In 3D, a NaN Z on either point makes the result
            // NaN.
            double deltaX = point.X - m_X;
            double deltaY = point.Y - m_Y;

            if (in2D)
                return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

            double deltaZ = point.Z - m_Z;
            return Math.Sqrt(deltaX * deltaX + deltaY * deltaY + deltaZ * deltaZ);
        }

        /// <summary>
        /// Calcul l'azimut que l'on appelle aussi angle polaire avec la convention mathématique.
        ///      | Vn
        /// Ve --|--> Ve
        ///      | -Vn
        /// Il faut inverser les composantes des vecteurs.
        /// </summary>
        /// <returns>Angle dans [0, +2Pi[.</returns>
        public double AzimutTo(Point3D point)
        {
            // Azimuth is measured from north (+Y) turning toward east (+X), in [0, 2π). A zero
            // vector gives 0.
            double eastComponent = point.X - X;
            double northComponent = point.Y - Y;
            double azimut = 0;

            // Vecteur nul.
            if ( eastComponent == 0 && northComponent == 0 )
                azimut = 0;
            // Vecteur quelconque.
            else if ( eastComponent != 0 && northComponent != 0)
            {
                // Atan only returns (-π/2, π/2), so the quadrant terms below are needed. Example:
                // east=1, north=-1 gives -π/4 + π = 3π/4; east=-1, north=1 gives -π/4 + 2π = 7π/4.
                azimut = Math.Atan(eastComponent / northComponent);

                if ( ( eastComponent > 0 && northComponent < 0 ) ||
                     ( eastComponent < 0 && northComponent < 0 ))
                    azimut += Math.PI;
                else if (eastComponent < 0 && northComponent > 0 )
                    azimut += 2 * Math.PI;
            }
            // Vecteur vertical.
            else if ( eastComponent == 0 )
                azimut = (northComponent > 0) ? 0 : Math.PI;
            // Vecteur horizontal.
            else if ( northComponent == 0 )
                azimut = ( eastComponent > 0) ? Math.PI / 2 : 3 * Math.PI /2;

            return azimut;
        }

        /// <summary>
        /// Calcul le point à partir d'un azimut et la distance à parcourir.
        /// </summary>
        /// <param name="azimuth">Azimut en radians par rapport au Nord dans le sens Trigonométrique.</param>
        /// <param name="distance">Distance à parcourir.</param>
        /// <returns>Point en XYZ.</returns>
        public Point3D ComputePoint(double azimuth, double distance)
        {
            // Uses the same convention as AzimutTo: azimuth 0 moves along +Y and π/2 along +X. The
            // result is always 2D, whatever this point's Z.
            Point3D point = new Point3D(m_X + distance * Math.Sin(azimuth) , 
                                        m_Y + distance * Math.Cos(azimuth));
            return point;
        }

        /// <summary>
        /// Renvoie le projeté d'un point par rapport à un axe quelconque.
        /// </summary>
        /// <param name="reference">Vecteur de référence.</param>
        /// <returns>Point projeté.</returns>
        public Point3D Symmetric(Vector reference)
        {
            // A vertical axis has no slope: its mirror image only turns X around.
            if (reference.X == 0)
                return new Point3D(-m_X, m_Y);

            double alpha = reference.Y / reference.X;
            double beta = - reference.Y / reference.X * reference.X + reference.Y;
            
            return new Point3D( ((1 - alpha*alpha) * m_X + (2*alpha) * m_Y - 2 * alpha* beta) / (alpha * alpha + 1),
                                (2*alpha*m_X - (1-alpha*alpha)*m_Y + 2*beta) / (alpha*alpha + 1));
        }

        #region Operators
        /// <summary>
        /// Redefinition du + sur deux points.
        /// </summary>
        /// <param name="pt1">Point 1.</param>
        /// <param name="pt2">Point 2.</param>
        /// <returns>Point objet du calcul.</returns>
        public static Point3D operator + (Point3D pt1, Point3D pt2)
        {
            // Z follows NaN arithmetic, so if either operand is 2D the result is 2D as well.
            return new Point3D(pt1.X + pt2.X, pt1.Y + pt2.Y, pt1.Z + pt2.Z);
        }

        /// <summary>
        /// Redefinition du - sur deux points.
        /// </summary>
        /// <param name="pt1">Point 1.</param>
        /// <param name="pt2">Point 2.</param>
        /// <returns>Point objet du calcul.</returns>
        public static Point3D operator - (Point3D pt1, Point3D pt2)
        {
            return new Point3D(pt1.X - pt2.X, pt1.Y - pt2.Y, pt1.Z - pt2.Z);
        }

        /// <summary>
        /// Multiplie un point par un réel.
        /// </summary>
        /// <param name="point">Point 1.</param>
        /// <param name="s">Points 2.</param>
        /// <returns>Produit sous forme de Point3d.</returns>
        public static Point3D operator * (Point3D point, double s)
        {
            return new Point3D(point.X * s, point.Y * s, point.Z * s);
        }

        /// <summary>
        /// Divise un point par un réel.
        /// </summary>
        /// <param name="point">Point 1.</param>
        /// <param name="s">Nombre 2.</param>
        /// <returns>Quotient sous forme de Point3D.</returns>
        public static Point3D operator / (Point3D point, double s)
        {
            // A zero divisor gives infinities or NaN, not an exception.
            return new Point3D(point.X / s, point.Y / s, point.Z / s);
        }
        #endregion

        /// <summary>
        /// Méthode Equals du .NET.
        /// </summary>
        public override bool Equals(object obj)
        {
            Point3D p1 = obj as Point3D;
            if (p1 == null)
                return false;

            // Each axis goes through MyMath.Equal rather than ==.
            if (!MyMath.Equal(p1.X, this.X) || !MyMath.Equal(p1.Y, this.Y) || !MyMath.Equal(p1.Z, this.Z))
                return false;

            return true;
        }

        /// <summary>
        /// Affichage d'un point de type X ; Y, X ; Y ; Z.
        /// </summary>
        /// <returns>Chaine de caractères représentant le point.</returns>
        override public string ToString()
        {
            // Prints X before Y, the reverse of Coordinates, with four decimals in the current
            // culture.
            if ( Is2D )
                return String.Format("{0:F4} ; {1:F4}", m_X, m_Y);

            return String.Format("{0:F4} ; {1:F4} ; {2:F4}", m_X, m_Y, m_Z);
        }

        /// <summary>
        /// Retourne un vecteur à partir d'un point.
        /// </summary>
        /// <returns>Vecteur défini.</returns>
        public Vector ToVector()
        {
            return new Vector(this);
        }
    }
}
