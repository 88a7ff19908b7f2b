// Stand-in for the XNA Framework 3.1: Matrix (math is real, handed to System.Numerics where it does the work).
// Row vectors (v * M), translation in M41..M43, right-handed; System.Numerics.Matrix4x4 has the same layout.
using System;
using System.Globalization;
using M4 = System.Numerics.Matrix4x4;

namespace Microsoft.Xna.Framework
{
    public struct Matrix : IEquatable<Matrix>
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
        public Vector3 Left { get { return new Vector3(-M11, -M12, -M13); } set { M11 = -value.X; M12 = -value.Y; M13 = -value.Z; } }
        public Vector3 Up { get { return new Vector3(M21, M22, M23); } set { M21 = value.X; M22 = value.Y; M23 = value.Z; } }
        public Vector3 Down { get { return new Vector3(-M21, -M22, -M23); } set { M21 = -value.X; M22 = -value.Y; M23 = -value.Z; } }
        public Vector3 Backward { get { return new Vector3(M31, M32, M33); } set { M31 = value.X; M32 = value.Y; M33 = value.Z; } }
        public Vector3 Forward { get { return new Vector3(-M31, -M32, -M33); } set { M31 = -value.X; M32 = -value.Y; M33 = -value.Z; } }
        public Vector3 Translation { get { return new Vector3(M41, M42, M43); } set { M41 = value.X; M42 = value.Y; M43 = value.Z; } }

        public float Determinant() { return N.GetDeterminant(); }

        public bool Decompose(out Vector3 scale, out Quaternion rotation, out Vector3 translation)
        {
            System.Numerics.Vector3 s, t;
            System.Numerics.Quaternion r;
            bool ok = M4.Decompose(N, out s, out r, out t);
            scale = Vector3.F(s); rotation = Quaternion.F(r); translation = Vector3.F(t);
            return ok;
        }

