using System;

namespace ZENLARIX.Geometry
{
   public interface IGeometry : ICloneable
	{
      bool IsEmpty { get; set; }
      /// <summary>
      /// The bounding rectangle may be RectangleD.Empty, whose inverted sentinels make it neutral
      /// under operator+.
      /// </summary>
      RectangleD BoundRect { get; }
      GeometryType GeometryType { get; }
   }

   public interface ISegment : IGeometry, ICloneable
   {
      Point3D PointStart { get; set; }
      Point3D PointEnd { get; set; }
      double Length { get; }

      /// <summary>
      /// Compute the point the specified distance along the line
      /// </summary>
      /// <param name="distance">The distance along the line</param>
      /// <returns></returns>
      Point3D ComputePointAlong(double distance);
      
      /// <summary>
      /// Compute the point the specified distance along the line, at the specified distance away (perp) from the line
      /// </summary>
      /// <param name="distance">The distance along the line</param>
      /// <param name="offset">The distance away from(to the right of) the line</param>
      /// <returns></returns>
      Point3D ComputePointAlong(double distance, double offset);
      
      /// <summary>
      /// Offset gives how far the point lies from the segment and distanceAlongSegment gives its
      /// position measured from PointStart.
      /// </summary>
      void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject);

      /// <summary>
      /// The distance is measured from PointStart, in the same units as Length.
      /// </summary>
      double CalcDirectionAtDist(double distance);
   }
}
