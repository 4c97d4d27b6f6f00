/*
 * Builds an alignment from a straight, a clothoid and a circular arc. It prints the alignment's
 * length, the point and direction at several distances, an offset point and a projection. It then
 * tests two points against a notched parcel polygon.
 */
using System;
using ZENLARIX.Geometry;

// A short alignment: 100 m of straight heading north, a 50 m clothoid into a 200 m radius, then 50 m of arc.
Polyline alignment = new Polyline();
alignment.Add(new Line(new Point3D(0, 0), new Point3D(0, 100)));

Clothoid spiral = new Clothoid();
spiral.PointStart = new Point3D(0, 100);
spiral.Direction = 0;
spiral.RadiusStart = 0;
spiral.RadiusEnd = 200;
spiral.Length = 50;
spiral.IsClockwise = true;
// The end point is taken from the spiral's own point at full length, so the arc that follows
// starts exactly on the curve.
spiral.PointEnd = spiral.ComputePointAlong(spiral.Length);
alignment.Add(spiral);

// Azimuths run clockwise from north, so adding π/2 to the end direction puts the 200 m centre to
// the right of travel, inside the clockwise turn.
Point3D center = spiral.PointEnd.ComputePoint(spiral.CalcDirectionAtDist(spiral.Length) + Math.PI / 2, 200);
// A 50 m arc on radius 200 sweeps 50 / 200 = 0.25 rad about the centre.
Point3D arcEnd = center.ComputePoint(center.AzimutTo(spiral.PointEnd) + 50.0 / 200, 200);
alignment.Add(new CircularArc(spiral.PointEnd, arcEnd, center, true));

Console.WriteLine("Length: {0:F3}", alignment.Length);
// 50 falls on the straight, 125 is 25 m into the spiral, 175 is 25 m into the arc and 200 is the
// very end.
foreach (double distance in new double[] { 50, 125, 175, 200 })
    Console.WriteLine("At {0,5}: {1}  direction {2:F4} rad", distance,
        alignment.ComputePointAlong(distance), alignment.CalcDirectionAtDist(distance));
Console.WriteLine("At   175, 5 m to the left: {0}", alignment.ComputePointAlong(175, -5));

alignment.ProjectPoint(out Point3D foot, out double along, out double offset, new Point3D(10, 160));
Console.WriteLine("(10 ; 160) projects to {0} at {1:F3}, {2:F3} off the alignment", foot, along, offset);

// (10 ; 15) sits in the notch above the (10 ; 5) corner and lies outside; (10 ; 2) lies inside.
Point3DCollection parcel = new Point3DCollection();
foreach (Point3D corner in new[] { new Point3D(0, 0), new Point3D(20, 0), new Point3D(20, 20), new Point3D(10, 5), new Point3D(0, 20) })
    parcel.Add(corner);
Console.WriteLine("(10 ; 15) inside the parcel: {0}", parcel.IsPointIn(new Point3D(10, 15)));
Console.WriteLine("(10 ; 2) inside the parcel: {0}", parcel.IsPointIn(new Point3D(10, 2)));