        public static Matrix CreateTranslation(Vector3 position) { return CreateTranslation(position.X, position.Y, position.Z); }
        public static void CreateTranslation(ref Vector3 position, out Matrix result) { result = CreateTranslation(position); }
        public static Matrix CreateTranslation(float x, float y, float z) { return new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1); }
        public static Matrix CreateScale(float scale) { return CreateScale(scale, scale, scale); }
        public static Matrix CreateScale(float x, float y, float z) { return new Matrix(x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1); }
        public static Matrix CreateScale(Vector3 scales) { return CreateScale(scales.X, scales.Y, scales.Z); }
        public static void CreateScale(ref Vector3 scales, out Matrix result) { result = CreateScale(scales); }
        public static Matrix CreateRotationX(float radians) { return F(M4.CreateRotationX(radians)); }
        public static void CreateRotationX(float radians, out Matrix result) { result = CreateRotationX(radians); }
        public static Matrix CreateRotationY(float radians) { return F(M4.CreateRotationY(radians)); }
        public static void CreateRotationY(float radians, out Matrix result) { result = CreateRotationY(radians); }
        public static Matrix CreateRotationZ(float radians) { return F(M4.CreateRotationZ(radians)); }
        public static void CreateRotationZ(float radians, out Matrix result) { result = CreateRotationZ(radians); }
        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle) { return F(M4.CreateFromAxisAngle(axis.N, angle)); }
        public static void CreateFromAxisAngle(ref Vector3 axis, float angle, out Matrix result) { result = CreateFromAxisAngle(axis, angle); }
        public static Matrix CreateFromQuaternion(Quaternion quaternion) { return F(M4.CreateFromQuaternion(quaternion.N)); }
        public static void CreateFromQuaternion(ref Quaternion quaternion, out Matrix result) { result = CreateFromQuaternion(quaternion); }
        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll) { return F(M4.CreateFromYawPitchRoll(yaw, pitch, roll)); }
        public static void CreateFromYawPitchRoll(float yaw, float pitch, float roll, out Matrix result) { result = CreateFromYawPitchRoll(yaw, pitch, roll); }
        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return F(M4.CreateLookAt(cameraPosition.N, cameraTarget.N, cameraUpVector.N));
        }
        public static void CreateLookAt(ref Vector3 cameraPosition, ref Vector3 cameraTarget, ref Vector3 cameraUpVector, out Matrix result)
        {
            result = CreateLookAt(cameraPosition, cameraTarget, cameraUpVector);
        }
        public static Matrix CreateWorld(Vector3 position, Vector3 forward, Vector3 up) { return F(M4.CreateWorld(position.N, forward.N, up.N)); }
        public static void CreateWorld(ref Vector3 position, ref Vector3 forward, ref Vector3 up, out Matrix result) { result = CreateWorld(position, forward, up); }
        public static Matrix CreateBillboard(Vector3 objectPosition, Vector3 cameraPosition, Vector3 cameraUpVector, Vector3? cameraForwardVector)
        {
            Vector3 f = cameraForwardVector ?? Vector3.Forward;
            return F(M4.CreateBillboard(objectPosition.N, cameraPosition.N, cameraUpVector.N, f.N));
        }
        public static Matrix CreateConstrainedBillboard(Vector3 objectPosition, Vector3 cameraPosition, Vector3 rotateAxis,
            Vector3? cameraForwardVector, Vector3? objectForwardVector)
        {
            return F(M4.CreateConstrainedBillboard(objectPosition.N, cameraPosition.N, rotateAxis.N,
                (cameraForwardVector ?? Vector3.Forward).N, (objectForwardVector ?? Vector3.Forward).N));
        }
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return F(M4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }
        public static void CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance, out Matrix result)
        {
            result = CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance);
        }
        public static Matrix CreatePerspective(float width, float height, float nearPlaneDistance, float farPlaneDistance)
        {
            return F(M4.CreatePerspective(width, height, nearPlaneDistance, farPlaneDistance));
        }
        public static Matrix CreatePerspectiveOffCenter(float left, float right, float bottom, float top, float nearPlaneDistance, float farPlaneDistance)
        {
            return F(M4.CreatePerspectiveOffCenter(left, right, bottom, top, nearPlaneDistance, farPlaneDistance));
        }
        public static Matrix CreateOrthographic(float width, float height, float zNearPlane, float zFarPlane)
        {
            return F(M4.CreateOrthographic(width, height, zNearPlane, zFarPlane));
        }
        public static void CreateOrthographic(float width, float height, float zNearPlane, float zFarPlane, out Matrix result)
        {
            result = CreateOrthographic(width, height, zNearPlane, zFarPlane);
        }
        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNearPlane, float zFarPlane)
        {
            return F(M4.CreateOrthographicOffCenter(left, right, bottom, top, zNearPlane, zFarPlane));
        }
        public static void CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNearPlane, float zFarPlane, out Matrix result)
        {
            result = CreateOrthographicOffCenter(left, right, bottom, top, zNearPlane, zFarPlane);
        }
        public static Matrix CreateReflection(Plane value) { return F(M4.CreateReflection(value.N)); }
        public static Matrix CreateShadow(Vector3 lightDirection, Plane plane) { return F(M4.CreateShadow(lightDirection.N, plane.N)); }

        public static Matrix Invert(Matrix matrix) { M4 r; M4.Invert(matrix.N, out r); return F(r); }
        public static void Invert(ref Matrix matrix, out Matrix result) { result = Invert(matrix); }
        public static Matrix Transpose(Matrix matrix) { return F(M4.Transpose(matrix.N)); }
        public static void Transpose(ref Matrix matrix, out Matrix result) { result = Transpose(matrix); }
        public static Matrix Transform(Matrix value, Quaternion rotation) { return F(M4.Transform(value.N, rotation.N)); }
        public static Matrix Lerp(Matrix a, Matrix b, float amount) { return F(M4.Lerp(a.N, b.N, amount)); }

        public static Matrix Add(Matrix a, Matrix b) { return a + b; }
        public static void Add(ref Matrix a, ref Matrix b, out Matrix result) { result = a + b; }
        public static Matrix Subtract(Matrix a, Matrix b) { return a - b; }
        public static void Subtract(ref Matrix a, ref Matrix b, out Matrix result) { result = a - b; }
        public static Matrix Multiply(Matrix a, Matrix b) { return a * b; }
        public static void Multiply(ref Matrix a, ref Matrix b, out Matrix result) { result = a * b; }
        public static Matrix Multiply(Matrix a, float scale) { return a * scale; }
        public static void Multiply(ref Matrix a, float scale, out Matrix result) { result = a * scale; }
        public static Matrix Divide(Matrix a, Matrix b) { return a / b; }
        public static Matrix Divide(Matrix a, float divider) { return a / divider; }
        public static Matrix Negate(Matrix matrix) { return -matrix; }
        public static void Negate(ref Matrix matrix, out Matrix result) { result = -matrix; }

        public static Matrix operator *(Matrix a, Matrix b) { return F(a.N * b.N); }
        public static Matrix operator *(Matrix a, float s) { return F(a.N * s); }
        public static Matrix operator *(float s, Matrix a) { return F(a.N * s); }
        public static Matrix operator +(Matrix a, Matrix b) { return F(a.N + b.N); }
        public static Matrix operator -(Matrix a, Matrix b) { return F(a.N - b.N); }
        public static Matrix operator -(Matrix a) { return F(-a.N); }
        public static Matrix operator /(Matrix a, float d) { return F(a.N * (1f / d)); }
        public static Matrix operator /(Matrix a, Matrix b)
        {
            return new Matrix(a.M11 / b.M11, a.M12 / b.M12, a.M13 / b.M13, a.M14 / b.M14, a.M21 / b.M21, a.M22 / b.M22, a.M23 / b.M23, a.M24 / b.M24,
                a.M31 / b.M31, a.M32 / b.M32, a.M33 / b.M33, a.M34 / b.M34, a.M41 / b.M41, a.M42 / b.M42, a.M43 / b.M43, a.M44 / b.M44);
        }
        public static bool operator ==(Matrix a, Matrix b) { return a.N == b.N; }
        public static bool operator !=(Matrix a, Matrix b) { return a.N != b.N; }

        public bool Equals(Matrix other) { return this == other; }
        public override bool Equals(object obj) { return obj is Matrix && this == (Matrix)obj; }
        public override int GetHashCode() { return N.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{ {{M11:{0} M12:{1} M13:{2} M14:{3}}} {{M21:{4} M22:{5} M23:{6} M24:{7}}} {{M31:{8} M32:{9} M33:{10} M34:{11}}} {{M41:{12} M42:{13} M43:{14} M44:{15}}} }}",
                M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        }
    }
}
