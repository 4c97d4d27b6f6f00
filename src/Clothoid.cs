using System;

namespace ZENLARIX.Geometry
{
	/// <summary>
	/// R·L = A^2, where
	/// A - clothoid parameter,
	/// R - curve radius at a given point
	/// L - distance along the curve
	/// </summary>
	public class Clothoid : ISegment
	{
		/// <summary>
		/// Azimuth at the start point, in radians; the point math below adds Dist·sin to X and
		/// Dist·cos to Y, so 0 points along +Y and angles grow clockwise.
		/// </summary>
		private double m_Direction;
		private double m_RadiusStart;
		private double m_RadiusEnd;
		/// <summary>
		/// NaN marks the parameter as not yet computed; the Parameter getter derives it lazily from
		/// the radii and length on first read.
		/// </summary>
		private double m_Parameter = Double.NaN;
		private bool m_IsClockwise;
		private Point3D m_PointStart;
		private Point3D m_PointEnd;
		private double m_Length;

		/// <summary>
		/// Azimut, rad
		/// </summary>
		public double Direction
		{
			get
			{
				return m_Direction;
			}
			set
			{
				m_Direction = value;
			}
		}

		/// <summary>
		/// Radius at start point
		/// </summary>
		public double RadiusStart
		{
			get
			{
				return m_RadiusStart;
			}
			set
			{
				// A radius of zero is stored as +Infinity, meaning a straight (infinite radius)
				// end; every branch below tests for infinity, not zero.
				if(value != 0d)
				{
					m_RadiusStart = value;
				}
				else
				{
					m_RadiusStart = Double.PositiveInfinity;
				}
			}
		}

		/// <summary>
		/// Radius at end point
		/// </summary>
		public double RadiusEnd
		{
			get
			{
				return m_RadiusEnd;
			}
			set
			{
				if(value != 0d)
				{
					m_RadiusEnd = value;
				}
				else
				{
					m_RadiusEnd = Double.PositiveInfinity;
				}
			}
		}

		/// <summary>
		/// Clothoid parameter value
		/// </summary>
		public double Parameter
		{
			get
			{
				// The cached value is never cleared when RadiusStart, RadiusEnd or Length change
				// later, so those should be set before the first read of Parameter.
				if(Double.IsNaN(m_Parameter))
				{
					CalcParameter();
				}
				return m_Parameter;
			}
			set
			{
				m_Parameter = value;
			}
		}

		/// <summary>
		/// "Curve's orientation"
		/// </summary>
		public bool IsClockwise
		{
			get
			{
				return m_IsClockwise;
			}
			set
			{
				m_IsClockwise = value;
			}
		}

		#region ISegment
		public GeometryType GeometryType
		{
			get
			{
				return ZENLARIX.Geometry.GeometryType.Clothoid;
			}
		}

		public RectangleD BoundRect
		{
			get
			{
				// Only the two end points are used, so the bulge of the curve between them can
				// fall outside this rectangle.
				return new RectangleD(
					Math.Min(m_PointEnd.X, m_PointStart.X),
					Math.Max(m_PointEnd.X, m_PointStart.X),
					Math.Max(m_PointEnd.Y, m_PointStart.Y),
					Math.Min(m_PointEnd.Y, m_PointStart.Y)
					);
			}
		}

		public Point3D PointStart
		{
			get
			{
				return m_PointStart;
			}
			set
			{
				m_PointStart = value;
			}
		}

		public Point3D PointEnd
		{
			get
			{
				return m_PointEnd;
			}
			set
			{
				m_PointEnd = value;
			}
		}

		public double Length
		{
			get
			{
				return m_Length;
			}
			set
			{
				m_Length = value;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// A segment counts as empty only when it has no start point; setting IsEmpty to
				// true clears the start point.
				return null == m_PointStart;
			}
			set
			{
				if(value)
				{
					m_PointStart = null;
				}
			}
		}
	
		public Clothoid()
		{
		}

		public Clothoid(Clothoid other)
		{
			// Points are cloned so the copy shares no mutable Point3D with the source; a null
			// point stays null.
			if(other.PointStart != null)
			{
				m_PointStart = (Point3D)other.PointStart.Clone();
			}
			if(other.PointEnd != null)
			{
				m_PointEnd = (Point3D)other.PointEnd.Clone();
			}
			m_Direction = other.m_Direction;
			m_RadiusStart = other.m_RadiusStart;
			m_RadiusEnd = other.m_RadiusEnd;
			m_Parameter = other.m_Parameter;
			m_IsClockwise = other.m_IsClockwise;
			m_Length = other.m_Length;
		}

