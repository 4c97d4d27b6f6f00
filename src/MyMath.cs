/*
 * Provides shared numeric helpers for geometry code: unit and angle conversion factors,
 * tolerance-based double comparison, and angle arithmetic on radians normalized to [0, 2π). The
 * angle helpers build on one another: SwitchMathSurveyAngle normalizes through AngleFrom0To2Pi,
 * and IsAngleBetween reorders its arc ends with Swap.
 */
namespace ZENLARIX.Geometry {
    using System;

    public static class MyMath {
        public const double Rad2Deg = 57.29577951308232;
        public const double Deg2Rad = 0.017453292519943295;
        public const double Rad2Gra = 63.66197723675813;
        public const double Gra2Rad = 0.015707963267948967;
        public const double PI_4 = 0.7853981633974483;
        public const double PI_2 = 1.5707963267948966;
        public const double PI = 3.141592653589793;
        public const double PI3_2 = 4.71238898038469;
        public const double PI2 = 6.283185307179586;
        public const double PI_SQR = 1.772453850905516;
        public const double MetersToIntFoot = 3.280839895;
        public const double MetersToUSFoot = 3.28083333333;

        /// <summary>
        /// Returns -1 below low, 1 above hight, and 0 inside the inclusive range; the low test runs
        /// first, so it wins when low exceeds hight.
        /// </summary>
        public static int BetWeen<T>(T value, T low, T hight) where T : IComparable {
            if (value.CompareTo(low) < 0) {
                return -1;
            }
            if (value.CompareTo(hight) > 0) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Two NaNs count as equal, but a single NaN gives a NaN difference and so false; the fixed
        /// tolerance is absolute, not relative.
        /// </summary>
        public static bool Equal(double value1, double value2) {
            if (double.IsNaN(value1) && double.IsNaN(value2)) {
                return true;
            }
            if (!(Math.Abs((double) (value1 - value2)) < 1E-12)) {
                return false;
            }
            return true;
        }

        public static bool Equal(double value1, double value2, int significatDigits) {
            // With 3 digits, a gap of 0.0004 rounds to 0 and passes the 0.001 bound, while 0.0006
            // rounds to 0.001 and fails; Math.Round throws for negative digit counts.
            double num = Math.Round(Math.Abs((double) (value1 - value2)), significatDigits);
            if (!(num < Math.Pow(10.0, (double) -significatDigits))) {
                return false;
            }
            return true;
        }

        public static double MetersToFoot(double meters) {
            return (meters * 3.280839895);
        }

        public static double FootToMeters(double foot) {
            return (foot / 3.280839895);
        }

        public static double RadToDeg(double rad) {
            return (rad * 57.29577951308232);
        }

        public static double DegToRad(double deg) {
            return (deg * 0.017453292519943295);
        }

        public static double RadToGra(double rad) {
            return (rad * 63.66197723675813);
        }

        public static double GraToRad(double gra) {
            return (gra * 0.015707963267948967);
        }

        public static bool IsAngleBetween(double a, double a1, double a2, bool reverse) {
            bool flag = false;
            // Coincident ends form a zero-length arc that matches only a itself.
            if (Math.Abs((double) (a1 - a2)) <= 1E-12) {
                return (Math.Abs((double) (a1 - a)) <= 1E-12);
            }
            if (reverse) {
                Swap<double>(ref a1, ref a2);
            }
            // When a1 is not below a2 the arc wraps through zero, so either side matches: a1=5.5,
            // a2=0.5 accepts 6.0 but rejects 3.0. Angles are compared as given, without
            // normalizing.
            if (a1 >= (a2 - 1E-12)) {
                if ((a >= (a1 - 1E-12)) || (a <= (a2 + 1E-12))) {
                    flag = true;
                }
            } else if ((a >= (a1 - 1E-12)) && (a <= (a2 + 1E-12))) {
                flag = true;
            }
            return flag;
        }

        public static double AngleFrom0To2Pi(double angle) {
            // Subtracts or adds one full turn per pass, so NaN comes back unchanged.
            while (angle >= 6.283185307179586) {
                angle -= 6.283185307179586;
            }
            while (angle < 0.0) {
                angle += 6.283185307179586;
            }
            return angle;
        }

        public static double AngleDiference(double angle1, double angle2) {
            // Measures the sweep from angle1 forward to angle2: angle1=5, angle2=1 gives 1+2π−5 ≈
            // 2.283.
            if (angle1 >= angle2) {
                angle2 += 6.283185307179586;
            }
            double num = angle2 - angle1;
            // Equal angles would yield a full turn, which is reported as zero.
            if (num >= 6.283185307179586) {
                num = 0.0;
            }
            return num;
        }

        public static double SwitchMathSurveyAngle(double angle) {
            // Reflects the angle about π/2, so 0 maps to π/2 and applying it twice restores the
            // normalized input.
            angle = 1.5707963267948966 - angle;
            return AngleFrom0To2Pi(angle);
        }

        public static void Swap<T>(ref T lhs, ref T rhs) {
            T local = lhs;
            lhs = rhs;
            rhs = local;
        }

        public static void SwapIfGreater<T>(ref T lhs, ref T rhs) where T : IComparable<T> {
            if (lhs.CompareTo(rhs) > 0) {
                T local = lhs;
                lhs = rhs;
                rhs = local;
            }
        }
    }
}
