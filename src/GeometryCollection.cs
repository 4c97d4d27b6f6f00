using System;
using System.Collections;

namespace ZENLARIX.Geometry
{
	/// <summary>
	///		Represents a GeometryCollection.
	/// </summary>
	public class GeometryCollection : CollectionBase, ICloneable
	{
		#region Class Data Members

		// Collections Bound Rect
		private RectangleD		m_BoundRect;

		#endregion

		#region Class Properties


		/// <summary>
		///		Gets or sets the boudning rectangle for this GeometryCollection.
		/// </summary>
		public ZENLARIX.Geometry.RectangleD BoundRect
		{
			get	{ return m_BoundRect; }

			// Assigning replaces the running union that Add grows with +=.
			set	{ m_BoundRect = value; }
		} // End of GeometryCollection.BoundRect property

		#endregion

		#region Class Constructors

		/// <summary>
		///		Initializes the GeometryCollection class.
		/// </summary>
		public GeometryCollection() : base()
		{
			// Initialize Bound Rect.
			m_BoundRect.Left	=	double.MaxValue;
			// The same inverted empty bound as SegmentCollection: Left and Bottom at MaxValue,
			// Right and Top at MinValue, merged into by the first Add.
			m_BoundRect.Top		=	double.MinValue;
			m_BoundRect.Right	=	double.MinValue;
			m_BoundRect.Bottom	=	double.MaxValue;
    	} // End of GeometryCollection.GeometryCollection() constructor
		

		/// <summary>
        ///		Initializes the GeometryCollection class. Deep copy.
        /// </summary>
        public GeometryCollection(GeometryCollection rOther)
		{
			// Initialize Bound Rect
			m_BoundRect.Left	=	double.MaxValue;
			// Starts empty, and Add rebuilds the bound from the cloned geometries.
			m_BoundRect.Top		=	double.MinValue;
			m_BoundRect.Right	=	double.MinValue;
			m_BoundRect.Bottom	=	double.MaxValue;

			// Add clones of the Geometries
			foreach( IGeometry geom in rOther)
				this.Add((IGeometry)geom.Clone());
		} // End of GeometryCollection.GeometryCollection() constructor

        #endregion


		#region Class Methods

		/// <summary>
		///		Creates a copy of this GeometryCollection.
		/// </summary>
		public object Clone()
		{
			// This is a deep copy; each geometry is cloned, and the collection overload of Add
			// clones as well.
			return	new GeometryCollection(this);
		} // End of GeometryCollection.Clone() method

		#endregion

		#region Class properties


		/// <summary>
		///		Gets or sets the individual Geometries in the collection.
		/// </summary>
		public IGeometry this[int index]
		{
			get	{ return (IGeometry)List[index]; }
			// Replacing an item leaves BoundRect unchanged.
			set	{ List[index] = value; }
		} // End of GeometryCollection.this property

		#endregion

		#region Class Methods


		/// <summary>
		///		Adds an IGeometry object to the GeometryCollection.
		/// </summary>
		public void Add(IGeometry geometry)
		{
			// Add Geometry
			List.Add(geometry);
			
			// Update our BoundRect.
			BoundRect += geometry.BoundRect;
		} // End of GeometryCollection.Add() method


		/// <summary>
		///		Adds an entire collection of Geometries.
		/// </summary>
		public void Add(GeometryCollection geometryCollection)
		{
			// Iterate through each geometry in the collection.
			foreach(IGeometry geom in geometryCollection)
			{
				// Add Geometry
				List.Add(geom.Clone());
			} // Next Geometry
			
			// Update our BoundRect.
			BoundRect += geometryCollection.BoundRect;
		} // End of GeometryCollection.Add() method

		
		/// <summary>
		///		Removes a geometry from our collection.
		/// </summary>
		public void Remove(IGeometry geometry)
		{
			// BoundRect changes only in Add, Insert and Clear, so removing leaves it as it was.
			List.Remove(geometry);
		} // End of GeometryCollection.Remove() method
		
		
		/// <summary>
		///		Inserts an IGeometry into our collection at the desired index.
		/// </summary>
		public void Insert(int index, IGeometry geometry)
		{
			List.Insert(index, geometry);

			// Update our BoundRect.
			BoundRect += geometry.BoundRect;
		} // End of GeometryCollection.Insert() method


		/// <summary>
        ///		Clears all of the Geometries out of our Collection.
        /// </summary>
		public new void Clear()
		{
			// Simply clear our inerhited list.
			base.Clear();
			
			// Reset our BoundRect
			m_BoundRect.Left	=	double.MaxValue;
			// Restores the inverted empty bound that the constructors set.
			m_BoundRect.Right	=	double.MinValue;
			m_BoundRect.Top		=	double.MinValue;
			m_BoundRect.Bottom	=	double.MaxValue;
		} // End of GeometryCollection.Clear() method

		#endregion
	} // End of GeometryCollection class
} // End of ZENLARIX.Geometry namespace