		public object Clone()
		{
			return new Clothoid(this);
		}

		/// <summary>
		/// Calculates a point on the clothoid, given a distance from start
		/// </summary>
		/// <param name="distance">Distance from start</param>
		/// <returns>Point on the clothoid</returns>
		public Point3D ComputePointAlong(double distance)
		{
			// Distances below 0.001 return the start point object itself, not a copy, so changing
			// the result changes this clothoid.
			if(distance < 0.001)
			{
				return this.PointStart;
			}
			Point3D point;
			double	A2Start,		// value A^2/2 at the start
					A2End,			// value A^2/2 at the end
					CoordX, CoordY,	// fresnel integral
					Azim,			// azimut
					Dist,			// distance
					xPrim, yPrim,	// fresnel integral * A
					MaxRadius,
					MinRadius,
					R,R1;
			// straight at start
			if(Double.IsInfinity(this.RadiusStart))
			{
				// Tangent angle of a clothoid from its origin is L²/(2A²); with L = 50 and A = 100
				// this gives 0.125 rad.
				A2Start = Math.Pow(distance, 2) / (2*Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2Start, out CoordY, out CoordX);
				// Chord angle from the start tangent; the X and Y outputs are swapped on purpose
				// so that this ratio is x/y of the Fresnel point.
				Azim = Math.Atan(CoordX/CoordY);
				xPrim = CoordX * this.Parameter;
				yPrim = CoordY * this.Parameter;
				Dist = Math.Sqrt(xPrim*xPrim + yPrim*yPrim);
				if(this.IsClockwise)
				{
					Azim = this.Direction + Azim;
				}
				else
				{
					Azim = this.Direction - Azim;
				}
				Azim = MyMath.AngleFrom0To2Pi(Azim);
				point = new Point3D(this.m_PointStart);
				point.X += Dist * Math.Sin(Azim);
				point.Y += Dist * Math.Cos(Azim);
				return point;
			}
			// straight at end
			if(Double.IsInfinity(this.RadiusEnd))
			{
				// With a straight end, the curve is walked from its end back toward the start, so
				// the total deflection at the end is needed first.
				A2End = Math.Pow(this.Length, 2) / (2*Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2End, out CoordY, out CoordX);

				R = this.Length - distance;
				A2Start = Math.Pow(R, 2) / (2*Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2Start, out xPrim, out yPrim);

				// The chord from the start to the requested point is the difference of two Fresnel
				// points measured from the straight end.
				xPrim = Math.Abs(CoordY - xPrim);
				yPrim = Math.Abs(CoordX - yPrim);

				Azim = Math.Atan(xPrim/yPrim);

				xPrim = xPrim * this.Parameter;
				yPrim = yPrim * this.Parameter;
				Dist = Math.Sqrt(xPrim*xPrim + yPrim*yPrim);
				if(this.IsClockwise)
				{
					// PI/2 - A2End turns the chord angle, which is taken relative to the end
					// tangent's normal, back to the start tangent.
					Azim = this.Direction + (Azim - (Math.PI/2-A2End));
				}
				else
				{
					Azim = this.Direction - (Azim - (Math.PI/2-A2End));
				}
				Azim = MyMath.AngleFrom0To2Pi(Azim);
				point = new Point3D(this.m_PointStart);
				point.X += Dist * Math.Sin(Azim);
				point.Y += Dist * Math.Cos(Azim);
				return point;
			}
			// both defined
			MaxRadius = Math.Abs(this.RadiusStart);
			MinRadius = Math.Abs(this.RadiusEnd);
			// increasing
			if(MaxRadius > MinRadius)
			{
				// A²/R gives the distance from the clothoid origin (infinite radius) to the point
				// with radius R; with A = 100 and R = 200 it is 50.
				R1 = Math.Pow(this.Parameter, 2) / MinRadius;
				// Distance from the origin to this segment's start; the segment is the part of a
				// larger clothoid from R to R1.
				R = R1 - this.Length;

				A2End = Math.Pow(R,2) / (2 * Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2End, out xPrim, out yPrim);
				Azim = Math.Atan(yPrim / xPrim);
				xPrim = xPrim * this.Parameter;
				yPrim = yPrim * this.Parameter;
				Dist = Math.Sqrt(xPrim*xPrim + yPrim*yPrim);
				if(this.IsClockwise)
				{
					// The first step walks from the start back to the clothoid origin, which is
					// why PI is added to the direction.
					Azim = this.Direction - (A2End - Azim) + Math.PI;
				}
				else
				{
					Azim = this.Direction + Math.PI + (A2End - Azim);
				}
				Azim = MyMath.AngleFrom0To2Pi(Azim);
				point = new Point3D(this.m_PointStart);
				point.X += Dist * Math.Sin(Azim);
				point.Y += Dist * Math.Cos(Azim);

				// The second step walks from the origin forward to the requested point, which lies
				// R + distance along the full clothoid.
				distance = R + distance;
				A2Start = Math.Pow(distance, 2) / (2 * Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2Start, out CoordY, out CoordX);
				Azim = Math.Atan(CoordX / CoordY);
				xPrim = CoordY * this.Parameter;
				yPrim = CoordX * this.Parameter;
				Dist = Math.Sqrt(xPrim*xPrim + yPrim*yPrim);
				if(this.IsClockwise)
				{
					Azim = this.Direction - A2End + Azim;
				}
				else
				{
					Azim = this.Direction + A2End - Azim;
				}
				Azim = MyMath.AngleFrom0To2Pi(Azim);
				point.X += Dist * Math.Sin(Azim);
				point.Y += Dist * Math.Cos(Azim);

				return point;
			}
			// decreasing
			if(MinRadius > MaxRadius)
			{
				// For a decreasing radius the origin lies beyond the end, R1 along the full
				// clothoid measured from the start.
				R1 = Math.Pow(this.Parameter, 2) / MaxRadius;
				A2End = Math.Pow(R1, 2) / (2 * Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2End, out xPrim, out yPrim);
				Azim = Math.Atan(yPrim / xPrim);
				xPrim = xPrim * this.Parameter;
				yPrim = yPrim * this.Parameter;
				Dist = Math.Sqrt(xPrim*xPrim + yPrim*yPrim);
				if(this.IsClockwise)
				{
					Azim = this.Direction + (A2End - Azim);
				}
				else
				{
					Azim = this.Direction - (A2End - Azim);
				}
				Azim = MyMath.AngleFrom0To2Pi(Azim);
				point = new Point3D(this.m_PointStart);
				point.X += Dist * Math.Sin(Azim);
				point.Y += Dist * Math.Cos(Azim);

				R = R1 - this.Length; // R > 0
				// Distance from the origin to the requested point, counted backward from the far
				// origin.
				distance = R + this.Length - distance;
				A2Start = Math.Pow(distance, 2) / (2 * Math.Pow(this.Parameter, 2));
				CalcClothCoord(A2Start, out CoordY, out CoordX);
				Azim = Math.Atan(CoordX / CoordY);
				xPrim = CoordY * this.Parameter;
				yPrim = CoordX * this.Parameter;
				Dist = Math.Sqrt(xPrim*xPrim + yPrim*yPrim);
				if(this.IsClockwise)
				{
					Azim = this.Direction + (A2End - Azim) + Math.PI;
				}
				else
				{
					Azim = this.Direction - (A2End - Azim) + Math.PI;
				}
				Azim = MyMath.AngleFrom0To2Pi(Azim);
				point.X += Dist * Math.Sin(Azim);
				point.Y += Dist * Math.Cos(Azim);

				return point;
			}
			// Reached only when both radii are finite and equal in absolute value, so no clothoid
			// exists; the origin point is returned.
			return new Point3D(0, 0, 0);
		}

