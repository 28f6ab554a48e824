/*
 * Exercises the VidLibNet geometry types with xUnit: points, lines, polylines with and without
 * arcs, arcs, circles and the free-space slice lists. Each test builds small shapes whose answers
 * can be worked out by hand, such as a unit square or a radius-1 half disc, and checks measures,
 * containment and edits against those numbers. The helpers P and UnitSquare build new objects on
 * every call, so a test that moves or rotates a shape can compare it with an untouched fresh copy.
 * PolylineCrossings is unsafe because one Crosses overload reports the crossed segment through an
 * int pointer.
 */
using System;
using System.Linq;
using VidLibNet;
using Xunit;

public class VidLibNetTests
{
	const double E = 1e-9;

	/// <summary>
	/// The z parameter defaults to 0, so two-argument calls give flat points that line up with the
	/// flat shapes built elsewhere in this class.
	/// </summary>
	static Point3d P(double x, double y, double z = 0) => new Point3d(x, y, z);

	/// <summary>
	/// MakeClosed adds a closing vertex, which is why the tests count five vertices for these four
	/// corners; the walk (0,0), (1,0), (1,1), (0,1) is counter-clockwise.
	/// </summary>
	static PolyLine UnitSquare()
	{
		var sq = new PolyLine();
		sq.Append(P(0, 0), P(1, 0), P(1, 1), P(0, 1));
		sq.MakeClosed();
		return sq;
	}

	// The area selection as the editor builds it: points appended one by one, then closed.
	[Fact]
	public void AreaSelectionClosesAndCountsVertices()
	{
		// Four corners are appended and then closed, so Count is 5 because the first point is
		// repeated; the 4 by 3 rectangle has area 12.
		var poly = new PolyArc();
		foreach (var p in new[] { P(0, 0), P(4, 0), P(4, 3), P(0, 3) })
			poly.Append(p);
		poly.MakeClosed();
		// Length and Count both count vertices, closing repeat included, as UnitSquareMeasures
		// also shows with 5 and 5.
		Assert.True(poly.Length > 3);
		Assert.Equal(5, poly.Count);
		Assert.True(poly.IsClosed);
		Assert.Equal(12, poly.Area, 9);
		Assert.Equal(PointContainment.Inside, poly.PointInPoly(P(1, 1), true, true));
	}

	[Fact]
	public void PointsCompareMeasureAndRotate()
	{
		var a = P(1, 2, 3);
		Assert.True(a == P(1, 2, 3) && a.Equals(P(1, 2, 3)) && a != P(1, 2, 4));
		// Ordering compares X first and only looks at Y on a tie: (1,5) < (2,0) despite the larger
		// Y, and (0,9) <= (1,0).
		Assert.True(P(1, 5) < P(2, 0) && P(1, 1) > P(1, 0) && P(1, 1) >= P(1, 1) && P(0, 9) <= P(1, 0));
		// Comparing a point with null gives false rather than throwing.
		Assert.False(a == null);
		// DistanceTo is 3D, so (0,3,4) is √(9+16) = 5 from the origin; DistanceToXY drops Z and
		// gives 3.
		Assert.Equal(5, P(0, 0, 0).DistanceTo(P(0, 3, 4)), 9);
		Assert.Equal(3, P(0, 0, 0).DistanceToXY(P(0, 3, 4)), 9);
		// With one argument, Angle is the direction from this point to the argument: (-1,1) seen
		// from the origin lies at 3π/4.
		Assert.Equal(Math.PI * 3 / 4, P(0, 0).Angle(P(-1, 1)), 9);
		// counter-clockwise at the centre from the argument to this point
		Assert.Equal(Math.PI / 2, P(0, 1).Angle(P(1, 0), P(0, 0)), 9);
		// Swapping the two points gives 3π/2 rather than -π/2.
		Assert.Equal(Math.PI * 3 / 2, P(1, 0).Angle(P(0, 1), P(0, 0)), 9);

		var r = P(2, 1, 0);
		// Rotate with one angle turns about the origin in the XY plane: (2,1) by π/2 goes to
		// (-1,2).
		r.Rotate(Math.PI / 2);
		Assert.True(r == P(-1, 2, 0));
		r = P(2, 1, 0);
		// Turning about (1,1) by π with a zero second angle: (2,1) is one unit right of the centre
		// and ends one unit left of it, at (0,1).
		r.Rotate(P(1, 1), Math.PI, 0);
		Assert.True(r == P(0, 1, 0));
		r = P(2, 0, 0);
		// A zero first angle and a π/2 second angle tip the point out of the plane, so (2,0,0)
		// ends at (0,0,2).
		r.Rotate(P(0, 0), 0, Math.PI / 2);
		Assert.True(r == P(0, 0, 2));
		r = P(1, 0, 0);
		// The axis here is the direction (0,0,5), the Z axis, so (1,0,0) turned by π/2 lands on
		// (0,1,0); a zero vector as the axis throws ArgumentException.
		r.RotateAboutAxis(P(0, 0, 5), Math.PI / 2);
		Assert.True(r == P(0, 1, 0));
		Assert.Throws<ArgumentException>(() => P(1, 0).RotateAboutAxis(P(0, 0, 0), 1));
		// The explicit conversion to double[] gives X, Y, Z in that order.
		Assert.Equal(new[] { 1.0, 2, 3 }, (double[])a);
	}

