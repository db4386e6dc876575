// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 4×4 float matrix held in sixteen named fields and indexed column-major, so [row, column]
    /// maps to row + column*4. It provides TRS and projection builders, products with matrices and
    /// vectors, and an inverse. The inverse is computed in double by Gauss-Jordan elimination and
    /// returns the zero matrix once a pivot falls below 1e-12. == compares columns within the
    /// Vector4 tolerance, while Equals demands exact float equality. ToString prints the columns on
    /// one line with one decimal, unlike Unity, which prints the four rows on separate lines with
    /// five decimals.
    /// </summary>
    public struct Matrix4x4
    {
        public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

        public float this[int row, int column]
        {
            get { return this[row + column * 4]; }
            set { this[row + column * 4] = value; }
        }

        // Column-major index, as Unity's.
        public float this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
                    case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
                    case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
                    case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
                }
                throw new IndexOutOfRangeException("Invalid matrix index!");
            }
            set
            {
                switch (i)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }
        public static Matrix4x4 identity
        {
            get { Matrix4x4 m = new Matrix4x4(); m.m00 = m.m11 = m.m22 = m.m33 = 1; return m; }
        }

        public Vector4 GetColumn(int c) { return new Vector4(this[0, c], this[1, c], this[2, c], this[3, c]); }
        public void SetColumn(int c, Vector4 v) { this[0, c] = v.x; this[1, c] = v.y; this[2, c] = v.z; this[3, c] = v.w; }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = identity;
            m.SetColumn(0, (Vector4)(q * Vector3.right * s.x));
            m.SetColumn(1, (Vector4)(q * Vector3.up * s.y));
            m.SetColumn(2, (Vector4)(q * Vector3.forward * s.z));
            m.SetColumn(3, new Vector4(pos.x, pos.y, pos.z, 1));
            return m;
        }
        public static Matrix4x4 Scale(Vector3 s) { return TRS(Vector3.zero, Quaternion.identity, s); }

        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float f = 1 / (float)Math.Tan(fov * Mathf.Deg2Rad / 2);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = f / aspect; m.m11 = f;
            m.m22 = -(zFar + zNear) / (zFar - zNear);
            m.m23 = -2 * zFar * zNear / (zFar - zNear);
            m.m32 = -1;
            return m;
        }

        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            Matrix4x4 m = identity;
            m.m00 = 2 / (right - left); m.m11 = 2 / (top - bottom); m.m22 = -2 / (zFar - zNear);
            m.m03 = -(right + left) / (right - left);
            m.m13 = -(top + bottom) / (top - bottom);
            m.m23 = -(zFar + zNear) / (zFar - zNear);
            return m;
        }

        public Matrix4x4 inverse
        {
            get
            {
                // Gauss-Jordan with partial pivoting on [this | I].
                double[,] a = new double[4, 8];
                for (int r = 0; r < 4; r++)
                {
                    for (int c = 0; c < 4; c++) a[r, c] = this[r, c];
                    a[r, r + 4] = 1;
                }
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                    if (Math.Abs(a[p, c]) < 1e-12) return zero;
                    for (int k = 0; k < 8; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
                    double d = a[c, c];
                    for (int k = 0; k < 8; k++) a[c, k] /= d;
                    for (int r = 0; r < 4; r++)
                    {
                        if (r == c || a[r, c] == 0) continue;
                        double f = a[r, c];
                        for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
                    }
                }
                Matrix4x4 m = new Matrix4x4();
                for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) m[r, c] = (float)a[r, c + 4];
                return m;
            }
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 m = new Matrix4x4();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
            return m;
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            return new Vector4(a.m00 * v.x + a.m01 * v.y + a.m02 * v.z + a.m03 * v.w,
                a.m10 * v.x + a.m11 * v.y + a.m12 * v.z + a.m13 * v.w,
                a.m20 * v.x + a.m21 * v.y + a.m22 * v.z + a.m23 * v.w,
                a.m30 * v.x + a.m31 * v.y + a.m32 * v.z + a.m33 * v.w);
        }

        public static bool operator ==(Matrix4x4 a, Matrix4x4 b)
        {
            for (int c = 0; c < 4; c++) if (a.GetColumn(c) != b.GetColumn(c)) return false;
            return true;
        }
        public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !(a == b); }
        public override bool Equals(object o)
        {
            if (!(o is Matrix4x4)) return false;
            for (int i = 0; i < 16; i++) if (!this[i].Equals(((Matrix4x4)o)[i])) return false;
            return true;
        }
        // The four columns, as Vector4 prints them.
        public override string ToString() { return GetColumn(0) + " " + GetColumn(1) + " " + GetColumn(2) + " " + GetColumn(3); }
        public override int GetHashCode() { return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1); }
    }
}