		/// <summary>
		/// Calculates a point at a distance from start, moved by offset to the right of the curve
		/// (a negative offset: to the left)
		/// </summary>
		/// <param name="distance">Distance from start</param>
		/// <param name="offset">Distance to the right of the clothoid</param>
		/// <returns>Point beside the clothoid</returns>
		public Point3D ComputePointAlong(double distance, double offset)
		{
			return ComputePointAlong(distance).ComputePoint(CalcDirectionAtDist(distance) + Math.PI/2, offset);
		}

		public Point3D GetNearestEndPoint(ref double distance, Point3D point)
		{
			// The two end distances are compared and the closer end is returned; on a tie the
			// start wins.
			double distStart = m_PointStart.ClosestDistance(point, true);
			double distEnd = m_PointEnd.ClosestDistance(point, true);
			if(distEnd < distStart)
			{
				distance = distEnd;
				return m_PointEnd;
			}
			distance = distStart;
			return m_PointStart;
		}

		/// <summary>
		/// Projects a point onto the clothoid
		/// </summary>
		/// <param name="pointProjected">Projected point (intent 'out')</param>
		/// <param name="distanceAlongSegment">Distance along the segment to the projected point (intent 'out')</param>
		/// <param name="offset">Distance from the given point to the projected point (intent 'out')</param>
		/// <param name="pointToProject">The point to project</param>
		public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
		{
			pointProjected = new Point3D();
			// MaxValue outputs stay in place on paths that return with no projection, such as a
			// NaN result.
			distanceAlongSegment = Double.MaxValue;
			offset = Double.MaxValue;
			Point3D crd0, crd1;
			double Direction;
			Point3D PointTmp;
			double d, offsetTemp; // distance along clothoid

			#region straight at start
			// crd0 is a new coordinate system with the origin in the point this.m_PointStart, parameter = 1 and x-axis pointing in the direction of this clothoid
			if(Double.IsInfinity(m_RadiusStart))
			{
				crd0 = (Point3D)m_PointStart.Clone();
				// direction of new coordinate system
				Direction = this.m_Direction;
				
				PointTmp = pointToProject - crd0;
				// Rotates the offset into a frame whose X axis follows the start tangent and
				// scales it by 1/A, which ProjectPointA1 expects.
				crd1 = new Point3D(
						((PointTmp.Y)*Math.Cos(Direction) + (PointTmp.X)*Math.Sin(Direction)) / this.Parameter,
						((PointTmp.Y)*Math.Sin(Direction) - (PointTmp.X)*Math.Cos(Direction)) / this.Parameter
						);
				if(this.IsClockwise)
				{
					// Mirroring across the X axis maps a clockwise curve onto the
					// counter-clockwise shape that ProjectPointA1 handles.
					crd1 = crd1.Symmetric(new Vector(10, 0)); // any vector could be here (?)
				}
				// if the point 'pointToSnap' is behind the start of the curve
				if(crd1.X <= 0)
				{
					distanceAlongSegment = 0;
					pointProjected = m_PointStart;
					offset = Math.Abs(m_PointStart.ClosestDistance(pointToProject, true));
					return;					
				}

				// if there is any need to calculate
				ProjectPointA1(out PointTmp, out d, out offsetTemp, crd1);
				// ProjectPointA1 works on the unit clothoid, so its distance is scaled back by A.
				d = d*Parameter;
				if(d >= Length)
				{
					distanceAlongSegment = Length;
					pointProjected = m_PointEnd;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
					return;
				}
				else if(Double.IsNaN(d))
				{
					// no projection
					return;
				}
				else
				{
					distanceAlongSegment = d;
					// Offset comes from the unit solver, so it is scaled back by A as well.
					offset = Math.Abs(offsetTemp*Parameter);	// to the line approximating the clothoid
					pointProjected = ComputePointAlong(distanceAlongSegment);
					return;
				}
			}
			#endregion straight at start
			#region straight at end
			// straight at end
			if(Double.IsInfinity(m_RadiusEnd))
			{
				crd0 = (Point3D)m_PointEnd.Clone();

				double a2End = Math.Pow(Length, 2)/(2*Math.Pow(Parameter, 2));

				if(this.IsClockwise)
				{
					// Direction of the straight end tangent, from the start azimuth plus the total
					// deflection L²/(2A²).
					Direction = m_Direction + a2End;
				}
				else
				{
					Direction = m_Direction - a2End;
				}
				Direction = MyMath.AngleFrom0To2Pi(Direction);

				PointTmp = pointToProject - crd0;
				// X is divided by -A so the frame's X axis points from the end back into the
				// curve, toward the clothoid origin.
				crd1 = new Point3D(
						((PointTmp.Y)*Math.Cos(Direction) + (PointTmp.X)*Math.Sin(Direction)) / -Parameter,
						((PointTmp.Y)*Math.Sin(Direction) - (PointTmp.X)*Math.Cos(Direction)) / Parameter
						);
				if(this.IsClockwise)
				{
					crd1 = crd1.Symmetric(new Vector(10, 0)); // any vector could be here (?)
				}
				// if the point 'pointToSnap' is behind the end of the curve
				if(crd1.X <= 0)
				{
					distanceAlongSegment = Length;
					pointProjected = m_PointEnd;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
					return;					
				}

				// if there is any need to calculate
				ProjectPointA1(out PointTmp, out d, out offsetTemp, crd1);
				d = d*Parameter;
				if(d >= Length)
				{
					distanceAlongSegment = 0;
					pointProjected = m_PointStart;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
					return;
				}
				else if(Double.IsNaN(d))
				{
					// no projection
					return;
				}
				else
				{
					// The solver measures from the end, so the distance is turned back into one
					// counted from the start.
					distanceAlongSegment = Length - d;
					offset = Math.Abs(offsetTemp*Parameter);	// to the line approximating the clothoid
					pointProjected = ComputePointAlong(distanceAlongSegment);
					return;
				}
			}
			#endregion straight at end
			#region transition curve
			double A1_2End;
			double MaxRadius = Math.Abs(this.RadiusStart);
			double MinRadius = Math.Abs(this.RadiusEnd);

			double d1, a2, a1ro;
			double yEnd;
			double Coord1, Coord2;
			if(MaxRadius > MinRadius)
			{
				// Distance from the clothoid origin to the end point; the start is Length before
				// it.
				d1 = Math.Pow(Parameter, 2) / MinRadius;

				d = d1 - Length;
				A1_2End = Math.Pow(d, 2) / (2*Math.Pow(Parameter, 2));
				CalcClothCoord(A1_2End, out Coord1, out Coord2);
				a1ro = Math.Atan(Coord2/Coord1);
				Coord1 = Coord1 * Parameter;
				Coord2 = Coord2 * Parameter;
				a2 = Math.Sqrt(Coord1*Coord1 + Coord2*Coord2);
				if(IsClockwise)
				{
					Direction = m_Direction - (A1_2End - a1ro) + Math.PI;
				}
				else
				{
					Direction = m_Direction + Math.PI + (A1_2End - a1ro);
				}
				Direction = MyMath.AngleFrom0To2Pi(Direction);
				// crd0 is the clothoid origin, reached from the start by a chord of length a2.
				crd0 = new Point3D(m_PointStart);
				crd0.X += a2 * Math.Sin(Direction);
				crd0.Y += a2 * Math.Cos(Direction);
				if(this.IsClockwise)
				{
					Direction = m_Direction - A1_2End;
				}
				else
				{
					Direction = m_Direction + A1_2End;
				}
				Direction = MyMath.AngleFrom0To2Pi(Direction);
				PointTmp = pointToProject - crd0;
				crd1 = new Point3D(
						((PointTmp.Y)*Math.Cos(Direction) + (PointTmp.X)*Math.Sin(Direction)) / Parameter,
						((PointTmp.Y)*Math.Sin(Direction) - (PointTmp.X)*Math.Cos(Direction)) / Parameter
						);
				if(this.IsClockwise)
				{
					crd1 = crd1.Symmetric(new Vector(10, 0)); // any vector could be here (?)
				}

				// if there is any need to calculate
				ProjectPointA1(out PointTmp, out d, out offsetTemp, crd1);
				d = d*Parameter;
				// The solver's distance is from the origin: d1 or more lies past the end, d1 -
				// Length or less lies before the start.
				if(d >= d1)
				{
					distanceAlongSegment = Length;
					pointProjected = m_PointEnd;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
				}
				else if(d <= d1 - Length)
				{
					distanceAlongSegment = 0;
					pointProjected = m_PointStart;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
				}
				else if(Double.IsNaN(d))
				{
					// no projection
					return;
				}
				else
				{
					// Turns the origin-based distance into one measured from the segment's start.
					d = d - (d1 - Length);
					distanceAlongSegment = d;
					offset = Math.Abs(offsetTemp*Parameter);	// to the line approximating the clothoid
					pointProjected = ComputePointAlong(distanceAlongSegment);
					return;
				}
			}
			if(MinRadius > MaxRadius)
			{
				d1 = Math.Pow(Parameter, 2) / MaxRadius;

				A1_2End = Math.Pow(d1, 2) / (2*Math.Pow(Parameter, 2));
				CalcClothCoord(A1_2End, out Coord1, out Coord2);
				a1ro = Math.Atan(Coord1 / Coord2);
				Coord1 = Coord1 * Parameter;
				Coord2 = Coord2 * Parameter;
				yEnd = Math.Sqrt(Coord1*Coord1 + Coord2*Coord2);
				if(IsClockwise)
				{
					Direction = m_Direction + (a1ro - (Math.PI/2-A1_2End));
				}
				else
				{
					Direction = m_Direction - (a1ro - (Math.PI/2-A1_2End));
				}
				Direction = MyMath.AngleFrom0To2Pi(Direction);
				crd0 = new Point3D(m_PointStart);
				crd0.X += yEnd*Math.Sin(Direction);
				crd0.Y += yEnd*Math.Cos(Direction);

				if(this.IsClockwise)
				{
					Direction = m_Direction + A1_2End;
				}
				else
				{
					Direction = m_Direction - A1_2End;
				}

				Direction = MyMath.AngleFrom0To2Pi(Direction);

				PointTmp = pointToProject - crd0;
				crd1 = new Point3D(
						((PointTmp.Y)*Math.Cos(Direction) + (PointTmp.X)*Math.Sin(Direction)) / -Parameter,
						((PointTmp.Y)*Math.Sin(Direction) - (PointTmp.X)*Math.Cos(Direction)) / Parameter
						);
				if(this.IsClockwise)
				{
					crd1 = crd1.Symmetric(new Vector(10, 0)); // any vector could be here (?)
				}

				// if there is any need to calculate
				ProjectPointA1(out PointTmp, out d, out offsetTemp, crd1);
				d = d*Parameter;
				if(d >= d1)
				{
					distanceAlongSegment = 0;
					pointProjected = m_PointStart;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
				}
				else if(d <= d1 - Length)
				{
					distanceAlongSegment = Length;
					pointProjected = m_PointEnd;
					offset = Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
				}
				else if(Double.IsNaN(d))
				{
					// no projection
					return;
				}
				else
				{
					// The origin lies past the end, so the distance from the start is d1 minus the
					// origin-based distance.
					distanceAlongSegment = d1 - d;
					offset = Math.Abs(offsetTemp*Parameter);	// to the line approximating the clothoid

					pointProjected = ComputePointAlong(distanceAlongSegment);
					return;
				}
			}

			#endregion transition curve
		}