	[Fact]
	public void LinesCrossAndClassify()
	{
		// In plan, a runs (0,0)-(4,4) climbing from Z 0 to 8, and b runs (0,4)-(4,0) level at Z 2;
		// they cross at (2,2), the midpoint of both.
		var a = new Line(0, 0, 0, 4, 4, 8);
		var b = new Line(0, 4, 2, 4, 0, 2);
		var c = P(0, 0, -1);
		// Crossing2d writes only the plan crossing into c and leaves c's Z at -1.
		Assert.Equal(PointContainment.Inside, a.Crossing2d(b, c, true));
		Assert.True(c == P(2, 2, -1));
		// Crossing2dZ also sets Z from one of the lines: index 0 takes a's height at its midpoint,
		// 8 / 2 = 4; index 1 takes b's level height 2; index 2 throws.
		Assert.Equal(PointContainment.Inside, a.Crossing2dZ(b, c, 0, true));
		Assert.Equal(4, c.Z, 9);
		a.Crossing2dZ(b, c, 1, true);
		Assert.Equal(2, c.Z, 9);
		Assert.Throws<ArgumentOutOfRangeException>(() => a.Crossing2dZ(b, c, 2, true));
		// touching at an end, parallel, collinear overlap, apart
		var t = new Line(4, 4, 0, 6, 0, 0);
		// t starts exactly at a's end (4,4); the last flag decides whether that touch counts,
		// OnBoundary when true and Outside when false.
		Assert.Equal(PointContainment.OnBoundary, a.Crossing2d(t, c, true));
		Assert.Equal(PointContainment.Outside, a.Crossing2d(t, c, false));
		// (1,0)-(5,4) has slope 1 like a but is offset from it, so the parallel lines never meet:
		// Outside.
		Assert.Equal(PointContainment.Outside, a.Crossing2d(new Line(1, 0, 0, 5, 4, 0), c, true));
		// (2,2)-(6,6) lies on a's plan line and overlaps it from x 2 to 4, which is reported as
		// PartlyContained.
		Assert.Equal(PointContainment.PartlyContained, a.Crossing2d(new Line(2, 2, 0, 6, 6, 0), c, true));
		// (5,0)-(6,-3) lies wholly past a's end, so Outside.
		Assert.Equal(PointContainment.Outside, a.Crossing2d(new Line(5, 0, 0, 6, -3, 0), c, true));

		// Side works in plan along a's direction: (0,1) is left of the 45° line and (1,0) is right
		// of it.
		Assert.Equal(LineSide.LEFT, a.Side(P(0, 1), true));
		Assert.Equal(LineSide.RIGHT, a.Side(P(1, 0), true));
		// (1, 1+1e-8) is off the line by about 7e-9; with the flag true this counts as ONLINE,
		// with false the strict test puts it LEFT.
		Assert.Equal(LineSide.ONLINE, a.Side(P(1, 1 + 1e-8), true));
		Assert.Equal(LineSide.LEFT, a.Side(P(1, 1 + 1e-8), false));
		// SignedSideArea is the signed triangle area of a's plan ends and the point: half of
		// (4,4)×(0,1) = 4 gives 2, and the mirrored point gives -2.
		Assert.Equal(2, a.SignedSideArea(P(0, 1)), 9);
		Assert.Equal(-2, a.SignedSideArea(P(1, 0)), 9);
		// Length2d ignores Z, √(4²+4²) = √32; Angle is the plan direction π/4, and AngleZ is the
		// climb of 8 over that plan length.
		Assert.Equal(Math.Sqrt(32), a.Length2d, 9);
		Assert.Equal(Math.PI / 4, a.Angle, 9);
		Assert.Equal(Math.Atan2(8, Math.Sqrt(32)), a.AngleZ, 9);
		// (3,3.1) is about 0.07 off the line, so it fails the default test but passes with a
		// tolerance of 0.1.
		Assert.True(a.PointOnLine2d(P(3, 3)) && !a.PointOnLine2d(P(3, 3.1)) && a.PointOnLine2d(P(3, 3.1), 0.1));
		// (3,2) is below a within its x span, (1,2) is above it, and (5,0) is past its end at x 4.
		Assert.True(a.UnderLine(P(3, 2)) && !a.UnderLine(P(1, 2)) && !a.UnderLine(P(5, 0)));

		// LevelPoint finds where a reaches a height: Z 2 is a quarter of 0..8, so (1,1,2); Z 8 is
		// an end, OnBoundary; Z 9 is beyond the line.
		Assert.Equal(PointContainment.Inside, a.LevelPoint(2, c));
		Assert.True(c == P(1, 1, 2));
		Assert.Equal(PointContainment.OnBoundary, a.LevelPoint(8, c));
		Assert.Equal(PointContainment.Outside, a.LevelPoint(9, c));
		// b is level at Z 2 along its whole length; LevelPoint then reports OnBoundary and gives
		// b's start (0,4,2).
		Assert.Equal(PointContainment.OnBoundary, b.LevelPoint(2, c));
		Assert.True(c == P(0, 4, 2));
	}

