using System;

namespace ZENLARIX.Geometry
{
	/// <summary>
	///		Represents a Vector.
	/// </summary>
	public class Vector : ICloneable
	{
		#region Class Data Members

		private double			m_X		=	0;
		private double			m_Y		=	0;
		private double			m_Z		=	0;

		#endregion

		#region Class Properties

		/// <summary>
		///		Gets or sets X component of this Vector.
		/// </summary>
		public double X
		{
			get	{ return m_X; }
			set	{ m_X = value; }
		}

		/// <summary>
		///		Gets or sets Y component of this Vector.
		/// </summary>
		public double Y
		{
			get	{ return m_Y; }
			set	{ m_Y = value; }
		}

		/// <summary>
		///		Gets or sets Z component of this Vector.
		/// </summary>
		public double Z
		{
			get	{ return m_Z; }
			set	{ m_Z = value; }
		}

		/// <summary>
		///		Gets whether this Vector is 2- or 3-dimensional.
		/// </summary>
		public bool Is3D
		{
			// Z of NaN marks a 2D vector. The (x, y) constructor and SetPolar always set it, and
			// the default constructor leaves every component NaN, so a fresh Vector reads as 2D.
			get	{ return !Double.IsNaN(m_Z); }
		}

		#endregion


		#region Class constructors and destructor.


		/// <summary>
		///		Initializes the Vector class.
		/// </summary>
		public Vector()
		{
			// All three components start as NaN, so Norm, Angle and arithmetic on an unset vector
			// yield NaN until Set or the properties give it values.
			m_X = Double.NaN;
			m_Y = Double.NaN;
			m_Z = Double.NaN;
		} // End of Vector.Vector() constructor


		/// <summary>
		///		Initializes the Vector class.
		/// </summary>
		public Vector(double x, double y)
		{
			m_X = x;
			m_Y = y;
			m_Z = Double.NaN;
		} // End of Vector.Vector() constructor


		/// <summary>
		///		Initializes the Vector class.
		/// </summary>
		public Vector(double x, double y, double z)
		{
			m_X = x;
			m_Y = y;
			m_Z = z;
		} // End of Vector.Vector() constructor


		/// <summary>
		///		Initializes the Vector class.
		/// </summary>
		public Vector(Point3D point)
		{
			m_X = point.X;
			m_Y = point.Y;
			m_Z = point.Z;
		} // End of Vector.Vector() constructor


		/// <summary>
		///		Initializes the Vector class.
		/// </summary>
		public Vector(Point3D point1, Point3D point2)
		{
			// NaN minus anything is NaN, so if either point has a NaN Z the result is 2D.
			m_X = point2.X - point1.X;
			m_Y = point2.Y - point1.Y;
			m_Z = point2.Z - point1.Z;
		} // End of Vector.Vector() constructor


		/// <summary>
		///		Copy constructor.
		/// </summary>
		public Vector(Vector vector)
		{
			m_X = vector.X;
			m_Y = vector.Y;
			m_Z = vector.Z;
		} // End of Vector.Vector() constructor


		/// <summary>
		///		Creates a copy of this Vector.
		/// </summary>
		public object Clone()
		{
			// Copies through the copy constructor, so a 2D vector stays 2D.
			return new Vector(this);
		} // End of Vector.Clone() method

		#endregion


		#region Methods

		/// <summary>
		///		Initializes a Cartesian Vector.
		/// </summary>
		public void Set(double x, double y, double z)
		{
			m_X = x;
			m_Y = y;
			m_Z = z;
		} // End of Vector.Set() method


		/// <summary>
		///		Initializes a Polar Vector.
		/// </summary>
		public void SetPolar(double radius, double angle)
		{
			// The angle is in radians. The result is always 2D; for example, radius 2 and angle
			// π/2 give roughly (0, 2).
			m_X = radius * Math.Cos(angle);
			m_Y = radius * Math.Sin(angle);
			m_Z = Double.NaN;
		} // End of Vector.SetPolar() method
		

		/// <summary>
		///		Returns the Euclidean norm of this Vector.
		/// </summary>
		public double Norm()
		{
			// A NaN Z is left out rather than allowed to turn the norm into NaN; (3, 4) gives 5
			// and (1, 2, 2) gives 3.
			return (Is3D)?
						Math.Sqrt(m_X * m_X + m_Y * m_Y + m_Z * m_Z)
						:
						Math.Sqrt(m_X * m_X + m_Y * m_Y);
		} // End of Vector.Norm() method


