using System;

namespace ZENLARIX.Geometry
{
	/// <summary>
	/// Parabolic segment.
	/// </summary>
	public class Parabola : ISegment
	{
		private double _SlopeIn = Double.NaN;
		private double _SlopeOut = Double.NaN;
		private Point3D _PointStart;
		private Point3D _PointEnd;

		public Parabola(Point3D startPoint, Point3D endPoint, double slopeIn, double slopeOut)
		{
			_PointStart = startPoint;
			_PointEnd = endPoint;
			_SlopeIn = slopeIn;
			_SlopeOut = slopeOut;
		}

		public Parabola(Parabola other)
		{
			if(other.PointStart != null)
			{
				_PointStart = (Point3D)other.PointStart.Clone();
			}
			if(other.PointEnd != null)
			{
				_PointEnd = (Point3D)other.PointEnd.Clone();
			}
			_SlopeIn = other.SlopeIn;
			_SlopeOut = other.SlopeOut;
		}

		public double Parameter
		{
			get
			{
				// Horizontal length per unit change in slope; equal slopes divide by zero and give
				// infinity or NaN.
				return this.Length/(_SlopeOut - _SlopeIn);
			}
		}

		public double SlopeIn
		{
			get
			{
				return _SlopeIn;
			}
			set
			{
				_SlopeIn = value;
			}
		}
		
		public double SlopeOut
		{
			get
			{
				return _SlopeOut;
			}
			set
			{
				_SlopeOut = value;
			}
		}

		public Point3D PointStart
		{
			get
			{
				return _PointStart;
			}
			set
			{
				_PointStart = value;
			}
		}

		public Point3D PointEnd
		{
			get
			{
				return _PointEnd;
			}
			set
			{
				_PointEnd = value;
			}
		}

		public double Length
		{
			get
			{
				// Length is the horizontal run in X, not the arc length, and it is negative when
				// the end lies left of the start.
				return _PointEnd.X - _PointStart.X;
			}
		}

		#region ISegment
		public Point3D ComputePointAlong(double distance)
		{
			// Height gain at horizontal distance x is x·g1 + x²/(2K); with g1 = 0.02, K = 1000 and
			// x = 100 it is 2 + 5 = 7.
			double y = distance*SlopeIn + distance*distance/(Parameter*2);
			return new Point3D(
				_PointStart.X + distance,
				_PointStart.Y + y);
		}

		public Point3D ComputePointAlong(double distance, double offset)
		{
			return ComputePointAlong(distance).ComputePoint(CalcDirectionAtDist(distance) + Math.PI/2, offset);
		}

		public double CalcDirectionAtDist(double distance)
		{
			// The slope grows linearly from SlopeIn by distance/K; its tangent is turned into an
			// azimuth, so a level tangent points along +X (π/2).
			double slope = SlopeIn + distance/Parameter;
			return MyMath.SwitchMathSurveyAngle(Math.Atan(slope));
		}

		public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
		{
			// The curve is projected on vertically: the point's horizontal distance, kept on the
			// curve's run.
			distanceAlongSegment = Math.Max(0, Math.Min(Length, pointToProject.X - _PointStart.X));
			pointProjected = ComputePointAlong(distanceAlongSegment);
			offset = pointProjected.ClosestDistance(pointToProject, true);
		}

		public RectangleD BoundRect
		{
			get
			{
				// A crest or sag (slopes of opposite signs) reaches its highest or lowest point
				// where the slope is 0, at the distance -SlopeIn·K.
				double yTurn = (SlopeIn*SlopeOut < 0) ? ComputePointAlong(-SlopeIn*Parameter).Y : _PointStart.Y;
				return new RectangleD(
					Math.Min(_PointEnd.X, _PointStart.X),
					Math.Max(_PointEnd.X, _PointStart.X),
					Math.Max(Math.Max(_PointEnd.Y, _PointStart.Y), yTurn),
					Math.Min(Math.Min(_PointEnd.Y, _PointStart.Y), yTurn)
					);
			}
		}

		public GeometryType GeometryType
		{
			get
			{
				return GeometryType.Parabola;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// A NaN entry slope marks the parabola as empty; setting IsEmpty to true clears
				// that slope.
				return Double.IsNaN(_SlopeIn);
			}
			set
			{
				if(value)
				{
					_SlopeIn = Double.NaN;
				}
			}
		}
		public object Clone()
		{
			return new Parabola(this);
		}
		#endregion ISegment
	}
}