	[Fact]
	public void LinesDownCrossing()
	{
		// l climbs from (0,0,0) to (4,2,4), so along it y = x / 2 and Z = x.
		var l = new Line(0, 0, 0, 4, 2, 4);
		var c = new Point3d();
		// DownCrossing2d looks straight down in y: from (2,5) it meets l at x 2, y 1, Z 2; a point
		// already below, (2,0), or past the x span, (5,5), gives Outside.
		Assert.Equal(PointContainment.Inside, l.DownCrossing2d(P(2, 5), c, true));
		Assert.True(c == P(2, 1, 2));
		Assert.Equal(PointContainment.Outside, l.DownCrossing2d(P(2, 0), c, true));
		Assert.Equal(PointContainment.Outside, l.DownCrossing2d(P(5, 5), c, true));
		// x 4 is l's end, and the flag decides whether that end counts.
		Assert.Equal(PointContainment.OnBoundary, l.DownCrossing2d(P(4, 5), c, true));
		Assert.Equal(PointContainment.Outside, l.DownCrossing2d(P(4, 5), c, false));
		// A point lying on l itself, (2,1), gives OnBoundary.
		Assert.Equal(PointContainment.OnBoundary, l.DownCrossing2dExact(P(2, 1), c, true));
		// half-open: the end at x = 4 counts, the end at x = 0 does not
		Assert.Equal(PointContainment.Inside, l.DownCrossing2dSpecial(P(0, 5), c));
		Assert.Equal(PointContainment.Outside, l.DownCrossing2dSpecial(P(4, 5), c));
		// Even the half-open variant reports a point on the line as OnBoundary.
		Assert.Equal(PointContainment.OnBoundary, l.DownCrossing2dSpecial(P(2, 1), c));
	}

	[Fact]
	public void LinesEditAndCompare()
	{
		// The plan part of (3,4,10) has length 5, so ExtendAtEnd(5) adds one more (3,4,10) step:
		// Point2 goes from (4,5,10) to (7,9,20), Z growing in proportion.
		var l = new Line(P(1, 1, 0), P(4, 5, 10));
		l.ExtendAtEnd(5);
		Assert.True(l.Point2 == P(7, 9, 20));
		// The same step taken off the start moves Point1 from (1,1,0) to (-2,-3,-10); a negative
		// amount on both ends then shortens the line back.
		l.ExtendAtBeginning(5);
		Assert.True(l.Point1 == P(-2, -3, -10));
		l.ExtendBothEnds(-5);
		Assert.True(l == new Line(1, 1, 0, 4, 5, 10));
		// A line that is vertical in plan has no plan direction to extend along, so extending it
		// throws InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => new Line(1, 1, 0, 1, 1, 5).ExtendAtEnd(1));
		l.Move(P(1, 1, 1));
		// Line equality depends on direction: the same ends in swapped order compare unequal.
		Assert.True(l == new Line(2, 2, 1, 5, 6, 11) && l != new Line(5, 6, 11, 2, 2, 1));
		// Rotate(π) about the origin negates X and Y and keeps Z.
		l.Rotate(Math.PI);
		Assert.True(l.Equals(new Line(-2, -2, 1, -5, -6, 11)));
		var axis = new Line(0, 0, 0, 0, 0, 1);
		l = new Line(1, 0, 0, 2, 0, 3);
		// The axis line is the Z axis, so turning by π/2 carries (1,0,0)-(2,0,3) to
		// (0,1,0)-(0,2,3).
		l.RotateAboutAxis(axis, Math.PI / 2);
		Assert.True(l == new Line(0, 1, 0, 0, 2, 3));
		l.Point1 = P(9, 9, 9);
		// SetZ puts both ends at one height, including the Point1 just replaced.
		l.SetZ(4);
		Assert.True(l == new Line(9, 9, 4, 0, 2, 4));
	}