		/// <summary>
		///		Multiples this Vector by another.
		/// </summary>
		public double DotProduct(Vector vector)
		{
			double	nDotProduct	=	0;

			// The Z term is added only when both vectors are 3D, so mixing 2D and 3D drops Z
			// instead of returning NaN.
			nDotProduct = m_X * vector.X + m_Y * vector.Y;

			if (Is3D && vector.Is3D)
				nDotProduct += m_Z * vector.Z;

			return nDotProduct;
		} // End of Vector.DotProduct() method

		
		/// <summary>
		///		Returns a vector that is perpendicular to this Vector and the one passed in.
		/// </summary>
		public Vector CrossProduct(Vector vector)
		{
			// With either side 2D the result is a 3D vector holding only the Z of the planar cross
			// product; (1, 0) × (0, 1) gives (0, 0, 1).
			if (Is3D && vector.Is3D)
				 return new Vector(m_Y * vector.Z - m_Z * vector.Y,
                                   m_Z * vector.X - m_X * vector.Z,
                                   m_X * vector.Y - m_Y * vector.X);
			else
				return new Vector(0,0,m_X * vector.Y - m_Y * vector.X);
		} // End of Vector.CrossProduct() method


		/// <summary>
		///		Computes and returns the angle measured counter-clockwise from the positive X axis
		///		to this Vector, to the reverse cosine function.
		/// </summary>
		public double Angle()
		{
			// The result lies in [0, 2π), and a norm at or below 1e-6 returns 0. For (0, -1), Acos
			// gives π/2 and the negative Y turns it into 3π/2.
			double		nAngle		=	0.0;
			double		nVecMag		=	this.Norm();


			// Check the vector has a non-zero length.
			if (nVecMag > 1e-6)
			{
				// Find dot product of this vector and x-axis to get angle of rotation.
				double	nDotProduct	=	this.DotProduct(new Vector(1,0));
			
				// Keep the cosine within the range of the reverse cosine function.
				if ((nDotProduct / nVecMag) >= 1.0)
					nAngle = 0.0;
				else
					nAngle = Math.Acos(nDotProduct / nVecMag);
				// End if		

				// Check whether Y is negative.
				if (m_Y < 0.0)
					nAngle = (Math.PI * 2.0) - nAngle;
				// End if
			}
			// End if


			// Return angle of rotation.
			return nAngle;
		} // End of Vector.Angle() method

		
		/// <summary>
		///		Computes and returns the angle to the Vector that was passed in.
		/// </summary>
		public double AngleTo(Vector vector)
		{
			// This is a plain difference of two [0, 2π) angles, so the result lies in (-2π, 2π)
			// and is not wrapped; from 350° to 10° it gives -340°.
			return vector.Angle() - this.Angle();
		} // End of Vector.AngleTo() method
		
		
		/// <summary>
		///		Modifies this Vector so that it is a unit vector.
		/// </summary>
		public void Normalize()
		{
			double		nNorm	=	this.Norm();

			
			// Check the vector doesn't have a 0 norm to avoid a 
			//	division by 0 in the code below.
			if (nNorm != 0)
			{
				// A NaN Z stays NaN here, so a 2D vector stays 2D after normalising.
				this.m_X /= nNorm;
				this.m_Y /= nNorm;
				this.m_Z /= nNorm;
			}
			// End if
		} // End of Vector.Normalize() method


		/// <summary>
		///		Returns a Unit Vector of this Vector.
		/// </summary>
		public Vector GetUnitVector()
		{
			Vector			vecResults	=	new Vector(this);


			// Set vector to be a unit vector.
			vecResults.Normalize();
			
			
			// Return results
			return vecResults;
		} // End of Vector.GetUnitVector() method


		/// <summary>
		///		Rotates this vector.
		/// </summary>
		public Vector Rotate(double angle)
		{
			// Rotate changes this instance and returns it rather than a copy. It turns the X and Y
			// part alone, so Z is left untouched, and a zero-length vector stays zero because its
			// magnitude is 0.
			Vector planar	=	new Vector(m_X, m_Y);
			double vecMag	=	planar.Norm();
			double vecAng	=	planar.Angle() + angle;
			
			m_X = vecMag * Math.Cos(vecAng);
			m_Y = vecMag * Math.Sin(vecAng);

			return this;
		} // End of Vector.Rotate()

