using System;

namespace ZENLARIX.Geometry

{
	/// <summary>
	///		Represents a Polyline.
	/// </summary>
	public class Polyline : SegmentCollection, ISegment, IGeometry, ICloneable
	{
		#region Properties

		/// <summary>
        ///		Gets the type of the geometry represented by this class.
        /// </summary>
        public override GeometryType GeometryType
        {
            get	{ return GeometryType.Polyline; }
		} // End of Polyline.GeometryType property
		

		/// <summary>
		///		Gets the length of this Polyline.
		/// </summary>
		public double Length
		{
			get
			{
				double	nLength	=	0;


				foreach(ISegment sgCurrSegment in this)
					nLength += sgCurrSegment.Length;
				// Next Segment


				return nLength;
			}
		} // End of Polyline.Length property

		#endregion

		#region Constructors and destructor


		/// <summary>
		///		Initializes the Polyline class.
		/// </summary>
		public Polyline() : base()
		{
		} // End of Polyline.Polyline() constructor


		/// <summary>
		///		Copy constructor.
		/// </summary>
		public Polyline(Polyline other) : base()
		{
			List.Clear();

			// Clones go through Add, so BoundRect grows from the base constructor's empty value
			// to the source's.
			foreach(ISegment sgCurrSegment in other.List)
				this.Add((ISegment)sgCurrSegment.Clone());
			// Next Segment
		} // End of Polyline.Polyline() constructor


		/// <summary>
		///		Creates a copy of this Polyline.
		/// </summary>
		public override object Clone()
		{
			return	new Polyline(this);
		} // End of Polyline.Clone() method

		#endregion

		#region Methods

		/// <summary>
		///		Computes a Point3D distance along this alignment from its start point.
		///		The distance they are asking for requires us to know which segment it's on in our Polyline.
		///		Then once we get that, let that Segment compute it's point.
		/// </summary>
		public Point3D ComputePointAlong(double distance)
		{
			double	lengthPreSegment;
			// The local distance is the requested one minus the lengths before the segment. With
			// segments of 10 and 5, a distance of 12 lands in the second segment at 2.
			ISegment	curSegment = GetSegmentAtDist(out lengthPreSegment, distance);

			// Past the end, or on an empty Polyline, there is no segment and a default Point3D is
			// returned.
			if (curSegment != null)
				return	curSegment.ComputePointAlong(distance - lengthPreSegment);
			// End if


			return new Point3D();
		} // End of Polyline.ComputePointAlong() method


		/// <summary>
		///		Computes a Point3D distance along this Polyline from its start point, offset to the
		///		right of it (a negative offset: to the left), by the Segment the distance is on.
		/// </summary>
		public Point3D ComputePointAlong(double distance, double offset)
		{
			double	lengthPreSegment;
			ISegment	curSegment = GetSegmentAtDist(out lengthPreSegment, distance);

			if (curSegment != null)
				return	curSegment.ComputePointAlong(distance - lengthPreSegment, offset);
			// End if


			return new Point3D();
		} // End of Polyline.ComputePointAlong() method


		/// <summary>
		///		Computes the direction at a distance along this Polyline from its start point.
		///		The distance they are asking for requires us to know which segment it's on in our Polyline.
		///		Then once we get that, let that Segment compute its direction.
		/// </summary>
		public double CalcDirectionAtDist(double distance)
		{
			double		lengthPreSegment;
			ISegment	curSegment = GetSegmentAtDist(out lengthPreSegment, distance);


			// Returns NaN for an empty Polyline or a distance beyond the end.
			if (curSegment != null)
				return	curSegment.CalcDirectionAtDist(distance - lengthPreSegment);
			else if( List.Count > 0 && MyMath.Equal( lengthPreSegment, distance, 3 ) )
			{
				curSegment = (ISegment)List[ List.Count - 1 ];
				return curSegment.CalcDirectionAtDist(distance - lengthPreSegment);
			}
			// End if


			return double.NaN;
		} // End of Polyline.CalcDirectionAtDist() method


		/// <summary>
		///		Projects a Point3D onto the Polyline, and return a local coordinate to that point in
		///		relation to the point passed in.
		/// </summary>
		public void ProjectPoint(out Point3D pointProjected,
								 out double distanceAlongSegment,
								 out double offset,
								 Point3D pointToProject)
		{
			// Create some local variables.
			double		offsetMin = double.MaxValue;
			// On an empty Polyline the results stay at MaxValue, NaN and a default Point3D.
			double		distAlongMin = double.NaN;
			double		nDistAlongSegment = 0;
			Point3D		pointMin = new Point3D();
			
			// Iterate through each segment.
			foreach(ISegment curSegment in this)
			{
				// Get the local coords to the point passed in
				curSegment.ProjectPoint(out pointProjected,
										out distanceAlongSegment,
										out offset,
										pointToProject);
				
				
				// If the distance we have computed is less then the previous distances, then store the results
				// and then compute the distance along
				if (offsetMin > offset)
				{
					// Store results.
					offsetMin = offset;
					// The distance is measured along the whole Polyline; a point 3 into the second
					// segment after a first of 10 gives 13.
					distAlongMin = nDistAlongSegment + distanceAlongSegment;
					pointMin = pointProjected;
				} // End if
				
				
				// Increment the distance along our alignment
				nDistAlongSegment += curSegment.Length;
			} // End foreach segment


			// Assign our results
			offset = offsetMin;
			// The smallest offset wins, and on a tie the earlier segment is kept because the
			// comparison is strict.
			distanceAlongSegment = distAlongMin;
			pointProjected = pointMin;
		} // End of Polyline.ProjectPoint() method

		#endregion

		#region Helper Methods

		private ISegment GetSegmentAtDist(out double length, double distance)
		{
			// An empty Polyline returns null with length 0.
			length = 0;
			ISegment historySegment = null;
			
			if ( this.Count > 0)
			{			
				foreach(ISegment curSegment in this)
				{
					// Strict > puts a distance exactly on a boundary in the next segment; with
					// segments of 10 and 5, a distance of 10 gives the second segment at 0.
					if ((length + curSegment.Length) > distance)
					{
						// We've found the segment then, break out of the loop.
						historySegment	= curSegment;

						break;
					}
					else
						length = length + curSegment.Length;
				} // End foreach

				// If we haven't found the segment, they could have been asking for a point
				// far along the alignment we might return history segment as null or, they
				// were asking for the end point, so we'll return the end segment instead
				if (historySegment == null && MyMath.Equal(length, distance, 3))
				{
					// The distance matched the total length per MyMath.Equal, so the last segment
					// is returned with length rewound to its start. With segments of 10 and 5, a
					// distance of 15 gives length 10 and a local distance of 5.
					historySegment	= (ISegment)List[List.Count - 1];
					length	= length - historySegment.Length;
				}
			}

			return historySegment;
		} // End of Polyline.GetSegmentAtDist() method

		#endregion
	} // End of Polyline class
} // End of ZENLARIX.Geometry namespace