	[Fact]
	public void UnitSquareMeasures()
	{
		var sq = UnitSquare();
		Assert.Equal(5, sq.Count);
		Assert.Equal(5, sq.Length);
		// The unit square walks counter-clockwise, so GoesClockwise is false.
		Assert.True(sq.IsClosed && sq.Is2d && !sq.GoesClockwise);
		Assert.Equal(1, sq.Area, 9);
		Assert.Equal(4, sq.Perimeter, 9);
		Assert.Equal(4, sq.GeomLength, 9);
		// These are the same corners walked the other way and left open: GoesClockwise is true,
		// Area and Perimeter still give 1 and 4 as if closed, but GeomLength counts only the three
		// drawn sides.
		var open = new PolyLine(new[] { P(0, 1), P(1, 1), P(1, 0), P(0, 0) });
		Assert.True(!open.IsClosed && open.GoesClockwise);
		Assert.Equal(1, open.Area, 9);
		Assert.Equal(4, open.Perimeter, 9);
		Assert.Equal(3, open.GeomLength, 9);
		// Lifting the open line flat to Z 2 is enough to make Is2d false.
		open.SetZ(2);
		Assert.False(open.Is2d);

		Assert.Equal(PointContainment.Inside, sq.PointInPoly(P(0.5, 0.5), true, true));
		Assert.Equal(PointContainment.Outside, sq.PointInPoly(P(1.5, 0.5), true, true));
		Assert.Equal(PointContainment.Outside, sq.PointInPoly(P(-5, 0.5), false, true));
		// A point on an edge, (1,0.5), or at a corner, (0,0), counts as OnBoundary.
		Assert.Equal(PointContainment.OnBoundary, sq.PointInPoly(P(1, 0.5), true, true));
		Assert.Equal(PointContainment.OnBoundary, sq.PointInPoly(P(0, 0), true, true));
		var inside = new Point3d();
		// APointInside fills the passed point with one that PointInPoly then finds Inside; for
		// three collinear points there is no interior and it returns false.
		Assert.True(sq.APointInside(inside));
		Assert.Equal(PointContainment.Inside, sq.PointInPoly(inside, true, false));
		Assert.False(new PolyLine(new[] { P(0, 0), P(1, 1), P(2, 2) }).APointInside(inside));

		// From the centre the nearest edge is 0.5 away; from (4,5) the nearest spot is the corner
		// (1,1), at √(9+16) = 5.
		Assert.Equal(0.5, sq.Distance(P(0.5, 0.5)), 9);
		Assert.Equal(5, sq.Distance(P(4, 5)), 9);
		// Both points lie by the bottom edge walked from (0,0) to (1,0): above it is LEFT, below
		// it RIGHT.
		Assert.Equal(LineSide.LEFT, sq.Side(P(0.5, 0.4)));
		Assert.Equal(LineSide.RIGHT, sq.Side(P(0.5, -0.4)));
		// An empty polyline has no edge to measure to, so Distance throws.
		Assert.Throws<InvalidOperationException>(() => new PolyLine().Distance(P(0, 0)));
		// Vertex indexes run 0 to 4 for five vertices, so 5 is out of range; sq[2] is the third
		// corner, (1,1).
		Assert.Throws<ArgumentOutOfRangeException>(() => sq.get_VertexAt(5));
		Assert.True(sq[2] == P(1, 1));
		// Enumeration yields the Point3d vertices in order, the closing repeat last.
		Assert.Equal(new[] { 0.0, 1, 1, 0, 0 }, sq.Cast<Point3d>().Select(p => p.X));
	}

