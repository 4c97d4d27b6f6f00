using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de CircularArc.
    /// </summary>
    public class CircularArc : ISegment, IGeometry, ICloneable
    {
        #region Constants

        /// <summary>
        /// Delta pour comparer les arcs de cercle qui sont des points (CircularArc.AngleStart == CircularArc.AngleEnd).
        /// On fait la différence entre les deux arcs en lesquels on doit retrancher ce delta.
        /// </summary>
        public const double DeltaEmptyCircle = 1E-11;

        #endregion

        #region Members

        /// <summary>
        /// Point central.
        /// </summary>
        private Point3D     m_Center;

        /// <summary>
        /// Rayon.
        /// </summary>
        private double      m_Radius;

        /// <summary>
        /// Si l'arc est dans le sens horaire.
        /// </summary>
        private bool        m_IsClockwise;

        /// <summary>
        /// Angle de départ [-PI, +PI].
        /// </summary>
        private double      m_AngleStart;

        /// <summary>
        /// Angle de fin [-PI, +PI].
        /// </summary>
        private double      m_AngleEnd;

        /// <summary>
        /// Point de départ.
        /// </summary>
        private Point3D     m_PointStart;

        /// <summary>
        /// Point de fin.
        /// </summary>
        private Point3D     m_PointEnd;
        #endregion

        #region Accessors

        /// <summary>
        /// Point central.
        /// </summary>
        public Point3D Center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        /// <summary>
        /// Rayon.
        /// </summary>
        public double Radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        /// <summary>
        /// Diamètre.
        /// </summary>
        public double Diameter
        {
            // 2.0F and 0.5F are exact in float, so the double result is not rounded by them.
            get { return m_Radius * 2.0F; }
            set { m_Radius = value * 0.5F; }
        }

        /// <summary>
        /// Orientation de l'arc.
        /// </summary>
        public bool IsClockwise
        {
            get { return m_IsClockwise; }
            set { m_IsClockwise = value; }
        }

        /// <summary>
        /// Angle de départ [-PI, +PI].
        /// </summary>
        public double AngleStart
        {
            get	{ return m_AngleStart; }
        }

        /// <summary>
        /// Angle de fin [-PI, +PI].
        /// </summary>
        public double AngleEnd
        {
            get { return m_AngleEnd; }
        }

        /// <summary>
        /// Angle au centre.
        /// </summary>
        public double AngleCentral
        {
            get 
            {
                // The arguments swap with direction, so the angle is swept in the arc's own
                // direction.
                if (!IsClockwise)
                    return MyMath.AngleDiference(AngleStart, AngleEnd);

                return MyMath.AngleDiference(AngleEnd, AngleStart);
            }
        }

        /// <summary>
        /// Azimut de départ.
        /// </summary>
        public double AzimuthStart
        {
            get 
            {
                // The result is brought into [0, 2π) by MyMath.AngleFrom0To2Pi.
                if (IsClockwise)
                    return MyMath.AngleFrom0To2Pi(Math.PI - AngleStart);

                return MyMath.AngleFrom0To2Pi(2.0D * Math.PI - AngleStart);
            }
        }

        /// <summary>
        /// Azimut de fin.
        /// </summary>
        public double AzimuthEnd
        {
            get 
            {
                if (IsClockwise)
                    return MyMath.AngleFrom0To2Pi(Math.PI - AngleEnd);

                return MyMath.AngleFrom0To2Pi(2.0D * Math.PI - AngleEnd);
            }
        }

        public double SlopeIn
        {
            get 
            {
                return AngleStart - Math.PI / 2.0D;
            }
        }

        public double SlopeOut
        {
            get 
            {
                return AngleEnd - Math.PI / 2.0D;
            }
        }

        public bool IsEmpty
        {
            // Judged on PointStart alone. Setting it to true clears PointStart.
            get { return (null == m_PointStart ? true : false); }
            set { if (value) m_PointStart = null; }
        }

        /// <summary>
        /// Renvoie le rectangle englobant.
        /// </summary>
        public RectangleD BoundRect
        {
            get
            {
                // Starts from the box of the two end points. The steps below widen it to the
                // circle's extreme on each axis the sweep passes: 0 for right, π/2 for top, π for
                // left, 3π/2 for bottom.
                double left = Math.Min(m_PointStart.X, m_PointEnd.X);
                double bottom = Math.Min(m_PointStart.Y, m_PointEnd.Y);
                double right = Math.Max(m_PointStart.X, m_PointEnd.X);
                double top = Math.Max(m_PointStart.Y, m_PointEnd.Y);

                // When the central angle is no more than DeltaEmptyCircle, only the end-point box
                // is used.
                if ( AngleCentral > DeltaEmptyCircle )
                {
                    // Swapping for clockwise arcs makes the sweep always run counterclockwise from
                    // start to end. start > end - 1E-12 means the sweep wraps past angle 0.
                    // Example: start 0.5, end 2.0 passes π/2, so top becomes Center.Y + Radius.
                    double start = ( !IsClockwise ) ? m_AngleStart : m_AngleEnd;
                    double end = ( !IsClockwise ) ? m_AngleEnd : m_AngleStart;

                    // Unités trigo.
                    if ( ( start < Math.PI && end > Math.PI ) ||
                            ( start > end - 1E-12 && end > Math.PI ) ||
                            ( start > end - 1E-12 && start < Math.PI ) )
                        left = Math.Min(m_Center.X - m_Radius, left);

                    if ( start > end - 1E-12 )
                        right = Math.Max(m_Center.X + m_Radius, right);

                    // Unités trigo.
                    if ( ( start < 3 * Math.PI / 2 && end > 3 * Math.PI / 2 ) ||
                            ( start > end - 1E-12 && end > 3 * Math.PI / 2 ) ||
                            ( start > end - 1E-12 && start < 3 * Math.PI / 2 ) )
                        bottom = Math.Min(m_Center.Y - m_Radius, bottom);


                    // Unités trigo.
                    if ( ( start < Math.PI / 2 && end > Math.PI / 2 ) ||
                            ( start > end - 1E-12 && end > Math.PI / 2 ) ||
                            ( start > end - 1E-12 && start < Math.PI / 2 ) )
                        top = Math.Max(m_Center.Y + m_Radius, top);
                }
   
                // Argument order is left, right, top, bottom.
                return new RectangleD(left, right, top, bottom);
            }
        }

        /// <summary>
        /// Type de géométrie réel.
        /// </summary>
        public GeometryType GeometryType
        {
            get { return GeometryType.CircularArc; }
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

        public double Length
        {
            // Example: Radius 10 with a central angle of π/2 gives about 15.708.
            get { return Radius * AngleCentral; }
        }

        #endregion

        #region  ctors

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public CircularArc() : base()
        {
            // On veut initialiser cette classe à minima.
            m_Center = new Point3D();
        }

        /// <summary>
        /// Construit un arc de cercle à partir d'un point central, d'un rayon, d'un angle début et d'un angle fin.
        /// </summary>
        /// <param name="centerPoint">Point central.</param>
        /// <param name="radius">Rayon.</param>
        /// <param name="startAngle">Angle de départ [-PI, +PI].</param>
        /// <param name="endAngle">Angle de fin [-PI, +PI].</param>
        public CircularArc(Point3D centerPoint, double radius, double startAngle, double endAngle)
        {
            // The center is kept by reference and IsClockwise stays false. The end points are 2D.
            m_Center     = centerPoint;
            m_Radius     = radius;

            m_AngleStart = startAngle;
            m_AngleEnd   = endAngle;

            // on calcul les coordonnées des extrémités de l'arc.
            m_PointStart = new Point3D(m_Center.X + m_Radius *Math.Cos(startAngle),
                                       m_Center.Y + m_Radius * Math.Sin(startAngle));
            m_PointEnd   = new Point3D(m_Center.X + m_Radius * Math.Cos(endAngle),
                                        m_Center.Y + m_Radius * Math.Sin(endAngle));
        }

        /// <summary>
        /// Construit un arc de cercle à partir d'un point de départ, d'un point de fin et d'un bombement.
        /// </summary>
        /// <param name="startPoint">Point de départ.</param>
        /// <param name="endPoint">Point de fin.</param>
        /// <param name="bulge">Bombement de l'arc.</param>
        public CircularArc(Point3D startPoint, Point3D endPoint, double bulge) : this()
        {
            // The bulge is tan(θ/4) of the arc's central angle. A positive bulge means
            // counterclockwise. Zero makes 1/bulge infinite, so the radius and center become
            // infinite or NaN.
            m_PointStart = startPoint;
            m_PointEnd = endPoint;

            // The chord is measured in 2D.
            double c = m_PointStart.ClosestDistance(m_PointEnd, true);

            // Example: chord 2 with bulge 1 (a half circle) gives 0.25 × 2 × (1 + 1) = 1.
            m_Radius = Math.Abs(0.25D * c * (bulge + 1.0D / bulge));
            m_IsClockwise = (bulge > 0.0D ? false : true);

            // Offset of the center from the chord midpoint, along the chord's left normal (-dy,
            // dx), scaled by half the chord. Bulge 1 gives 0, which puts the center on the
            // midpoint.
            double i = 0.5D * (1.0D / bulge - bulge);

            m_Center.X = 0.5D * (startPoint.X + endPoint.X - (endPoint.Y - startPoint.Y) * i);
            m_Center.Y = 0.5D * (startPoint.Y + endPoint.Y + (endPoint.X - startPoint.X) * i);

            // De là nous pouvons recalculer les angles.
            ComputeAngles();
        }

        /// <summary>
        /// Construit un arc de cercle à partir de trois points.
        /// </summary>
        /// <param name="point1">Point de départ.</param>
        /// <param name="point2">Point suivant.</param>
        /// <param name="point3">Point de fin.</param>
        public CircularArc(Point3D point1, Point3D point2, Point3D point3) : this()
        {
            // The center is where the perpendicular bisectors of p1p2 and p1p3 meet. Example:
            // (0,0), (1,1), (2,0) give f1=2, f2=4, q=-2, so center (1,0) and radius 1.
            double x12 = point2.X - point1.X;
            double y12 = point2.Y - point1.Y;

            double x13 = point3.X - point1.X;
            double y13 = point3.Y - point1.Y;

            double f1 = x12 * (point1.X + point2.X) + y12 * (point1.Y + point2.Y);
            double f2 = x13 * (point1.X + point3.X) + y13 * (point1.Y + point3.Y);
            // q is the cross product of p1→p2 and p2→p3, twice the signed triangle area. The 1E-06
            // limit is absolute, so it depends on the coordinate scale.
            double q = x12 * (point3.Y - point2.Y) - y12 * (point3.X - point2.X);

            if (Math.Abs(q) < 1E-06)
                throw new ArgumentException("Points are collinears.");

            m_PointStart = point1;
            m_PointEnd = point3;

            m_Center.X = 0.5D * (y13 * f1 - y12 * f2) / q;
            m_Center.Y = 0.5D * (x12 * f2 - x13 * f1) / q;
            // Radius is taken from point1. point2 only serves to fix the circle.
            m_Radius   = Math.Sqrt(Math.Pow(point1.X - m_Center.X, 2) + Math.Pow(point1.Y - m_Center.Y, 2));

            // Nous recalculons les angles grâce aux membres redéfinis.
            ComputeAngles();

            // Le sens de l'arc suit le signe de q : horaire quand q est négatif.
            m_IsClockwise = (q < 0);
        }

        /// <summary>
        /// Construit un arc de cercle à partir d'un point de départ, un point de fin, et un centre.
        /// </summary>
        /// <param name="pointStart">Point de départ.</param>
        /// <param name="pointEnd">Point de fin.</param>
        /// <param name="pointCenter">Point central.</param>
        /// <param name="isClockwise">Si l'arc est dans le sens des aiguilles d'une montre.</param>
        public CircularArc(Point3D pointStart, Point3D pointEnd, Point3D pointCenter, bool isClockwise)
        {
            // The center is kept by reference. The radius comes from the start point, and the end
            // point must then match it.
            m_PointStart = pointStart;
            m_PointEnd   = pointEnd;
            m_Center     = pointCenter;
            m_IsClockwise = isClockwise;

            // On calcul le rayon.
            m_Radius = m_Center.ClosestDistance(m_PointStart, true);

            // On va calculer les angles.
            ComputeAngles();

            // Throws when the end point's distance from the center and the radius differ beyond
            // MyMath.Equal at precision 4.
            if ( !MyMath.Equal(m_Radius, m_Center.ClosestDistance(PointEnd, true), 4) )
                throw new Exception("CircularArc datas wrong.");
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="other">Autre arc dont on copie les paramètres.</param>
        public CircularArc(CircularArc other) 
        {
            // End points and center are cloned when present. The angles are copied, not recomputed.
            if ( null != other.PointStart )
                m_PointStart	= (Point3D)other.PointStart.Clone();

            if ( null != other.PointEnd )
                m_PointEnd		= (Point3D)other.PointEnd.Clone();

            if (null != other.Center)
                m_Center = (Point3D)other.Center.Clone();

            m_IsClockwise = other.IsClockwise;
            m_Radius      = other.Radius;

            m_AngleStart = other.AngleStart;
            m_AngleEnd   = other.AngleEnd;
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// Clône la classe.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public object Clone()
        {
            CircularArc copy = new CircularArc(this);

            return copy;
        }

        /// <summary>
        /// Calcul le point à une distance donnée le long du segment.
        /// </summary>
        /// <param name="distance">Distance le long de l'élément.</param>
        /// <returns>Point calculé.</returns>
        public Point3D ComputePointAlong(double distance)
        {
            // On calcul l'azimut à partir du point de départ.
            double azimuth = Center.AzimutTo(m_PointStart);
            // On calcul l'angle en radian l'objet circulaire.
            double angle = distance / Radius;

            // On calcule l'azimut d'arrivée.
            double targetAzimuth =  azimuth + ( (IsClockwise) ?  angle : -angle );

            // On calcul le point atteint grace au centre du cercle et à l'azimut calculé.
            return Center.ComputePoint(targetAzimuth, Radius);
        }

        /// <summary>
        /// Calcul le point 2D à une distance donnée le long du segment à un offset de celui-ci.
        /// </summary>
        /// <param name="distance">Distance le long de l'élément.</param>
        /// <param name="offset">Distance par rapport à l'élément.</param>
        /// <returns>Point calculé.</returns>
        public Point3D ComputePointAlong(double distance, double offset)
        {
            // On calcul l'azimut à partir du point de départ.
            double azimuth = Center.AzimutTo(m_PointStart);
            // On calcul l'angle en radian l'objet circulaire.
            double angle = distance / Radius;

            // On calcule l'azimut d'arrivée.
            double targetAzimuth =  azimuth + ( (IsClockwise) ?  angle : -angle );

            // On calcul le point atteint grace au centre du cercle et à l'azimut calculé.
            return Center.ComputePoint(targetAzimuth, Radius + ((IsClockwise) ? -offset : offset));
        }

        /// <summary>
        /// Calcul la direction Geographique à une distance donnée le long du segment .
        /// </summary>
        /// <param name="distance">Distance le long de l'élément.</param>
        /// <returns>Azimut calculé.</returns>
        public double CalcDirectionAtDist(double distance)
        {
            // On calcul l'azimut à partir du point de départ.
            double azimuth = Center.AzimutTo(m_PointStart);
            // On calcul l'angle en radian l'objet circulaire.
            double angle = distance / Radius;

            // On calcule l'azimut d'arrivée.
            double targetAzimuth =  azimuth + ( (IsClockwise) ?  angle : -angle );

            // The tangent is perpendicular to the radius. Example: a point due north of the center
            // (azimuth 0) on a clockwise arc heads east, at π/2.
            return MyMath.AngleFrom0To2Pi(targetAzimuth + ( (IsClockwise) ?
                (Math.PI / 2.0D) : (-Math.PI / 2.0D)));
        }

        /// <summary>
        /// Calcul le point le plus proche d'un point donné.
        /// </summary>
        /// <param name="point">Point pour calculer la plus petite distance.</param>
        /// <param name="distance">Distance le long de l'élément pour aller au point le plus proche.</param>
        /// <returns>Point le plus près.</returns>
        public Point3D GetNearestEndPoint(ref double distance, Point3D point)
        {
            // Straight 2D distances, not along the arc. On a tie the start point is returned.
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
        /// Calcul la coordonnée sur l'arc de cercle du point le plus proche d'un point donné,
        /// ansi que sa distance le long de l'arc de cercle et son éloignement de l'arc de cercle
        /// par rapport au point donné.
        /// </summary>
        /// <param name="pointProjected">Point sur l'arc de cercle.</param>
        /// <param name="distanceAlongSegment">Distance le long de l'arc.</param>
        /// <param name="offset">Distance de l'arc au point donné.</param>
        /// <param name="pointToProject">Point pour lequel on veut le point le plus proche sur l'arc de cercle.</param>
        public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
        {
            // On vas définir un Vecteur allant du centre du cercle au point donné.
            Vector    v = new Vector(m_Center, pointToProject);

            // On lui calcul l'angle en prenant en compte les quadrants.
            double angle = v.Angle();

            // Si on est entre nos angles on ...
            if (MyMath.IsAngleBetween(angle, m_AngleStart, m_AngleEnd, m_IsClockwise))
            {
                // On prolonge le vecteur jusqu'au bord du cercle de rayon connu.
                v.SetPolar(m_Radius, angle);
                v += m_Center;

                // On connait le point sur l'arc de cercle.
                pointProjected = v.ToPoint();

                // Et on calcul l'offset entre le point projeté et le point.
                offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
            }
            else // Sinon, la projection du point donné est à une extrémité de notre arc.
            {
                // NaN is only a placeholder. GetNearestEndPoint overwrites it with the distance to
                // the nearer end.
                offset = double.NaN;
                
                // on récupère le point le plus près.
                pointProjected = GetNearestEndPoint(ref offset, pointToProject);
            }
            
            // On calcul le vecteur allant du centre du cercle au point projeté.
            Vector pc = new Vector(m_Center, pointProjected);

            // On la longueur d'arc définie par l'angle.
            // L = Radius * Angle.
            distanceAlongSegment = Math.Abs(m_Radius) * (IsClockwise ? MyMath.AngleDiference(pc.Angle(), m_AngleStart) :
                MyMath.AngleDiference(m_AngleStart, pc.Angle()));
        }

        /// <summary>
        /// Calcul des angles de départ et de fin en [-PI,PI].
        /// </summary>
        public void ComputeAngles()
        {
            // Angle au départ.
            Vector dirStartToCenter = new Vector(m_Center, m_PointStart);
            // Angle of the vector from the center to the start point.
            m_AngleStart = dirStartToCenter.Angle();

            // Angle à la fin.
            if ( !m_PointStart.Equals(m_PointEnd) )
            {
                // The end angle is only computed when the end points differ according to
                // Point3D.Equals.
                Vector dirEndToCenter = new Vector(m_Center, m_PointEnd);
                m_AngleEnd = dirEndToCenter.Angle();
            }
            else
                m_AngleEnd = m_AngleStart - CircularArc.DeltaEmptyCircle;
        }
    }
}