		private double CalcParameter()
		{
			m_Parameter = CalcParameter(this.RadiusStart, this.RadiusEnd, this.Length);
			return m_Parameter;
		}

		/// <summary>
		/// Azimuth at a given distance, rad
		/// </summary>
		/// <param name="distance">Distance from the start of the clothoid</param>
		/// <returns></returns>
		public double CalcDirectionAtDist(double distance)
		{
			if(distance < .001d)
			{
				return this.Direction;
			}
			double A1_2Start, A1_2End, d, alpha;
			// straight at start
			if(Double.IsInfinity(this.RadiusStart))
			{
				A1_2Start = Math.Pow(distance, 2) / (2 * Math.Pow(this.Parameter,2));
				if(this.IsClockwise)
				{
					alpha = this.Direction + A1_2Start;
				}
				else
				{
					alpha = this.Direction - A1_2Start;
				}
				alpha = MyMath.AngleFrom0To2Pi(alpha);
				return alpha;
			}
			// straight at end
			if(Double.IsInfinity(this.RadiusEnd))
			{
				A1_2End = Math.Pow(this.Length, 2) / (2*Math.Pow(this.Parameter, 2));
				d = this.Length - distance;
				A1_2Start = Math.Pow(d, 2) / (2 * Math.Pow(this.Parameter, 2));
				if(this.IsClockwise)
				{
					alpha = this.Direction + (A1_2End - A1_2Start);
				}
				else
				{
					alpha = this.Direction - (A1_2End - A1_2Start);
				}
				alpha = MyMath.AngleFrom0To2Pi(alpha);
				return alpha;
			}
			// increasing
			if(Math.Abs(this.RadiusStart) > Math.Abs(this.RadiusEnd))
			{
				double R = Math.Pow(this.Parameter, 2)/Math.Abs(this.RadiusEnd);

				d = R - this.Length;
				A1_2End = Math.Pow(d, 2) / (2 * Math.Pow(this.Parameter, 2));
				distance = d + distance;
				A1_2Start = Math.Pow(distance, 2) / (2 * Math.Pow(this.Parameter, 2));

				if(this.IsClockwise)
				{
					alpha = this.Direction +(A1_2Start - A1_2End);
				}
				else
				{
					alpha = this.Direction - (A1_2Start - A1_2End);
				}
				alpha = MyMath.AngleFrom0To2Pi(alpha);
				return alpha;
			}
			// decreasing
			if(Math.Abs(this.RadiusEnd) > Math.Abs(this.RadiusStart))
			{
				double d1 = Math.Pow(this.Parameter, 2)/Math.Abs(this.RadiusStart);
				A1_2Start = Math.Pow(d1, 2) / (2*Math.Pow(this.Parameter, 2));

				d = d1 - this.Length; // >0
				distance = d + this.Length - distance;
				A1_2End = Math.Pow(distance, 2) / (2*Math.Pow(this.Parameter, 2));

				if(this.IsClockwise)
				{
					alpha = this.Direction + (A1_2Start - A1_2End);
				}
				else
				{
					alpha = this.Direction - (A1_2Start - A1_2End);
				}
				alpha = MyMath.AngleFrom0To2Pi(alpha);
				return alpha;
			}
			return Double.NaN;
		}

