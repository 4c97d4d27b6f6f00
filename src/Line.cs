using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de Line.
    /// </summary>
    public class Line : ISegment, IGeometry, ICloneable
    {

        #region Members
        Point3D         m_PointStart;
        Point3D         m_PointEnd;
        #endregion

        #region Accessors

        /// <summary>
        /// Renvoie si la ligne est considérée vide ou pas.
        /// </summary>
        public bool IsEmpty
        {
            // Judged on PointStart alone. Setting it to true clears PointStart.
            get { return (null == m_PointStart ? true : false); }
            set { if (value) m_PointStart = null; }
        }

        /// <summary>
        /// Type réel de la géométrie.
        /// </summary>
        public GeometryType GeometryType
        {
            get { return GeometryType.Line; }
        }

        /// <summary>
        /// Renvoie le rectangle englobant.
        /// </summary>
        public RectangleD BoundRect
        {
            // Both points must be set. The order is left, right, top, bottom.
            get { return new RectangleD(Math.Min(m_PointEnd.X, m_PointStart.X), Math.Max(m_PointEnd.X, m_PointStart.X),
                                        Math.Max(m_PointEnd.Y, m_PointStart.Y), Math.Min(m_PointEnd.Y, m_PointStart.Y)); }
        }

        /// <summary>
        /// Point de départ.
        /// </summary>
        public Point3D PointStart
        {
            get { return m_PointStart; }
            set { m_PointStart = value; }
        }

        /// <summary>
        /// Point de fin.
        /// </summary>
        public Point3D PointEnd
        {
            get { return m_PointEnd; }
            set { m_PointEnd = value; }
        }

        /// <summary>
        /// Longueur du segment courant.
        /// </summary>
        public double Length
        {
            // Length is 2D; Z is ignored.
            get { return m_PointStart.ClosestDistance(m_PointEnd, true); }
        }
        #endregion

        #region ctors

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public Line()
        {
        }

        /// <summary>
        /// Construit une ligne à partir de deux points.
        /// </summary>
        /// <param name="pointStart">Point de départ.</param>
        /// <param name="pointEnd">Point de fin.</param>
        public Line(Point3D pointStart, Point3D pointEnd)
        {
            // The points are cloned so that later edits to the arguments do not move the line.
            m_PointStart = (Point3D)pointStart.Clone();
            m_PointEnd   = (Point3D)pointEnd.Clone();
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="other">Ligne à copier.</param>
        public Line(Line other)
        {
            if ( null != other.PointStart )
                m_PointStart = (Point3D)other.PointStart.Clone();

            if ( null != other.PointEnd )
                m_PointEnd   = (Point3D)other.PointEnd.Clone();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clône la classe.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public object Clone()
        {
            Line copy = new Line(this);

            return copy;
        }

        /// <summary>
        /// Calcul le point à une distance donnée le long du segment.
        /// </summary>
        /// <param name="distance">Distance le long de l'élément.</param>
        /// <returns>Point calculé.</returns>
        public Point3D ComputePointAlong(double distance)
        {
            // A distance past the end or below zero extends the line beyond its ends. Coincident
            // end points give azimuth 0, so the point moves north. The result is 2D.
            double azimut = m_PointStart.AzimutTo(m_PointEnd);
            Point3D point = m_PointStart.ComputePoint(azimut, distance);

            return point;
        }

        /// <summary>
        /// Calcul le point 2D à une distance donnée le long du segment à un offset de celui-ci.
        /// </summary>
        /// <param name="distance">Distance le long de l'élément.</param>
        /// <param name="offset">Distance par rapport à l'élément.</param>
        /// <returns>Point calculé.</returns>
        public Point3D ComputePointAlong(double distance, double offset)
        {
            double azimut = m_PointStart.AzimutTo(m_PointEnd);
            Point3D ptPointToAdd = m_PointStart.ComputePoint(azimut, distance);

            // A positive offset goes right of the direction of travel, a negative one left.
            return ptPointToAdd.ComputePoint(azimut + Math.PI / 2, offset);
        }

        /// <summary>
        /// Calcul la direction Geographique à une distance donnée le long du segment .
        /// </summary>
        /// <param name="distance">Distance le long de l'élément.</param>
        /// <returns>Azimut calculé.</returns>
        public double CalcDirectionAtDist(double distance) 
        {
            // A line keeps one direction everywhere, so distance is not used.
            return (m_PointStart.AzimutTo(m_PointEnd));
        }

        /// <summary>
        /// Calcul le point le plus proche d'un point donné.
        /// </summary>
        /// <param name="point">Point pour calculer la plus petite distance.</param>
        /// <param name="distance">Distance le long de l'élément pour aller au point le plus proche.</param>
        /// <returns>Point le plus près.</returns>
        public Point3D GetNearestEndPoint(ref double distance, Point3D point)
        {
            double distanceStart = m_PointStart.ClosestDistance(point, true);
            double distanceEnd   = m_PointEnd.ClosestDistance(point, true);

            if ( distanceEnd < distanceStart)
            {
                distance = distanceEnd;
                return m_PointEnd;
            }

            distance = distanceStart;
            return m_PointStart;
        }
        #endregion

        /// <summary>
        /// Calcul la coordonnée du ligne le plus proche d'un point donné,
        /// ansi que sa distance le long de la ligne et son éloignement de la ligne
        /// par rapport au point donné.
        /// </summary>
        /// <param name="pointProjected">Point sur l'line.</param>
        /// <param name="distanceAlongSegment">Distance le long de l'line.</param>
        /// <param name="offset">Distance de l'line au point donné.</param>
        /// <param name="pointToProject">Point pour lequel on veut le point le plus proche sur l'line.</param>
        public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
        {
            // Calcul du vecteur sur le segment en question.
            Vector segment = new Vector(m_PointEnd, m_PointStart);
            // Calcul du produit scalaire entre ce vecteur et lui même.
            double lineMagnitude = segment.DotProduct(segment);

            // Si la magnitude est nulle, on a par exemple un point en début de ligne donc 
            // on le renvoie directement.
            if (lineMagnitude == 0.0D)
            {
                // A zero-length segment is treated as its start point: offset is the distance to
                // it, and the distance along is 0.
                offset               = m_PointStart.ClosestDistance(pointToProject, true);
                distanceAlongSegment = 0.0D;
                pointProjected       = (Point3D)m_PointStart.Clone();
                
                return;
            }
  

            // U locates the foot of the perpendicular, 0 at the start and 1 at the end. Example:
            // start (0,0), end (10,0), point (4,3) gives U = 0.4, projected point (4,0), offset 3
            // and distance along 4.
            double U = (((m_PointStart.X - pointToProject.X) * segment.X) + ((m_PointStart.Y - pointToProject.Y) * segment.Y)) 
                            / lineMagnitude;

            // Past either end, the nearer end point is used instead.
            if (U >= 0.0f && U <= 1.0f)
            {
                pointProjected = new Point3D(m_PointStart.X + U * (m_PointEnd.X - m_PointStart.X),m_PointStart.Y + U * (m_PointEnd.Y - m_PointStart.Y));
                offset         = pointProjected.ClosestDistance(pointToProject, true);
            }
            else
            {
                // NaN is only a placeholder. GetNearestEndPoint overwrites it.
                offset = double.NaN;
                pointProjected = GetNearestEndPoint(ref offset, pointToProject);
            }

            // Straight 2D distance from the start, so it is never negative.
            distanceAlongSegment = m_PointStart.ClosestDistance(pointProjected, true);
        }
        
        /// <summary>
        /// Renvoie la position relative du point par rapport au segment.
        /// </summary>
        /// <param name="point">Point dont on cherche la position relative.</param>
        /// <returns>-1 à gauche, 0 si sur la droite, 1 à droite.</returns>
        public int PointPosition(Point3D point)
        {
            // The result is the sign of a cross product. Example: start (0,0), end (1,0), point
            // (0,1) gives d0 = 0 and dCross = 1, so -1 (left).
            double dAX = PointEnd.X - PointStart.X;
            double dAY = PointEnd.Y - PointStart.Y;
           
            // on calcule le Cross product X (line qui va du point recherché à pt1)
            double dCross = dAX * point.Y - dAY * point.X;
            // on calcule le Cross product X (line du segment).
            double d0 = dAX * PointStart.Y - dAY * PointStart.X;

            // on compare les deux Cross product pour trouver le résultat.
            return Math.Sign(d0 - dCross);
        }

        /// <summary>
        /// Inverse les points de la ligne.
        /// </summary>
        public void SwapPoints()
        {
            // Only the old start is copied. The new start is the former end instance itself.
            Point3D buf      = new Point3D(m_PointStart);
            m_PointStart     = m_PointEnd;
            m_PointEnd       = buf;
        }
    }
}
