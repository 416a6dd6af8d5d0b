/*
 * Provides 2D overlap and intersection tests for axis-aligned boxes, centered boxes, circles,
 * infinite lines and segments, all as value structs over Unity Vector2. Box2D converts itself to
 * Aabb2D and delegates to it, and Aabb2D splits itself into four Segment2D edges for its line and
 * segment tests. The Line2D and Segment2D intersect methods share one closed-form closest-point
 * solve that treats every input as an infinite line, so range checks are left to the caller. Line
 * directions are assumed to be unit length, while Segment2D derives its direction by normalizing.
 */
using UnityEngine;

namespace calrivio {
	#region utility
    namespace math
    {
        /// <summary>
        /// Axis-aligned rectangle stored by its corners; nothing here enforces min &lt;= max, and
        /// the tests assume it.
        /// </summary>
        public struct Aabb2D
        {
            public Vector2 min;
            public Vector2 max;

            public Aabb2D(Vector2 min, Vector2 max)
            {
                this.min = min;
                this.max = max;
            }
            public Aabb2D(Circle2D obj)
            {
                this.min = new Vector2(obj.point.x - obj.radius, obj.point.y - obj.radius);
                this.max = new Vector2(obj.point.x + obj.radius, obj.point.y + obj.radius);
            }
            public Aabb2D(Box2D obj)
            {
                this.min = obj.min;
                this.max = obj.max;
            }

            public Vector2 size { get { return max - min; } }
            /// <summary>
            /// The center is the midpoint of min and max, and assigning it shifts both corners by
            /// the same offset so size is kept, e.g. min (0,0), max (2,2), center set to (5,5)
            /// gives min (4,4), max (6,6).
            /// </summary>
            public Vector2 center { get { return (max - min) / 2f + min; } set { Vector2 offset = value - center; min += offset; max += offset; } }