		/// <summary>
		/// Radius at a given distance
		/// </summary>
		/// <param name="distance">Distance from the start of the clothoid</param>
		/// <returns></returns>
		public double CalcRadiusAtDist(double distance)
		{
			// The curvature 1/R runs linearly from start to end; an infinite radius is curvature 0,
			// and curvature 0 gives an infinite radius back.
			double curvature = 1/this.RadiusStart + (1/this.RadiusEnd - 1/this.RadiusStart) * distance/this.Length;
			return 1/curvature;
		}

		#endregion

		#region statics

		/// <summary>
		/// Calculates the Fresnel integral at a given point;
		/// the result will be stored in x and y passed to this routine
		/// </summary>
		/// <param name="t">A point for which the Fresnel integral will be calculated</param>
		/// <param name="x">A value of "x" component of Fresnel's integral</param>
		/// <param name="y">A value of "y" component of Fresnel's integral</param>
		public static void CalcClothCoord(double t, out double x, out double y)
		{
			double SumX, SumY, Y1, Y2;

			SumX = 0;
			SumY = 0;
			// Fifty terms of the Fresnel power series; each term is cast to float while the
			// factorials build up, which limits precision.
			for(int i = 1; i <= 50; i++)
			{
				Y1 = 1;
				Y2 = 1;

				for(int j = 2*i-1; j >= 1; j--)
				{
					if(j < 2*i-1)
					{
						Y1 *= (float)j;
					}
					Y2 *= (float)j;
				}
				SumX = SumX + Math.Pow(-1, i+1)*Math.Pow(t, 2*i-2)/((4*i-3)*Y1);
				SumY = SumY + Math.Pow(-1, i+1)*Math.Pow(t, 2*i-1)/((4*i-1)*Y2);
			}
			// The series is in t; scaling by sqrt(2t) turns it into the x,y point of the unit
			// clothoid with t = L²/2.
			SumX = SumX*Math.Sqrt(2*t);
			SumY = SumY*Math.Sqrt(2*t);

			x = SumX;
			y = SumY;
		}

