using System;
using System.Collections;

namespace ZENLARIX.Geometry
{
	/// <summary>
	///		Represents a collection of ISegmets.
	/// </summary>
	public class SegmentCollection : CollectionBase, ICloneable
	{
		#region Class Data Members

		// Collections Bound Rect
		private RectangleD		m_BoundRect;

		#endregion

		#region Class Properties

		/// <summary>
		///		Gets or sets the individual ISegments in the collection.
		/// </summary>
		public ISegment this[int nId]
		{
			get	{ return (ISegment)List[nId]; }
			set	{ List[nId]	=	value; }
		} // End of SegmentCollection.this property


		/// <summary>
		///		Gets or sets the boudning rectangle for this SegmentCollection.
		/// </summary>
		public ZENLARIX.Geometry.RectangleD BoundRect
		{
			// BoundRect is the running union that Add grows with +=; assigning it replaces that
			// union outright.
			get	{ return m_BoundRect; }

			set	{ m_BoundRect = value; }
		} // End of SegmentCollection.BoundRect property

		/// <summary>
		///		Gets or sets whether this SegmentCollection is empty or not.
		/// </summary>
		public virtual bool IsEmpty
		{
			// Setting it to true clears every segment; false leaves them.
			get	{ return (List.Count == 0); }
			set	{ if (value) List.Clear(); }
		} // End of SegmentCollection.IsEmpty property


		/// <summary>
		///		Gets the type of the geometry represented by this class.
		/// </summary>
		public virtual GeometryType GeometryType
		{
			get	{ return GeometryType.Segment; }
		} // End of SegmentCollection.GeometryType property


		/// <summary>
		///		Gets or sets the start point of this SegmentCollection.
		/// </summary>
		public virtual ZENLARIX.Geometry.Point3D PointStart
		{
			get
			{ 
				// An empty SegmentCollection returns a default Point3D.
				return	(!IsEmpty) ? ((ISegment)List[0]).PointStart : new Point3D(); // End if
			}
			// Only the first segment's start moves; no other segment is adjusted.
			set
			{
				// Only adjust the start point if the list has at least one segment.
				if (!IsEmpty)
					 ((ISegment)List[0]).PointStart = value;
				// End if
			}
		} // End of SegmentCollection.PointStart property


		/// <summary>
		///		Gets or sets the end point of this SegmentCollection.
		/// </summary>
		public virtual ZENLARIX.Geometry.Point3D PointEnd
		{
			get
			{ 
				return	(!IsEmpty) ? ((ISegment)List[(List.Count - 1)]).PointEnd : new Point3D(); // End if
			}

			set
			{
				// Only adjust the end point if the list has at least one segment.
				if (!IsEmpty)
					((ISegment)List[(List.Count - 1)]).PointEnd = value;
				// End if
			}
		} // End of SegmentCollection.PointEnd property

		#endregion

		#region Class Constructors

		/// <summary>
		///		Initializes the SegmentCollection class.
		/// </summary>
		public SegmentCollection() : base()
		{
			// Initialize Bound Rect.
			m_BoundRect.Left	=	double.MaxValue;
			// An empty collection gets an inverted rectangle: Left and Bottom at MaxValue, Right
			// and Top at MinValue. This is the empty value that the first += in Add merges into.
			m_BoundRect.Top		=	double.MinValue;
			m_BoundRect.Right	=	double.MinValue;
			m_BoundRect.Bottom	=	double.MaxValue;
    	} // End of SegmentCollection.SegmentCollection() constructor
		

		/// <summary>
        ///		Initializes the SegmentCollection class. Deep copy.
        /// </summary>
        public SegmentCollection(SegmentCollection rOther)
		{
			// Initialize Bound Rect
			m_BoundRect.Left	=	double.MaxValue;
			// Starts from the same empty bound, and Add rebuilds it from the cloned segments.
			m_BoundRect.Top		=	double.MinValue;
			m_BoundRect.Right	=	double.MinValue;
			m_BoundRect.Bottom	=	double.MaxValue;
			
			// Add clones of the Segments
			foreach( ISegment sgmt in rOther)
				this.Add((ISegment)sgmt.Clone());
		} // End of SegmentCollection.SegmentCollection() constructor

        #endregion


		#region Class Methods

		/// <summary>
		///		Creates a copy of this SegmentCollection.
		/// </summary>
		public virtual object Clone()
		{
			// This is a deep copy: every segment is cloned.
			return	new SegmentCollection(this);
		} // End of SegmentCollection.Clone() method


		/// <summary>
		///		Adds an ISegment object to the SegmentCollection.
		/// </summary>
		public void Add(ISegment segment)
		{
			// Add Segment
			List.Add(segment);
			
			// Update our BoundRect.
			BoundRect += segment.BoundRect;
		} // End of SegmentCollection.Add() method


		/// <summary>
		///		Adds an entire collection of Segments
		/// </summary>
		public void Add(SegmentCollection segmentCollection)
		{
			// Iterate through each segment in the collection.
			foreach(ISegment sgCurrSegment in segmentCollection)
			{
				// Add Segment
				List.Add(sgCurrSegment);
			} // Next Segment
			
			// Update our BoundRect.
			BoundRect += segmentCollection.BoundRect;
		} // End of SegmentCollection.Add() method

		
		/// <summary>
		///		Removes a segment from our collection.
		/// </summary>
		public void Remove(ISegment segment)
		{
			// BoundRect changes only in Add, Insert and Clear; removing or replacing a segment
			// leaves it as it was.
			List.Remove(segment);
		} // End of SegmentCollection.Remove() method
		
		
		/// <summary>
		///		Inserts an ISegment into our collection at the desired index.
		/// </summary>
		public void Insert(int index, ISegment segment)
		{
			List.Insert(index, segment);

			// Update our BoundRect.
			BoundRect += segment.BoundRect;
		} // End of SegmentCollection.Insert() method


		/// <summary>
        ///		Clears all of the Segments out of our Collection.
        /// </summary>
		public new void Clear()
		{
			// Simply clear our inerhited list.
			base.Clear();
			
			// Reset our BoundRect
			m_BoundRect.Left	=	double.MaxValue;
			// Restores the same inverted empty bound that the constructors set.
			m_BoundRect.Right	=	double.MinValue;
			m_BoundRect.Top		=	double.MinValue;
			m_BoundRect.Bottom	=	double.MaxValue;
		} // End of SegmentCollection.Clear() method

		#endregion
	} // End of SegmentCollection class
} // End of ZENLARIX.Geometry namespace
