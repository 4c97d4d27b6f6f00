/*
 * Stores an axis-aligned rectangle as four doubles with y increasing upward, so Height is Top
 * minus Bottom. Empty is built from extreme sentinel values that IsEmpty recognises. operator+
 * returns the other rectangle unchanged when one side is empty, and otherwise forms the union of
 * the two bounds.
 */
using System;

namespace ZENLARIX.Geometry
{
   /// <summary>
   /// This is a structure.  C# doesn't have the rich access to memory semantics that C++ does, so we can't exactly copy the
   /// CRect class here, but we can get close (and should be close enough)
   /// </summary>
   public struct RectangleD
   {
      private double m_Left;
      private double m_Top;
      private double m_Right;
      private double m_Bottom;

      public double Left { get { return m_Left; } set { m_Left = value; } }
      public double Top { get { return m_Top; } set { m_Top = value; } }
      public double Right { get { return m_Right; } set { m_Right = value; } }
      public double Bottom { get { return m_Bottom; } set { m_Bottom = value; } }

      /// <summary>
      /// The setters keep Left and Bottom fixed and move Right or Top.
      /// </summary>
      public double Width { get { return m_Right - m_Left; } set { m_Right = m_Left + value; } }
      public double Height { get { return m_Top - m_Bottom; } set { m_Top = m_Bottom + value; } }

      public static RectangleD Empty
      {
         // Left and Bottom get double.MaxValue, while Right and Top get double.MinValue; IsEmpty
         // detects this through Top.
         get { return new RectangleD(double.MaxValue, double.MinValue, double.MinValue, double.MaxValue); }
      }

      public bool IsEmpty
      {
         // Any one sentinel marks the rectangle empty; a default rectangle of all zeros is not
         // empty.
         get { return double.MinValue == m_Left || double.MaxValue == m_Right || double.MinValue == m_Top || double.MaxValue == m_Bottom; }
      }

      public RectangleD(double left, double right, double top, double bottom)
      {
         m_Left = left;
         m_Right = right;
         m_Top = top;
         m_Bottom = bottom;
      }

      public RectangleD(RectangleD rect)
      {
         m_Left = rect.Left;
         m_Right = rect.Right;
         m_Top = rect.Top;
         m_Bottom = rect.Bottom;
      }

      public bool Contains(Point3D point)
      {
         // Strict comparisons leave points on the border outside the rectangle.
         if (point.X > m_Left && point.X < m_Right &&
             point.Y > m_Bottom && point.Y < m_Top)
            return true;

         return false;
      }

      public static RectangleD operator+(RectangleD op1, RectangleD op2)
      {
         // handle special cases
         if (op1.IsEmpty)
            return op2;
         if (op2.IsEmpty)
            return op1;

         // follow cRect operator+ definition
         ZENLARIX.Geometry.RectangleD rectNew = new RectangleD();
         rectNew.Left = Math.Min(op1.Left, op2.Left);
         rectNew.Right = Math.Max(op1.Right, op2.Right);
         rectNew.Top = Math.Max(op1.Top, op2.Top);
         rectNew.Bottom = Math.Min(op1.Bottom, op2.Bottom);

         return rectNew;
      }

      public override string ToString()
      {
         // X and Y report the lower-left corner, Left and Bottom.
         return String.Format("[X={0} Y={1} Width={2} Height={3}]", Left, Bottom, Width, Height);
      }
   }
}