		/// <summary>
		/// Calculates the clothoid parameter: r*l = a^2
		/// </summary>
		/// <param name="startRadius">radius at start point (sign will be ignored)</param>
		/// <param name="endRadius">radius at end point (sign will be ignored)</param>
		/// <param name="length">line length</param>
		/// <returns>clothoid parameter value</returns>
		public static double CalcParameter(double startRadius, double endRadius, double length)
		{
			// With one radius infinite, A² = R·L for the finite radius; with L = 50 and R = 200, A
			// = 100.
			if(Double.IsInfinity(startRadius))
			{
				return Math.Sqrt(Math.Abs(length * endRadius));
			}
			if(Double.IsInfinity(endRadius))
			{
				return Math.Sqrt(Math.Abs(length * startRadius));
			}

			double RadiusMax, RadiusMin;
			double Rs = Math.Abs(startRadius);
			double Re = Math.Abs(endRadius);

			RadiusMax = Math.Max(Rs, Re);
			RadiusMin = Math.Min(Rs, Re);

			// For two finite radii, A² = Rmax·Rmin·L/(Rmax - Rmin); equal radii divide by zero and
			// give infinity or NaN.
			return Math.Sqrt(RadiusMax*(length*RadiusMin/(RadiusMax - RadiusMin)));
		}