	[Fact]
	public unsafe void PolylineCrossings()
	{
		var sq = UnitSquare();
		var c = new Point3d();
		int idx;
		// A segment rising from below into the middle crosses only the bottom edge, at (0.5,0):
		// Inside.
		Assert.Equal(PointContainment.Inside, sq.Crosses(new Line(0.5, -1, 7, 0.5, 0.5, 7)));
		// This overload also returns the crossing point with the line's Z, 4, and the crossed
		// segment's index: 1 is the edge (1,0)-(1,1), though the line also passes x 0.
		Assert.Equal(PointContainment.Inside, sq.Crosses(new Line(2, 0.5, 4, -1, 0.5, 4), c, false, &idx));
		Assert.True(c == P(1, 0.5, 4));
		Assert.Equal(1, idx);
		// With no crossing the index is set to -1.
		Assert.Equal(PointContainment.Outside, sq.Crosses(new Line(2, 2, 0, 3, 3, 0), c, true, &idx));
		Assert.Equal(-1, idx);
		// A segment starting on the corner (1,1) and leading away only touches: OnBoundary.
		Assert.Equal(PointContainment.OnBoundary, sq.Crosses(new Line(1, 1, 0, 2, 2, 0)));
	}

	[Fact]
	public void PolylineEdits()
	{
		var r = new PolyLine();
		// The first AddLine adds both ends and each later one only its far end: 2+1+1+1 gives 5
		// vertices, and ending back at (0,0) makes it closed with area 4.
		r.AddLine(new Line(0, 0, 0, 2, 0, 0));
		r.AddLine(new Line(2, 0, 0, 2, 2, 0));
		r.AddLine(new Line(2, 2, 0, 0, 2, 0));
		r.AddLine(new Line(0, 2, 0, 0, 0, 0));
		Assert.Equal(5, r.Count);
		Assert.True(r.IsClosed);
		Assert.Equal(4, r.Area, 9);

		var p = new PolyLine(new[] { P(1, 0), P(2, 0) });
		// With 1 the shared point (2,0) is not repeated and only 3 is added; with 0 both ends of
		// (5,0)-(6,0) are added. The Prepend calls mirror this at the front.
		p.Merge(new Line(2, 0, 0, 3, 0, 0), 1);
		p.Merge(new Line(5, 0, 0, 6, 0, 0), 0);
		p.Prepend(P(0, 0));
		p.Prepend(new Line(-2, 0, 0, 0, 0, 0), 1);
		p.Prepend(new Line(-4, 0, 0, -3, 0, 0), 0);
		Assert.Equal(new[] { -4.0, -3, -2, 0, 1, 2, 3, 5, 6 }, p.Cast<Point3d>().Select(v => v.X));
		var q = new PolyLine(new[] { P(6, 0), P(7, 0) });
		// q starts at p's last point 6, so only 7 is added; MergeAt inserts (-1,0) at index 3,
		// between -2 and 0.
		p.Merge(q, 1);
		p.MergeAt(new PolyLine(new[] { P(-1, 0) }), 3);
		Assert.Equal(new[] { -4.0, -3, -2, -1, 0, 1, 2, 3, 5, 6, 7 }, p.Cast<Point3d>().Select(v => v.X));
		// Index 99 is past the end and throws.
		Assert.Throws<ArgumentOutOfRangeException>(() => p.MergeAt(q, 99));

		// collinear vertices go; a real turn or a too long joint stays
		var s = new PolyLine(new[] { P(0, 0), P(1, 0), P(2, 0.001), P(3, 0), P(3, 1) });
		// Simplify returns how many vertices it removed; each call works on a copy so s keeps all
		// five vertices. With 0.0001 the 0.001 bump at x 2 stays; with 0.01 both (1,0) and
		// (2,0.001) go.
		Assert.Equal(0, new PolyLine(s).Simplify(0.0001, 0));
		var s2 = new PolyLine(s);
		Assert.Equal(2, s2.Simplify(0.01, 0));
		Assert.Equal(new[] { 0.0, 3, 3 }, s2.Cast<Point3d>().Select(v => v.X));
		// With 2.5 only one of them goes, since removing both would leave one segment of length 3.
		Assert.Equal(1, s.Simplify(0.01, 2.5));

		var d = new PolyLine(new[] { P(0, 0), P(0, 0.0001), P(1, 0), P(1, 0), P(2, 0) });
		// (0,0.0001) is within 0.001 of (0,0) in plan and the second (1,0) repeats exactly, so two
		// go and three remain.
		d.RemoveSuccessiveXYDups(0.001);
		Assert.Equal(3, d.Count);

		var m = UnitSquare();
		// Separately built squares compare equal, and comparing with null gives false.
		Assert.True(m == UnitSquare() && m.Equals(UnitSquare()) && m != s && !(m == null));
		// Moving the clone leaves m at the origin, so Clone gives an independent copy.
		var copy = (PolyLine)m.Clone();
		copy.Move(P(1, 1, 1));
		Assert.True(copy[0] == P(1, 1, 1) && m[0] == P(0, 0, 0));
		// Rotate(π/2) about the origin carries the corner (1,0) to (0,1); the two-angle Rotate by
		// -π/2 turns it back.
		m.Rotate(Math.PI / 2);
		Assert.True(m[1] == P(0, 1));
		m.Rotate(P(0, 0), -Math.PI / 2, 0);
		Assert.True(m == UnitSquare());
		// Half a turn about the X axis mirrors y, so (1,1) goes to (1,-1) and the walk turns
		// clockwise; a second half turn about (1,0,0) restores the square.
		m.RotateAboutAxis(new Line(0, 0, 0, 1, 0, 0), Math.PI);
		Assert.True(m[2] == P(1, -1) && m.GoesClockwise);
		m.RotateAboutAxis(P(1, 0, 0), Math.PI);
		Assert.True(m == UnitSquare());
		// The double[,] form converts back to an equal PolyLine.
		double[,] arr = m.AsDoubleArray();
		Assert.True((PolyLine)arr == m);
	}