		/// <summary>
		/// Converts this Vector into a Point object
		/// </summary>
		public Point3D ToPoint()
		{
			return new Point3D(m_X, m_Y, m_Z);
		} // End of Vector.ToPoint()

		#endregion


		#region Operator Overrides


		/// <summary>
		///		Addition Operator override.
		/// </summary>
		public static Vector operator +(Vector vector1, Vector vector2)
		{
			// Any NaN Z in an operand makes the sum 2D.
			return	new Vector(vector1.X + vector2.X,
				               vector1.Y + vector2.Y,
				               vector1.Z + vector2.Z);
		} // End of Vector.+() operator
		

		/// <summary>
		///		Addition Operator override.
		/// </summary>
		public static Vector operator +(Vector vector, Point3D point)

		{
			return	new Vector(vector.X + point.X,
				               vector.Y + point.Y,
				               vector.Z + point.Z);
		} // End of Vector.+() operator
		

		/// <summary>
		///		Subtraction Operator override.
		/// </summary>
		public static Vector operator -(Vector vector1, Vector vector2)
		{
			return	new Vector(vector1.X - vector2.X,
				               vector1.Y - vector2.Y,
				               vector1.Z - vector2.Z);
		} // End of Vector.-() operator

		
		/// <summary>
		///		Subtraction Operator override.
		/// </summary>
		public static Vector operator -(Vector vector, Point3D point)
		{
			return	new Vector(vector.X - point.X,
				               vector.Y - point.Y,
				               vector.Z - point.Z);
		} // End of Vector.-() operator
		

		/// <summary>
		///		Multiplication Operator override.
		/// </summary>
		public static Vector operator *(Vector vector, double s)
		{
			return	new Vector(vector.X * s,
				               vector.Y * s,
				               vector.Z * s);
		} // End of Vector.*() operator
		

		/// <summary>
		///		Division Operator override.
		/// </summary>
		public static Vector operator /(Vector vector, double s)
		{
			// There is no check on s; dividing by 0 gives infinities or NaN components.
			return	new Vector(vector.X / s,
				               vector.Y / s,
				               vector.Z / s);
		} // End of Vector./() operator


        /// <summary>
        ///		Boolean Equal to Operator override.
        /// </summary>
        public static bool operator ==(Vector vector1, Vector vector2)
        {
            // Both operands are dereferenced, so neither may be null. Z goes through Equals, so the
            // NaN Z of two 2D vectors compares equal; a NaN X or Y is still unequal even to itself.
            return vector1.X == vector2.X
                && vector1.Y == vector2.Y
                && vector1.Z.Equals(vector2.Z);
        } // End of Vector.==() operator


        /// <summary>
        ///		Boolean Not Equal to Operator override.
        /// </summary>
        public static bool operator !=(Vector vector1, Vector vector2)
        {
            return !(vector1.X == vector2.X
                && vector1.Y == vector2.Y
                && vector1.Z.Equals(vector2.Z));
        } // End of Vector.!=() operator


        /// <summary>
        ///     Equals Method override.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Vector vec = obj as Vector;
            // The cast makes this a reference null check instead of calling the overloaded ==,
            // which would dereference null.
            if ((object)vec == null)
                return false;

            // This has the same NaN rule as ==, so equal 2D vectors test Equal.
            return vec.X == this.X
                && vec.Y == this.Y
                && vec.Z.Equals(this.Z);
        } // End of Vector.Equals() method

        #endregion


        #region Class static functions

        /// <summary>
		///		Computes and returns the DotProduct between two Vectors
		/// </summary>
		public static double DotProduct(Vector vector1, Vector vector2)
		{
			return vector1.DotProduct(vector2);
		} // End of Vector.DotProduct() static method
		
		
		/// <summary>
		///		Computes and returns a Vector that is perpendicular to two Vectors.
		/// </summary>
		public static Vector CrossProduct(Vector vector1, Vector vector2)
		{
			return vector1.CrossProduct(vector2);
		} // End of Vector.CrossProduct() method

		#endregion
	} // End of Vector Class
} // End of ZENLARIX.Geometry namespace
