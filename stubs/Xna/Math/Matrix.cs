// Stand-in for the XNA Framework 3.1: Matrix (math is real, handed to System.Numerics where it does the work).
// Row vectors (v * M), translation in M41..M43, right-handed; System.Numerics.Matrix4x4 has the same layout.
using M4 = System.Numerics.Matrix4x4;

namespace Microsoft.Xna.Framework
{
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public Matrix(float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24,
            float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        internal M4 N
        {
            get { return new M4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44); }
        }
        internal static Matrix F(M4 m)
        {
            return new Matrix(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
                m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);
        }

        public static Matrix Identity { get { return new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1); } }

        public Vector3 Right { get { return new Vector3(M11, M12, M13); } set { M11 = value.X; M12 = value.Y; M13 = value.Z; } }
        public Vector3 Left { get { return new Vector3(-M11, -M12, -M13); } }
        public Vector3 Up { get { return new Vector3(M21, M22, M23); } set { M21 = value.X; M22 = value.Y; M23 = value.Z; } }
        public Vector3 Forward { get { return new Vector3(-M31, -M32, -M33); } set { M31 = -value.X; M32 = -value.Y; M33 = -value.Z; } }

        public static Matrix CreateTranslation(Vector3 position) { return CreateTranslation(position.X, position.Y, position.Z); }
        public static Matrix CreateTranslation(float x, float y, float z) { return new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1); }
        public static Matrix CreateScale(float x, float y, float z) { return new Matrix(x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1); }
        public static Matrix CreateScale(Vector3 scales) { return CreateScale(scales.X, scales.Y, scales.Z); }
        public static Matrix CreateRotationY(float radians) { return F(M4.CreateRotationY(radians)); }
        public static Matrix CreateRotationZ(float radians) { return F(M4.CreateRotationZ(radians)); }
        public static Matrix CreateFromQuaternion(Quaternion quaternion) { return F(M4.CreateFromQuaternion(quaternion.N)); }
        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll) { return F(M4.CreateFromYawPitchRoll(yaw, pitch, roll)); }
        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return F(M4.CreateLookAt(cameraPosition.N, cameraTarget.N, cameraUpVector.N));
        }
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return F(M4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }
        public static Matrix CreateOrthographic(float width, float height, float zNearPlane, float zFarPlane)
        {
            return F(M4.CreateOrthographic(width, height, zNearPlane, zFarPlane));
        }

        public static Matrix Invert(Matrix matrix) { M4 r; M4.Invert(matrix.N, out r); return F(r); }
        public static Matrix Transpose(Matrix matrix) { return F(M4.Transpose(matrix.N)); }

        public static Matrix operator *(Matrix a, Matrix b) { return F(a.N * b.N); }
        public static Matrix operator *(float s, Matrix a) { return F(a.N * s); }
        public static Matrix operator +(Matrix a, Matrix b) { return F(a.N + b.N); }
    }
}