	[Fact]
	public void ArcFromChordAndSagitta()
	{
		// half circle of radius 1 round the origin, from (-1,0) below to (1,0): counter-clockwise
		var a = new Arc(1, new Line(P(-1, 0), P(1, 0)));
		// A sagitta of 1 on the chord (-1,0)-(1,0) bulges below, to the right of the chord's
		// direction, so Leftish is false.
		Assert.True(a.IsBent && !a.Leftish);
		Assert.Equal(1, a.Radius, 9);
		Assert.True(a.Center == P(0, 0));
		// Bulge is the tangent of a quarter of the included angle: tan(π/4) = 1 for the half
		// circle.
		Assert.Equal(1, a.Bulge, 9);
		// Angles are taken at the centre: (-1,0) lies at π, (1,0) at 0; TangentAngle 3π/2 is the
		// start direction, straight down.
		Assert.Equal(Math.PI, a.StartAngle, 9);
		Assert.Equal(0, a.EndAngle, 9);
		Assert.Equal(Math.PI, a.CenterAngle, 9);
		Assert.Equal(Math.PI * 3 / 2, a.TangentAngle, 9);
		// StraightLength is the chord, 2, and Area is the half disc, π/2.
		Assert.Equal(2, a.StraightLength, 9);
		Assert.Equal(Math.PI / 2, a.Area, 9);
		// IsOnSector is true inside the half disc only; IsInsideSpan passes (0,-1.5) though it
		// lies beyond the radius.
		Assert.True(a.IsOnSector(P(0.3, -0.5)) && !a.IsOnSector(P(0.3, 0.5)) && !a.IsOnSector(P(0, -1.5)));
		Assert.True(a.IsInsideSpan(P(0, -1.5)) && !a.IsInsideSpan(P(0, 1.5)));
		// Walking the arc counter-clockwise puts the centre side on the left: (0,-0.5) and (0,2)
		// are LEFT, (0,-2) outside the arc is RIGHT, and (0,-1) lies on it.
		Assert.Equal(LineSide.LEFT, a.Side(P(0, -0.5), true));
		Assert.Equal(LineSide.RIGHT, a.Side(P(0, -2), true));
		Assert.Equal(LineSide.LEFT, a.Side(P(0, 2), true));
		Assert.Equal(LineSide.ONLINE, a.Side(P(0, -1), true));
		Assert.True(a.RightSide(P(0, -2)) && !a.RightSide(P(0, -0.5)));

		// a quarter circle set by its bulge; a negative sagitta mirrors it
		var q = new Arc(0, new Line(P(1, 0), P(0, 1)));
		// Bulge tan(π/8) makes a quarter circle; Curvature then reads the sagitta 1 - √0.5, the
		// radius less the centre's distance from the chord, which equals bulge × half chord, as
		// CalculateCurvature shows with chord 8.
		q.Bulge = Math.Tan(Math.PI / 8);
		Assert.Equal(1 - Math.Sqrt(0.5), q.Curvature, 9);
		Assert.Equal(Math.Tan(Math.PI / 8) * 4, Arc.CalculateCurvature(Math.Tan(Math.PI / 8), 8), 9);
		Assert.True(q.Center == P(0, 0));
		Assert.Equal(Math.PI / 2, q.TangentAngle, 9);
		// Negating the sagitta moves the bulge to the other side of the chord, so the centre
		// becomes (1,1) and Leftish true.
		q.Curvature = -q.Curvature;
		Assert.True(q.Leftish && q.Center == P(1, 1));

		// A zero sagitta is straight: Radius is +∞, Center throws, and IsInsideSpan holds over the
		// chord's x range, (1,5), but not past its end, (3,0).
		var straight = new Arc(0, new Line(P(0, 0), P(2, 0)));
		Assert.False(straight.IsBent);
		Assert.True(double.IsPositiveInfinity(straight.Radius));
		Assert.Throws<InvalidOperationException>(() => straight.Center);
		Assert.Equal(0, straight.Area);
		Assert.True(straight.IsInsideSpan(P(1, 5)) && !straight.IsInsideSpan(P(3, 0)));
		Assert.Equal(LineSide.RIGHT, straight.Side(P(1, -1), false));
		// Moving the clone's end leaves a at X2 = 1.
		var copy = (Arc)a.Clone();
		copy.Point2 = P(3, 0);
		Assert.Equal(1, a.X2, 9);
		Assert.Equal(3, copy.X2, 9);
	}