            /// <summary>
            /// Edges count as inside: a point lying exactly on min or max returns true.
            /// </summary>
            public bool inbound(Vector2 point)
            {
                if (point.x < this.min.x)
                {
                    return false;
                }
                else if (point.x > this.max.x)
                {
                    return false;
                }
                else if (point.y < this.min.y)
                {
                    return false;
                }
                else if (point.y > this.max.y)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Tests the edges in segments order (min-x, max-y, max-x, min-y) and returns the first
            /// hit, which need not be the one nearest the line's point; outPoint is written only on
            /// a hit.
            /// </summary>
            public bool intersect(Line2D line, ref Vector2 outPoint)
            {
                foreach (var s in this.segments)
                {
                    Vector2 hit = outPoint;
                    if (s.intersect(line, ref hit) && onSegment(s, hit))
                    {
                        outPoint = hit;
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Projects p onto the segment's unit direction measured from point0, and a projection
            /// in [0, length] means p lies between the endpoints, e.g. segment (0,0)-(4,0) with p
            /// (3,0) gives k = 3, inside.
            /// </summary>
            private static bool onSegment(Segment2D s, Vector2 p)
            {
                float k = Vector2.Dot(p - s.point0, s.normal);
                return k >= 0f && k <= s.length;
            }
            /// <summary>
            /// The hit must also lie within the other segment's own endpoints, not just on the box
            /// edge.
            /// </summary>
            public bool intersect(Segment2D line, ref Vector2 outPoint)
            {
                foreach (var s in this.segments)
                {
                    Vector2 hit = outPoint;
                    if (s.intersect(line, ref hit) && onSegment(s, hit) && onSegment(line, hit))
                    {
                        outPoint = hit;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// The circle passes through all four corners, so its radius is half the diagonal, e.g.
            /// size (6,8) gives radius 5.
            /// </summary>
            public Circle2D circle { get { return new Circle2D(this.center, ((this.max - this.min) / 2f).magnitude); } }
            public Box2D box { get { return new Box2D(this.center, this.size); } }

            /// <summary>
            /// Takes the bounds of the transformed corners, so rotation enlarges the box: a unit
            /// box centred on the origin rotated 45 degrees gives min (-0.707,-0.707), max
            /// (0.707,0.707).
            /// </summary>
            public Aabb2D transform(Matrix4x4 mtx)
            {
                Aabb2D ret = new Aabb2D();
                var points = this.points;
                Vector2 first = mtx.MultiplyPoint(points[0]);
                ret.min = first;
                ret.max = first;
                for (int i = 1; i < points.Length; ++i)
                {
                    Vector2 point = mtx.MultiplyPoint(points[i]);
                    ret.min = Vector2.Min(ret.min, point);
                    ret.max = Vector2.Max(ret.max, point);
                }
                return ret;
            }
            /// <summary>
            /// Chains the corners in points order, with the last edge closing back to the first; a
            /// new array is built on each get.
            /// </summary>
            public Segment2D[] segments
            {
                get
                {
                    var pt = this.points;
                    return new[]{
                        new Segment2D(pt[0], pt[1]),
                        new Segment2D(pt[1], pt[2]),
                        new Segment2D(pt[2], pt[3]),
                        new Segment2D(pt[3], pt[0]),
                    };
                }
            }
            public Vector2[] points
            {
                get
                {
                    return new[]{
                        new Vector2(this.min.x, this.min.y),
                        new Vector2(this.min.x, this.max.y),
                        new Vector2(this.max.x, this.max.y),
                        new Vector2(this.max.x, this.min.y),
                    };
                }
            }
        }
        /// <summary>
        /// Rectangle stored by center and full size; min and max are recomputed on each access, and
        /// the line and segment tests go through aabb.
        /// </summary>
        public struct Box2D
        {
            public Vector2 point;
            public Vector2 size;

            public Box2D(Vector2 point, Vector2 size)
            {
                this.point = point;
                this.size = size;
            }

            public Vector2 min { get { return this.point - this.size / 2f; } }
            public Vector2 max { get { return this.point + this.size / 2f; } }
            public Aabb2D aabb { get { return new Aabb2D( this.min, this.max );} }
            public bool intersect(Vector2 point)
            {
                Vector2 min = this.min;
                Vector2 max = this.max;
                if (point.x < min.x)
                {
                    return false;
                }
                else if (point.x > max.x)
                {
                    return false;
                }
                else if (point.y < min.y)
                {
                    return false;
                }
                else if (point.y > max.y)
                {
                    return false;
                }
                return true;
            }
            public bool intersect(Line2D line, ref Vector2 result)
            {
                return this.aabb.intersect(line, ref result);
            }
            public bool intersect(Segment2D line, ref Vector2 result)
            {
                return this.aabb.intersect(line, ref result);
            }

            public Vector2[] points { get { return this.aabb.points; } }
        }
        public struct Circle2D
        {
            public Vector2 point;
            public float radius;

            public Circle2D(Vector2 point, float radius)
            {
                this.point = point;
                this.radius = radius;
            }

            /// <summary>
            /// Moves only the center; the radius is not scaled by the matrix.
            /// </summary>
            public Circle2D transform(Matrix4x4 mtx)
            {
                return new Circle2D(mtx.MultiplyPoint(this.point), this.radius);
            }

            /// <summary>
            /// Solves |line.point + t*v - center| = radius as a quadratic with a = v.v,
            /// half-coefficient right = o.v and constant |o|^2 - radius^2, where a negative
            /// discriminant means a miss and the smaller root, the first crossing along v, is kept.
            /// Example: center origin, radius 1, line point (-2,0), direction (1,0): right = -2,
            /// div = 4 - 3 = 1, t = 1, hit (-1,0).
            /// </summary>
            private bool intersect(Line2D line, ref Vector2 outPoint)
            {
                Vector2 output = line.point - this.point;
                Vector2 v = line.normal;
                float a = Vector2.Dot(v, v);
                float c = Vector2.Dot(output, output);
                float r = this.radius * this.radius;

                float right = Vector2.Dot(output, v);
                float div = right * right - a * (c - r);
                if (div < 0.0f)
                {
                    return false;
                }

                output += ((-right - Mathf.Sqrt(div)) / a) * v;

                outPoint = output + point;
                return true;
            }
            /// <summary>
            /// Uses the line through the segment's center along its unit direction, then keeps the
            /// smaller root only if it lies within half the length of that center.
            /// </summary>
            private bool intersect(Segment2D segment, ref Vector2 outPoint)
            {
                Line2D line = new Line2D(segment.center, segment.normal);

                Vector2 output = line.point - this.point;
                Vector2 v = line.normal;
                float a = Vector2.Dot(v, v);
                float c = Vector2.Dot(output, output);
                float r = this.radius * this.radius;

                float right = Vector2.Dot(output, v);
                float div = right * right - a * (c - r);
                if (div < 0.0f)
                {
                    return false;
                }

                output += ((-right - Mathf.Sqrt(div)) / a) * v;

                output += point;

                if ((output - line.point).magnitude <= segment.length / 2f)
                {
                    outPoint = output;
                    return true;
                }
                return false;
            }

            public bool inbound(Vector2 point)
            {
                float d = (point - this.point).magnitude;
                return d <= this.radius;
            }
            /// <summary>
            /// The cheap containment tests run first, so the edge tests only need to catch an edge
            /// that passes through the circle with both of its corners outside, and in that case
            /// the smaller root lies on the edge. Example: circle (0,1.5) radius 0.8 against box
            /// (-1,-1)-(1,1): every containment test fails, but segments[1] from (-1,1) to (1,1)
            /// gives t = -0.6245 and hit (-0.6245,1), within half length 1, so the result is true.
            /// </summary>
            public bool overlaped(Aabb2D aabb)
            {
                if (aabb.inbound(this.point))
                {
                    return true;
                }
                if (this.inbound(aabb.center))
                {
                    return true;
                }
                foreach (var p in aabb.points)
                {
                    if (this.inbound(p))
                    {
                        return true;
                    }
                }

                Vector2 outPoint = new Vector2();
                var segments = aabb.segments;
                if (this.intersect(segments[0], ref outPoint))
                {
                    return true;
                }
                if (this.intersect(segments[1], ref outPoint))
                {
                    return true;
                }
                if (this.intersect(segments[2], ref outPoint))
                {
                    return true;
                }
                if (this.intersect(segments[3], ref outPoint))
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Touching circles count, because the test is center distance &lt;= the sum of the
            /// radii.
            /// </summary>
            public bool overlaped(Circle2D circle)
            {
                return ((circle.point - this.point).magnitude <= circle.radius + this.radius);
            }
        }
        /// <summary>
        /// An infinite line through point; the field named normal is used as the line's direction,
        /// and the intersection math expects it to be unit length.
        /// </summary>
        public struct Line2D
        {
            public Vector2 point;
            public Vector2 normal;

            public Line2D(Vector2 point, Vector2 normal)
            {
                this.point = point;
                this.normal = normal;
            }

            /// <summary>
            /// The direction goes through MultiplyVector, so translation does not apply to it, and
            /// any scale in the matrix leaves it no longer unit length.
            /// </summary>
            public Line2D transform(Matrix4x4 mtx)
            {
                Vector2 point = mtx.MultiplyPoint(this.point);
                Vector2 normal = mtx.MultiplyVector(this.normal);
                return new Line2D(point, normal);
            }

            /// <summary>
            /// Returns true without writing point when both anchors are equal, so point keeps the
            /// value the caller passed in.
            /// </summary>
            public bool intersect(Line2D line, ref Vector2 point)
            {
                if (this.point == line.point)
                {
                    return true;
                }
                Vector2 A = this.normal;
                Vector2 B = line.normal;
                Vector2 X = this.point;
                Vector2 Y = line.point;
                float AB = Vector2.Dot(A, B);
                // Only exactly parallel directions are rejected here.
                if (AB * AB == 1)
                {
                    return false;
                }
                // With unit directions d is zero for parallel lines, which are rejected above.
                float d = ((AB * AB) - 1);
                Vector2 YX = Y - X;
                // t and s are the parameters of the closest points Pa and Pb, found by minimizing
                // |X + tA - Y - sB|^2 with |A| = |B| = 1. Example: X (0,0), A (1,0), Y (1,-1), B
                // (0,1): AB = 0, d = -1, t = 1, s = 1, so Pa = Pb = (1,0).
                float t = (AB * Vector2.Dot(YX, B) - Vector2.Dot(YX, A)) / d;
                float s = (Vector2.Dot(YX, B) - AB * Vector2.Dot(YX, A)) / d;
                Vector2 Pa = X + t * A;
                Vector2 Pb = Y + s * B;
                // Non-parallel 2D lines always meet, so this check absorbs rounding and rejects
                // directions that break the unit-length assumption; on success the midpoint is
                // returned.
                if (Vector2.Distance(Pa, Pb) < 0.0001)
                {
                    point = (Pa + Pb) / 2f;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// A finite segment whose normal is the unit direction from point0 to point1; that
        /// direction is the zero vector when the endpoints coincide.
        /// </summary>
        public struct Segment2D
        {
            public Vector2 point0;
            public Vector2 point1;

            public Segment2D(Vector2 point0, Vector2 point1)
            {
                this.point0 = point0;
                this.point1 = point1;
            }
            public float length { get { return (this.point1 - this.point0).magnitude; } }
            public Vector2 center { get { return (this.point1 - this.point0) / 2f + this.point0; } }
            public Vector2 normal { get { return (this.point1 - this.point0).normalized; } }

            public Segment2D transform(Matrix4x4 mtx)
            {
                Vector2 point0 = mtx.MultiplyPoint(this.point0);
                Vector2 point1 = mtx.MultiplyPoint(this.point1);
                return new Segment2D(point0, point1);
            }

            public Line2D line { get { return new Line2D(this.point0, (this.point1 - this.point0).normalized); } }
            public Aabb2D aabb { get { return new Aabb2D(Vector2.Min( point0, point1 ), Vector2.Max( point0, point1 )); } }
            /// <summary>
            /// The same closed form as Line2D.intersect using the segment's own unit direction, so
            /// t is the distance from point0; there is no range check here, and Aabb2D.onSegment
            /// supplies it.
            /// </summary>
            public bool intersect(Line2D line, ref Vector2 point)
            {
                Vector2 A = (this.point1 - this.point0).normalized;
                Vector2 B = line.normal;
                Vector2 X = this.point0;
                Vector2 Y = line.point;
                float AB = Vector2.Dot(A, B);
                if (AB * AB == 1)
                {
                    return false;
                }

                float d = ((AB * AB) - 1);
                Vector2 YX = Y - X;
                float t = (AB * Vector2.Dot(YX, B) - Vector2.Dot(YX, A)) / d;
                float s = (Vector2.Dot(YX, B) - AB * Vector2.Dot(YX, A)) / d;
                Vector2 Pa = X + t * A;
                Vector2 Pb = Y + s * B;
                if (Vector2.Distance(Pa, Pb) < 0.0001)
                {
                    point = (Pa + Pb) / 2f;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Both segments are treated as infinite lines, so the returned point can lie outside
            /// either one and callers must test the range, as Aabb2D.intersect does.
            /// </summary>
            public bool intersect(Segment2D segment, ref Vector2 point)
            {
                Vector2 A = (this.point1 - this.point0).normalized;
                Vector2 B = (segment.point1 - segment.point0).normalized;
                Vector2 X = this.point0;
                Vector2 Y = segment.point0;
                float AB = Vector2.Dot(A, B);
                if (AB * AB == 1)
                {
                    return false;
                }

                float d = ((AB * AB) - 1);
                Vector2 YX = Y - X;
                float t = (AB * Vector2.Dot(YX, B) - Vector2.Dot(YX, A)) / d;
                float s = (Vector2.Dot(YX, B) - AB * Vector2.Dot(YX, A)) / d;
                Vector2 Pa = X + t * A;
                Vector2 Pb = Y + s * B;
                if (Vector2.Distance(Pa, Pb) < 0.0001)
                {
                    point = (Pa + Pb) / 2f;
                    return true;
                }
                return false;
            }
        }
    }
	#endregion
}