		/// <summary>
		/// Solves a point's projection onto the unit clothoid (A = 1) by a few Newton-like steps;
		/// it returns a NaN distance and offset when it does not converge.
		/// </summary>
		public static void ProjectPointA1(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
		{
			// initial value of the distance of the orthogonal projection point along the clothoid 
			double d = 0;

			// calculation of A1²/2 (clothoid parameter)
			double a;
			// The starting guess for the curve length is the point's X, capped at
			// 1.772453850905516.
			if(pointToProject.X < 1.772453850905516)
			{
				a = pointToProject.X;
			}
			else
			{
				a = 1.772453850905516; // clothoid inflection time
			}
			double a2 = a*a/2d;

			// Fresnel's integral at some point a2;
			// Coord - point Fresnel's integral;
			double azimuth, CoordX, CoordY;
			bool CheckSignOfABREldering = false;
			Point3D TempPoint;

			// polar to euclidean;
			CalcClothCoord(a2, out CoordX, out CoordY);
			pointProjected = new Point3D(CoordX, CoordY);

			azimuth = pointProjected.AzimutTo(pointToProject);

			offset = pointProjected.ClosestDistance(pointToProject, true);

			// check sign of the value of ABREldering
			if(azimuth > Math.PI/2 - a2 &&
				azimuth < 3*Math.PI/2 - a2)
			{
				CheckSignOfABREldering = false;
			}
			else
			{
				CheckSignOfABREldering = true;
			}

			// Points at or before the origin project to distance 0, with offset equal to their
			// signed Y.
			if(pointToProject.X < 0.000001)
			{
				distanceAlongSegment = 0;
				offset = pointToProject.Y;
				return;
			}
			// 180 degree bypass clothoid
			if(CheckSignOfABREldering)
			{
				// pointToProject symmetrically on the other side of the tangent
				TempPoint = pointToProject.Symmetric(new Vector(pointProjected, new Point3D(pointProjected.X - pointProjected.Y/Math.Tan(a2), 0)));
				// the same calculation as above
				if(TempPoint.X < 1.772453850905516)
				{
					a = TempPoint.X;
				}
				else
				{
					a = 1.772453850905516;
				}

				a2 = a*a/2;
				// polar to euclidean
				CalcClothCoord(a2, out CoordX, out CoordY);
				pointProjected.Set(CoordX, CoordY);

				// azimut from TempPoint to BorderPoint with TempPoint
				azimuth = pointProjected.AzimutTo(TempPoint);
				
				offset = pointProjected.ClosestDistance(TempPoint, true);
			}
			// проекция по ABREldering
			int iKn = 0;
			for(iKn = 0; iKn <= 5; iKn++)
			{
				// Point3D orientation specifies the angle sign
				// graphics formulas: aa = Pi - a2 - azimuth;
				double e = azimuth - (Math.PI - a2);

				// The correction angle comes from the offset and the local curvature a; the step
				// then shortens a by theta/a.
				double Stg = offset*a*Math.Sin(e)/(1+offset*a*Math.Cos(e));
				d = Math.Atan(Stg)/a;				// theta

				// limiting the amount by which the distance can be changed from the previous value
				double bb = a - d; // calculated value (d - theta)

				// here the value of a is limited - a minimal value;
				// when the theta value is too high the integral can't give exact results (only approximations)
				if(bb < 0.00001)
				{
					bb = 0.00001;
				}
				// desired accuracy was achieved, the search will be stopped
				if(Math.Abs(d) < .00000001)
				{
					break;
				}
				a = bb;
				// polar to euclidean
				a2 = a*a/2;
				CalcClothCoord(a2, out CoordX, out CoordY);
				pointProjected.Set(CoordX, CoordY);

				if(CheckSignOfABREldering)
				{
					// pointToProject symmetrically on the other side of the tangent
					TempPoint = pointToProject.Symmetric(new Vector(pointProjected, new Point3D(pointProjected.X - pointProjected.Y/Math.Tan(a2), 0)));

					// azimut from the reference point to the other border point
					azimuth = pointProjected.AzimutTo(TempPoint);
					// distance from BorderPoint to TempPoint
					offset = pointProjected.ClosestDistance(TempPoint, true);
				}
				// azimut from the given point to BorderPoint
				azimuth = pointProjected.AzimutTo(pointToProject);

				// distance from BorderPoint to pointToProject
				offset = pointProjected.ClosestDistance(pointToProject, true);
			} // end for

			// After six steps without reaching 1e-8, the result is marked as failed with NaN and
			// an empty point.
			if(iKn > 5 || Math.Abs(d) > 0.00000001)
			{
				// no convergence
				offset = Double.NaN;
				a = Double.NaN;
				pointProjected.IsEmpty = true;
			}
			distanceAlongSegment = a;
		}

		#endregion statics
	}
}