	[Fact]
	public void CircleMeasuresAndContains()
	{
		var c = new Circle(P(1, 1, 5), 2);
		Assert.True(c.Center == P(1, 1, 5));
		Assert.Equal(2, c.Radius);
		// At radius 2 the area 4π and circumference 4π happen to coincide.
		Assert.Equal(Math.PI * 4, c.Area, 9);
		Assert.Equal(Math.PI * 4, c.Circumference, 9);
		// Containment is in plan, since Z 0 points are tested against a centre at Z 5: (2,2) is √2
		// from the centre, (3,1) exactly 2, and (3,3) √8.
		Assert.Equal(PointContainment.Inside, c.IsInside(P(2, 2)));
		Assert.Equal(PointContainment.OnBoundary, c.IsInside(P(3, 1)));
		Assert.Equal(PointContainment.Outside, c.IsInside(P(3, 3)));
		// The clone is independent: moving it leaves c's centre at (1,1,5).
		var d = (Circle)c.Clone();
		d.SetZ(0);
		d.Center = P(0, 0, d.Center.Z);
		Assert.True(d.Center == P(0, 0, 0) && c.Center == P(1, 1, 5));
		// A negative radius throws.
		Assert.Throws<ArgumentOutOfRangeException>(() => new Circle(P(0, 0), -1));
	}

