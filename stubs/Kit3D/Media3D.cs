// Stand-in for Kit3D (Kit3D.Windows.Media.Media3D), the Silverlight 3D library that the client's
// tag cloud uses and that no package registry serves. It holds only the types and members that
// MainPage and KeyPhraseCloud use, with real rotation maths: a rotation by an angle in degrees
// about a normalised axis (right-hand rule), applied to points.
using System;

namespace Kit3D.Windows.Media.Media3D
{
    /// <summary>
    /// A point in 3D space.
    /// </summary>
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

    /// <summary>
    /// A direction in 3D space.
    /// </summary>
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

    /// <summary>
    /// A 3D rotation.
    /// </summary>
    public abstract class Rotation3D
    {
        /// <summary>
        /// Gets the matrix of this rotation.
        /// </summary>
        internal abstract Matrix3D Matrix { get; }
    }

    /// <summary>
    /// A rotation by an angle in degrees about an axis.
    /// </summary>
    public class AxisAngleRotation3D : Rotation3D
    {
        public AxisAngleRotation3D(Vector3D axis, double angle)
        {
            Axis = axis;
            Angle = angle;
        }

        public Vector3D Axis { get; set; }

        public double Angle { get; set; }

        internal override Matrix3D Matrix
        {
            get
            {
                double length = Math.Sqrt(Axis.X * Axis.X + Axis.Y * Axis.Y + Axis.Z * Axis.Z);
                if (length == 0)
                {
                    // A rotation about no axis leaves every point where it is.
                    return new Matrix3D(1, 0, 0, 0, 1, 0, 0, 0, 1);
                }

                double x = Axis.X / length, y = Axis.Y / length, z = Axis.Z / length;
                double radians = Angle * Math.PI / 180;
                double c = Math.Cos(radians), s = Math.Sin(radians), t = 1 - c;

                return new Matrix3D(
                    t * x * x + c, t * x * y - s * z, t * x * z + s * y,
                    t * x * y + s * z, t * y * y + c, t * y * z - s * x,
                    t * x * z - s * y, t * y * z + s * x, t * z * z + c);
            }
        }
    }

    /// <summary>
    /// A transform that rotates.
    /// </summary>
    public class RotateTransform3D
    {
        public Rotation3D Rotation { get; set; }

        /// <summary>
        /// Gets the matrix of the transform.
        /// </summary>
        public Matrix3D Value
        {
            get { return Rotation.Matrix; }
        }
    }

    /// <summary>
    /// A 3D transformation matrix (here: the rotation part).
    /// </summary>
    public struct Matrix3D
    {
        private readonly double m11, m12, m13, m21, m22, m23, m31, m32, m33;

        internal Matrix3D(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
        {
            this.m11 = m11;
            this.m12 = m12;
            this.m13 = m13;
            this.m21 = m21;
            this.m22 = m22;
            this.m23 = m23;
            this.m31 = m31;
            this.m32 = m32;
            this.m33 = m33;
        }

        /// <summary>
        /// Transforms a point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The transformed point.</returns>
        public Point3D Transform(Point3D point)
        {
            return new Point3D(
                m11 * point.X + m12 * point.Y + m13 * point.Z,
                m21 * point.X + m22 * point.Y + m23 * point.Z,
                m31 * point.X + m32 * point.Y + m33 * point.Z);
        }
    }
}
