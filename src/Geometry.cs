namespace ZENLARIX.Geometry
{
	#region Geometry enumeration

	/// <summary>
	///		Enumeration for the different types of geometry.
	/// </summary>
	public enum GeometryType
	{
		/// <summary>
		/// Every member has an explicit value, so renumbering one changes what any code casting
		/// this enum to int sees.
		/// </summary>
		Unknown							=	0,
		Point3D							=	1,
		Line							=	2,
		MultipointLine					=	3,
		CircularArc						=	4,
		Clothoid						=	5, 
		Parabola						=	6,
		Segment							=	7,
		/// <summary>
		/// Polyline reports this value from its GeometryType property.
		/// </summary>
		Polyline						=	8,
		Alignment						=	9,
		Area							=   10,
		TerrainModel					=	11,
	} // End of GeometryType Enumeration

	#endregion

	/// <summary>
	///		Abstract Class for basic geometric objects like Point, Vector and Line.
	/// </summary>
	public abstract class Geometry
	{		
		#region Class constructors and destructor.

		/// <summary>
		///		Default contructor for the Geometry class.
		/// </summary>
		protected Geometry()
		{
		} // End of Geometry::Geometry() constructor

		#endregion
	}//End of Geometry class
}//End of ZENLARIX.Geometry namespace