	[Fact]
	public void PolyArcLengthAreaAndContainment()
	{
		// a half disc: the arc below from (-1,0) to (1,0), then straight back
		var d = new PolyArc();
		// The bulge 1 belongs to the segment leaving (-1,0), making it the lower half circle;
		// after closing there are three vertices.
		d.Append(P(-1, 0), 1, false);
		d.Append(P(1, 0));
		d.MakeClosed();
		Assert.Equal(3, d.Count);
		Assert.True(d.HasCurves && d.IsBent(0) && !d.IsBent(1));
		Assert.Equal(1, d.BulgeAt(0), 9);
		// π/2 is the half disc; GeomLength π + 2 is the arc plus the chord back;
		// GeomLengthAtVertex(1) is the length up to vertex 1, the arc alone.
		Assert.Equal(Math.PI / 2, d.Area, 9);
		Assert.False(d.GoesClockwise);
		Assert.Equal(Math.PI + 2, d.GeomLength, 9);
		Assert.Equal(Math.PI, d.GeomLengthAtVertex(1), 9);
		Assert.Equal(Math.PI + 2, d.Perimeter, 9);
		// (0,-0.5) lies in the disc, (0,0.5) above the chord, (0.9,-0.9) below the chord but √1.62
		// from the centre, outside the arc, and (0,-1) on the arc.
		Assert.Equal(PointContainment.Inside, d.PointInPoly(P(0, -0.5), true, true));
		Assert.Equal(PointContainment.Outside, d.PointInPoly(P(0, 0.5), true, true));
		Assert.Equal(PointContainment.Outside, d.PointInPoly(P(0.9, -0.9), true, true));
		Assert.Equal(PointContainment.OnBoundary, d.PointInPoly(P(0, -1), true, true));
		// (0,-2) is 2 from the centre, so 1 from the arc of radius 1.
		Assert.Equal(1, d.Distance(P(0, -2)), 9);
		Assert.Equal(LineSide.LEFT, d.Side(P(0, -0.9)));
		var inside = new Point3d();
		Assert.True(d.APointInside(inside) && d.PointInPoly(inside, false, false) == PointContainment.Inside);

		// an arc bulging into the square takes its half disc away
		var sq = new PolyArc(new[] { P(0, 0), P(2, 0), P(2, 2), P(0, 2) }, new[] { 0, 0, -1.0, 0 }, true);
		// The bulge -1 at (2,2) turns the top edge, chord 2, into a half circle of radius 1 bowing
		// into the square; it reads as curvature -1 and the area drops to 4 - π/2.
		Assert.Equal(5, sq.Count);
		Assert.Equal(-1, sq.CurvatureAt(2), 9);
		Assert.Equal(4 - Math.PI / 2, sq.Area, 9);
		// (1,1.5) lies in the cut-away half disc round (1,2), so Outside; (1,0.5) is below it.
		Assert.Equal(PointContainment.Outside, sq.PointInPoly(P(1, 1.5), true, false));
		Assert.Equal(PointContainment.Inside, sq.PointInPoly(P(1, 0.5), true, false));

		// Bulge 0 straightens the top edge back to area 4; curvature 1 on the bottom edge, chord
		// 2, adds a half disc outside: 4 + π/2.
		sq.SetBulgeAt(2, 0);
		Assert.Equal(4, sq.Area, 9);
		sq.SetCurvatureAt(0, 1);
		Assert.Equal(4 + Math.PI / 2, sq.Area, 9);
		// ArcAt takes a segment index, and with four segments index 4 is already out of range.
		Assert.Throws<ArgumentOutOfRangeException>(() => sq.CurvatureAt(5));
		Assert.Throws<ArgumentOutOfRangeException>(() => sq.GeomLengthAtVertex(5));
		Assert.Throws<ArgumentOutOfRangeException>(() => sq.ArcAt(4));
		// Enumerating as Arc yields one Arc per segment, four of them.
		var arcs = sq.Cast<Arc>().ToList();
		Assert.Equal(4, arcs.Count);
		Assert.Equal(1, arcs[0].Curvature, 9);
		Assert.True(arcs[1].X1 == 2 && arcs[1].Y2 == 2);

		// the vertex count bounds per-vertex bulges, as the drawing conversion uses it
		var pa = new PolyArc(new PolyLine(new[] { P(0, 0), P(2, 0), P(4, 0) }));
		// For the open three-point line Length is 3, so each vertex is given a bulge, yet
		// BulgeAt(2) reads 0: the last vertex starts no segment.
		double[] bulges = { 1, -1, 0.5 };
		for (uint i = 0; i < pa.Length; i++)
			pa.SetBulgeAt(i, bulges[i]);
		Assert.Equal(0, pa.BulgeAt(2));
		// Bulges 1 and -1 on two chords of 2 make half circles on opposite sides, so the area
		// cancels to 0 while the length is two half circles of radius 1, 2π.
		Assert.Equal(0, pa.Area, 9);
		Assert.Equal(2 * Math.PI, pa.GeomLength, 9);

		// Lower half circle, up to (1,5), an arc across the top bowing inwards, then (-1,5)
		// prepended to close: the 2 by 5 rectangle gains π/2 below and loses π/2 at the top,
		// leaving 10.
		var m = new PolyArc(new Arc(1, new Line(P(-1, 0), P(1, 0))));
		m.Merge(new Line(P(1, 0), P(1, 5)), true);
		m.Merge(new Arc(-1, new Line(P(1, 5), P(-1, 5))), true);
		m.Prepend(P(-1, 5), 0, true);
		Assert.Equal(5, m.Count);
		Assert.True(m.IsClosed);
		Assert.Equal(10, m.Area, 9);
		// The copy starts equal to m; changing one curvature makes it unequal.
		var other = new PolyArc(m);
		Assert.True(other == m);
		other.SetCurvatureAt(0, 0.5);
		Assert.True(other != m);
	}

	[Fact]
	public void FreeSpaceSlices()
	{
		using (var fs = new FreeSpace())
		{
			// F covers 0 to 100; U at 20 and at 30, size 10 each, join into U 20 20; X from 90
			// cuts F back to 40 to 90 and runs past 100 to 110.
			fs.specifySlice((sbyte)'F', 0, 100);
			fs.specifySlice((sbyte)'U', 20, 10);
			fs.specifySlice((sbyte)'U', 30, 10);
			fs.specifySlice((sbyte)'X', 90, 20);
			var s = fs.GetSlices();
			Assert.Equal(new[] { "F 0 20", "U 20 20", "F 40 50", "X 90 20" }, s.Select(x => $"{(char)x.type} {x.pos} {x.size}"));
			Assert.True(fs.RunSelfTest());
			// A slice of size 0 throws.
			Assert.Throws<ArgumentOutOfRangeException>(() => fs.specifySlice((sbyte)'F', 5, 0));
			fs.bDoDebug = true;
			Assert.True(fs.bDoDebug);
		}
		// A fresh HeightFreeSpace passes its self test and has no slices.
		using (var hs = new HeightFreeSpace())
		{
			Assert.True(hs.RunSelfTest());
			Assert.Empty(hs.GetSlices());
		}
	}
}
