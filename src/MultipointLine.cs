/*
 * Models a polyline as an ordered list of points, where each neighbouring pair forms a straight
 * segment, and answers queries by distance along it. Add keeps a running length as points are
 * appended, and OnClear sets it back to zero. ComputePointAlong and CalcDirectionAtDist call
 * GetSegmentAtDist to find the segment that holds a distance and how far along the polyline that
 * segment starts, then pass the rest of the distance to a Line. ProjectPoint instead tests every
 * segment and keeps the best result.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZENLARIX.Geometry
{
   public class MultipointLine : Point3DCollection, ISegment
   {			
      /// <summary>
      /// Running total kept by Add and reset by a clear; inserts through PointStart, PointEnd or
      /// List bypass Add and leave it stale.
      /// </summary>
      double m_Length;

      #region IGeometry

      /// <summary>
      /// Setting IsEmpty to true clears the points, and with them m_Length.
      /// </summary>
      public bool IsEmpty { get { return List.Count == 0; } set { if(value) List.Clear(); } }

      public GeometryType GeometryType { get { return GeometryType.MultipointLine; } }

      public IList List { get { return base.List; } }

      #endregion

      #region ISegment

      /// <summary>
      /// On an empty line the getter returns a default Point3D and the setter does nothing;
      /// otherwise the setter inserts a new first point and does not replace the existing one.
      /// </summary>
      public Point3D PointStart { get { return (IsEmpty) ? new Point3D() : (Point3D)List[0]; } set { if(!IsEmpty) List.Insert(0, value); } }

      /// <summary>
      /// Same empty handling as PointStart; the setter appends a new last point.
      /// </summary>
      public Point3D PointEnd { get { return (IsEmpty) ? new Point3D() : (Point3D)List[List.Count - 1]; } set { if(!IsEmpty) List.Add(value); } }

      public double Length { get { return m_Length; } }

      #endregion
		
      public MultipointLine()
      {
      }

      /// <summary>
      /// Each point is cloned and appended through Add, so the copy rebuilds its own length from
      /// its points.
      /// </summary>
      public MultipointLine(MultipointLine other)
      {
         this.List.Clear();

         foreach(Point3D pt in other.List)
            this.Add((Point3D)pt.Clone());
      }

      public override object Clone()
      {
         return new MultipointLine(this);
      }

      #region ISegment operations

      public Point3D ComputePointAlong(double distance)
      {
         double dLengthBefore;
         ISegment seg = GetSegmentAtDist(out dLengthBefore, distance);
         if(seg != null)
         {
            // Turns the overall distance into a distance within the found segment; with segment
            // lengths 3 and 4, a distance of 5 selects the second segment at local distance 2.
            double dLength = distance - dLengthBefore;
            
            if(Math.Sign(dLength) >= 0)
               return seg.ComputePointAlong(dLength);
            
            return seg.PointEnd;  // The length was very small and resulted in a negative number
         }
         // A negative distance, a distance past the total length, or fewer than two points gives a
         // default Point3D.
         return new Point3D();
      }
      
      public Point3D ComputePointAlong(double distance, double offset)
      {
         double dLengthBefore;
         ISegment seg = GetSegmentAtDist(out dLengthBefore, distance);
         if(seg != null)
            return seg.ComputePointAlong(distance - dLengthBefore, offset);

         return new Point3D();
      }

      public double CalcDirectionAtDist(double distance)
      {
         double dLengthBefore;
         ISegment seg = GetSegmentAtDist(out dLengthBefore, distance);

         if(seg != null)
            return seg.CalcDirectionAtDist(distance - dLengthBefore);
         
         // NaN means no segment was found, under the same conditions as ComputePointAlong.
         return double.NaN;
      }

      public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
      {
         // Starting at double.MaxValue lets the first segment always win; with fewer than two
         // points these starting values are what the caller receives.
         double dOffset = double.MaxValue;
         double dDistance = double.NaN;
         double dLength = 0.0;
         Point3D ptProj = new Point3D();

         if(Count > 1)
         {
            for(int i = 0; i < Count - 1; i++)
            {
               Line line = new Line(this[i], this[i + 1]);
               // The out parameters hold each segment's result for a moment and are overwritten
               // with the best values after the loop.
               line.ProjectPoint(out pointProjected, out distanceAlongSegment, out offset, pointToProject);
 
               // The strict comparison keeps the earliest segment when offsets are equal.
               if(offset < dOffset)
               {
                  dOffset = offset;
                  // Adds the length of the earlier segments to turn the distance along this
                  // segment into a distance along the whole line.
                  dDistance = dLength + distanceAlongSegment;
                  ptProj = pointProjected;
               }

               dLength += line.Length;
            }
         }

         offset = dOffset;
         distanceAlongSegment = dDistance;
         pointProjected = ptProj;
      }
      #endregion


      public override void Add(Point3D point)
      {
         // Adds the gap from the current last point, so the first point adds nothing.
         if(List.Count > 0)
            m_Length += this[Count - 1].ClosestDistance(point, true);
         
         base.Add(point);
      }

      protected override void OnClear()
      {
         m_Length = 0;
      }


      #region Private methods

      /// <summary>
      /// Get the line segment at distance along this MultipointLine
      /// </summary>
      /// <param name="length">The distance from the distance to the start to the beginning of the returned line</param>
      /// <param name="distance">distance along this MultipointLine</param>
      /// <returns></returns>
      private ISegment GetSegmentAtDist(out double length, double distance)
      {
         length = 0.0;
         // Negative distances map to no segment; a NaN distance makes Math.Sign throw
         // ArithmeticException.
         if(Math.Sign(distance) < 0)
            return null;

         if(Count > 1)
         {
            double dLastLength = 0.0;

            for(int i = 0; i < Count - 1; i++)
            {
               // Segment lengths are worked out again here and not read from m_Length, so this
               // walk does not depend on the running total.
               dLastLength = this[i].ClosestDistance(this[i + 1], true);
               length += dLastLength;
               
               // The strict comparison gives a distance that lands on a vertex to the next
               // segment; with lengths 3 and 4, a distance of 3 selects the second segment at
               // local 0.
               if(distance < length)
               {
                  Line lineSeg = new Line(this[i], this[i + 1]);
                  length -= dLastLength;
                  return lineSeg;
               }
            }
            // Only a distance equal to the total within MyMath.Equal reaches here, and it maps to
            // the end of the last segment; with lengths 3 and 4, a distance of 7 returns the last
            // segment with 3 before it.
            if(MyMath.Equal(length, distance)) // May be equal within tolerance-limits
            {
               Point3D ptSt = this[Count - 2];
               Point3D ptEnd = this[Count - 1];
               length -= dLastLength;
               Line lineSeg = new Line(ptSt, ptEnd);
               return lineSeg;
            }
         }
         return null;
      }
      #endregion
   }
}
