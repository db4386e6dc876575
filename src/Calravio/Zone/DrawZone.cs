/*
 * Builds the flat mesh of a zone seen from its origin: a sector of the given angle, centred on the
 * +y axis, bounded by a rectangle of half size HelfWidth by HelfHeight, by the ellipse inscribed
 * in that rectangle, or by a five-cornered outline. Show clamps the angle, stores half of it in
 * radians, and then lets the base class rebuild the mesh, which calls UpdateVerts, UpdateTriangles
 * and UpdateUVs in that order. Each of these dispatches on style and falls back to the base quad
 * for None. Every vertex list starts with the origin at index 0 and a marker with z = 1 at index
 * 1. The triangle builders fan from index 0 over each pair of neighbouring vertices that both have
 * z = 0, so the marker keeps the fan from starting at the origin itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Calravio.Zone
{
    public class DrawZone : DrawZoneBase
    {
        /// <summary>
        /// 样式
        /// </summary>
        public enum ZoneStyle
        {
            None,
            Rect,
            Circle,
            RegularPolygon,
        }


        /// <summary>
        /// Picks which of the three builders below is used; None keeps the base class quad.
        /// </summary>
        public ZoneStyle style;

        /// <summary>
        /// Written to this renderer's material in Show, after the mesh is built.
        /// </summary>
        public int RenderQueue = 1000;

        /// <summary>
        /// Full opening of the sector in degrees. Show clamps it into 0..359.9999, so at most a
        /// hairline gap around -y stays open.
        /// </summary>
        public float angle = 360f;//角度为0度时和360度时是不同的

        /// <summary>
        /// Half the opening in radians, measured from +y to either edge; 60 degrees gives PI/6.
        /// Only Show sets it, so the builders see 0.5 until Show has run.
        /// </summary>
        private float _hAngleRadian = 0.5f;

        public Color color = Color.red;


        /// <summary>
        /// Per-corner distances from the origin, read only by the RegularPolygon style.
        /// </summary>
        public RegularPolygonData regularPolygonData;

        /// <summary>
        /// Number of steps along each rectangle side when sampling the ellipse for the Circle
        /// style; 0 keeps the rectangle outline.
        /// </summary>
        public int tangents;

        /// <summary>
        /// 正多角形
        /// </summary>
        [System.Serializable]
        public class RegularPolygonData
        {
            /// <summary>
            /// 角的数量
            /// </summary>
            public List<Poly> ploys = new List<Poly>();

            [System.Serializable]
            public class Poly
            {
                /// <summary>
                /// Distance of this corner from the origin; each corner has its own, so the outline
                /// need not be regular.
                /// </summary>
                public float distance;
            }
        }

        public virtual void Start()
        {
        }



        [ContextMenu("Show")]
        public override void Show()
        {
            angle = Mathf.Clamp(angle, 0, 359.9999f);
            // 90 degrees gives PI/4. This is set before base.Show because the vertex builders read
            // it during the rebuild.
            _hAngleRadian = angle / 360 * Mathf.PI;
            base.Show();
            // Renderer.material gives this renderer its own material copy, so color and queue do
            // not change other renderers sharing the material.
            GetComponent<Renderer>().material.color = color;
            GetComponent<Renderer>().material.renderQueue = RenderQueue;
        }

        protected override Vector3[] UpdateVerts()
        {
            // The triangle and UV builders below read _verts, which the base class sets from this
            // result before it calls them.
            switch (style)
            {
                case ZoneStyle.Rect:
                    return UpdateRectVerts();
                case ZoneStyle.Circle:
                    return UpdateCircleVerts();
                case ZoneStyle.RegularPolygon:
                    return UpdateRegularPolygonVerts();
            }
            return base.UpdateVerts();
        }

        protected override Vector2[] UpdateUVs()
        {
            switch (style)
            {
                case ZoneStyle.Rect:
                    return UpdateRectUVs();
                case ZoneStyle.Circle:
                    return UpdateCircleUVs();
                case ZoneStyle.RegularPolygon:
                    return UpdateRegularPolygonUVs();
            }
            return base.UpdateUVs();
        }

        protected override int[] UpdateTriangles()
        {
            switch (style)
            {
                case ZoneStyle.Rect:
                    return UpdateRectTriangles();
                case ZoneStyle.Circle:
                    return UpdateCircleTriangles();
                case ZoneStyle.RegularPolygon:
                    return UpdateRegularPolygonTriangles();
            }
            return base.UpdateTriangles();
        }

        #region 正多角形

        /// <summary>
        /// Places the origin and the marker. For five corners it then puts each corner at its own
        /// distance, in 72 degree steps clockwise from +y (0, 72, 144, 216, 288), and repeats the
        /// first corner so the fan closes. The sector angle plays no part here.
        /// </summary>
        private Vector3[] UpdateRegularPolygonVerts()
        {
            List<Vector3> vList = new List<Vector3>();
            //添加顶点
            vList.Add(new Vector3(0, 0, 0));
            vList.Add(new Vector3(0, 0, 1));
            switch (regularPolygonData.ploys.Count)
            {
                case 5://五边形
                    //左上到右
                    vList.Add(new Vector3(0, regularPolygonData.ploys[0].distance));
                    vList.Add(new Vector3(regularPolygonData.ploys[1].distance * Mathf.Sin(72 * Mathf.Deg2Rad),
                        regularPolygonData.ploys[1].distance * Mathf.Cos(72 * Mathf.Deg2Rad)));
                    vList.Add(new Vector3(regularPolygonData.ploys[2].distance * Mathf.Sin(36 * Mathf.Deg2Rad),
                        regularPolygonData.ploys[2].distance * Mathf.Cos(36 * Mathf.Deg2Rad) * -1));
                    vList.Add(new Vector3(regularPolygonData.ploys[3].distance * Mathf.Sin(36 * Mathf.Deg2Rad) * -1,
                        regularPolygonData.ploys[3].distance * Mathf.Cos(36 * Mathf.Deg2Rad) * -1));
                    vList.Add(new Vector3(regularPolygonData.ploys[4].distance * Mathf.Sin(72 * Mathf.Deg2Rad) * -1,
                        regularPolygonData.ploys[4].distance * Mathf.Cos(72 * Mathf.Deg2Rad)));
                    vList.Add(new Vector3(0, regularPolygonData.ploys[0].distance));

                    break;
                case 6://六边形

                    break;
                case 8://八边形

                    break;
            }

            return vList.ToArray();
        }

        /// <summary>
        /// The fan starts at the origin; with five corners the outline sits at indices 2 to 7,
        /// giving triangles (0,2,3) through (0,6,7).
        /// </summary>
        private int[] UpdateRegularPolygonTriangles()
        {
            List<int> tList = new List<int>();
            for (int i = 0; i < _verts.Length - 1; i++)
            {
                if (_verts[i].z == 0 && _verts[i + 1].z == 0)
                {
                    tList.Add(0);
                    tList.Add(i);
                    tList.Add(i + 1);
                }
            }

            return tList.ToArray();
        }

        /// <summary>
        /// Maps x from -HelfWidth..HelfWidth onto 0..1 about Center, then clamps into 0.293..0.707.
        /// With Center at 0.5, x = HelfWidth gives 1, which is clamped to 0.707, and x = 0 gives
        /// 0.5. Corners farther out than the half size are clamped the same way.
        /// </summary>
        private Vector2[] UpdateRegularPolygonUVs()
        {
            List<Vector2> uvList = new List<Vector2>();
            Center.x = Mathf.Clamp(Center.x, 0.0f, 1.0f);
            Center.y = Mathf.Clamp(Center.y, 0.0f, 1.0f);
            for (var i = 0; i < _verts.Length; i++)
            {
                float domTextureX = Mathf.Max(0.293f, Mathf.Min(0.707f,
                                                  _verts[i].x * (1.0f - Center.x) / HelfWidth + Center.x));
                float domTextureY = Mathf.Max(0.293f, Mathf.Min(0.707f,
                                                  _verts[i].y * (1.0f - Center.y) / HelfHeight + Center.y));
                var current = new Vector2(domTextureX, domTextureY);
                uvList.Add(current);
            }

            return uvList.ToArray();
        }

        #endregion

        #region 矩形

        /// <summary>
        /// Walks the outline from the sector's left edge, through every rectangle corner inside the
        /// sector, to its right edge.
        /// </summary>
        private Vector3[] UpdateRectVerts()
        {
            float fy = 0;
            float fx = 0;
            List<Vector3> vList = new List<Vector3>();
            vList.Add(new Vector3(0.0f, 0.0f, 0));
            vList.Add(new Vector3(0, 0, 1));

        // The edge meets the top side up to the top corners' half angle, the left side up to the
        // bottom corners', and the bottom side beyond; a square's corners are at 90 and 270.
        //top
        if (_hAngleRadian <= Mathf.Atan2(HelfWidth, HelfHeight))
        {
            // Example, a 1 by 1 half size with angle 60: the half angle is 30 degrees and fx = tan
            // 30 ≈ 0.577, giving edges at (-0.577, 1) and (0.577, 1).
            fy = HelfHeight;
            fx = Mathf.Tan(_hAngleRadian) * fy;
            fx = Mathf.Min(HelfWidth, fx);
            vList.Add(new Vector3(-fx, fy));
            vList.Add(new Vector3(fx, fy));
        }
        //left
        else if (_hAngleRadian <= Mathf.PI - Mathf.Atan2(HelfWidth, HelfHeight))
        {
            fx = HelfWidth;
            // fy is the edge's height where it meets x = HelfWidth, the cotangent of the half
            // angle times fx. For angle 120 on 1 by 1, a half angle of 60 degrees gives fy ≈
            // 0.577, and both top corners fall between the edges.
            fy = 1 / Mathf.Tan(_hAngleRadian) * fx;
            fy = Mathf.Min(HelfHeight, fy);
            vList.Add(new Vector3(-fx, fy));
            vList.Add(new Vector3(-HelfWidth, HelfHeight));
            vList.Add(new Vector3(HelfWidth, HelfHeight));
            vList.Add(new Vector3(fx, fy));
        }
        //bottom
        else if (angle <= 360)
        {
            fy = -HelfHeight;
            // fy is negative and tan of a half angle above 90 degrees is negative, so fx comes
            // out positive.
            fx = fy * Mathf.Tan(_hAngleRadian);
            fx = Mathf.Min(HelfWidth, fx);
            // Example, 1 by 1 with angle 300: the half angle is 150 degrees and tan ≈ -0.577, so
            // fx ≈ 0.577. The outline runs from (-0.577, -1) around all four corners to (0.577,
            // -1).
            vList.Add(new Vector3(-fx, fy));
            vList.Add(new Vector3(-HelfWidth, -HelfHeight));
            vList.Add(new Vector3(-HelfWidth, HelfHeight));
            vList.Add(new Vector3(HelfWidth, HelfHeight));
            vList.Add(new Vector3(HelfWidth, -HelfHeight));
            vList.Add(new Vector3(fx, fy));
        }

        return vList.ToArray();
    }

    /// <summary>
    /// Adds triangle (0, i, i+1) for each neighbouring pair of outline vertices. The pairs (0,1)
    /// and (1,2) are skipped because vertex 1 has z = 1, so the 60 degree top case yields the
    /// single triangle (0,2,3).
    /// </summary>
    private int[] UpdateRectTriangles()
    {
        List<int> tList = new List<int>();
        for (int i = 0; i < _verts.Length - 1; i++)
        {
            if (_verts[i].z == 0 && _verts[i + 1].z == 0)
            {
                tList.Add(0);
                tList.Add(i);
                tList.Add(i + 1);
            }
        }

        return tList.ToArray();
    }

    /// <summary>
    /// Uses the same mapping and clamp as the polygon UVs; the origin and the marker both map to
    /// Center.
    /// </summary>
    private Vector2[] UpdateRectUVs()
    {
        List<Vector2> uvList = new List<Vector2>();
        Center.x = Mathf.Clamp(Center.x, 0.0f, 1.0f);
        Center.y = Mathf.Clamp(Center.y, 0.0f, 1.0f);
        for (var i = 0; i < _verts.Length; i++)
        {
            float domTextureX = Mathf.Max(0.293f,
                Mathf.Min(0.707f, _verts[i].x * (1.0f - Center.x) / HelfWidth + Center.x));
            float domTextureY = Mathf.Max(0.293f,
                Mathf.Min(0.707f,
                    _verts[i].y * (1.0f - Center.y) / HelfHeight + Center.y));

            var current = new Vector2(domTextureX, domTextureY);
            uvList.Add(current);
        }

        return uvList.ToArray();
    }

    #endregion

    #region 圆形

    //以正方形的形式做圆

    /// <summary>
    /// 计算斜率 算出正方形边上y=kx线段和圆的交点
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    Vector3[] Cyclotomy(float x, float y)
    {
        Vector3[] temp = new Vector3[3];
        float symbolX = x / (Mathf.Abs(x));
        float symbolY = y / Mathf.Abs(y);
        float a = HelfWidth;
        float b = HelfHeight;

        float k = y / x;

        float x1 = symbolX * Mathf.Sqrt(((a * a) * (b * b)) / ((b * b) + (a * a) * (k * k)));
        float y1 = k * x1;
        y = (1 - ((y1 / b) * symbolY)) * ((a * a) / x1);
        x = b;
        Vector3 P1 = new Vector3(x1, y1);
        Vector3 P2 = new Vector3(y, x); //换了

        x = symbolX * a;
        y = (1 - ((x1 / a) * symbolX)) * ((b * b) / y1);
        Vector3 P3 = new Vector3(x, y);

        if (symbolX * symbolY > 0)
        {
            temp[0] = P2;
            temp[1] = P1;
            temp[2] = P3;
        }
        else
        {
            temp[0] = P3;
            temp[1] = P1;
            temp[2] = P2;
        }

        return temp;
    }


    /// <summary>
    /// 圆上的点
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    Vector3 PointInCircle(float x, float y)
    {
        // Returns where the ray from the origin through (x, y) meets the ellipse with half axes
        // HelfWidth and HelfHeight, by putting y = kx into x²/a² + y²/b² = 1. The sign of x picks
        // the side, so x must not be 0. Example, 1 by 1 and (-0.5, 1): k = -2, x1 = -√(1/5) ≈
        // -0.447, y1 ≈ 0.894.
        float symbolX = x / Mathf.Abs(x);
        float symbolY = y / Mathf.Abs(y);
        float a = HelfWidth;
        float b = HelfHeight;

        float k = y / x;

        float x1 = symbolX * Mathf.Sqrt(((a * a) * (b * b)) / ((b * b) + (a * a) * (k * k)));
        float y1 = k * x1;
        return new Vector3(x1, y1);
    }

    /// <summary>
    /// Builds the ellipse outline inside the sector. It starts with the left edge's own point, then
    /// steps along the rectangle's bottom, left and top sides on the left half, projecting each
    /// sample onto the ellipse. The kept points are mirrored in reverse order to the right half, so
    /// the outline runs from the left edge to the right edge. HeightStart is where the walk up the
    /// left side begins.
    /// </summary>
    List<Vector3> TanCircleVerts(float lBorderX, float lBorderY, float HeightStart)
    {
        List<Vector3> tList = new List<Vector3>(); //内圈
        List<Vector3> tList2 = new List<Vector3>(); //外圈
        List<Vector3> tList3 = new List<Vector3>(); //左边一个有关中心对成的图形

        tList.Add(PointInCircle(lBorderX, lBorderY));
        float k = lBorderY / lBorderX;
        // Step between samples; the callers only get here with tangents not 0.
        float interval = HelfWidth / (tangents);
        float intevalY = HelfHeight / (tangents);
        //下面是计算切换的线坐标分支
        //右到左
        for (float i = interval; i < HelfWidth; i += interval)
        {
            float x = -i;
            float y = -HelfHeight;
            float k1 = -HelfHeight / x;
            // A direction θ from +y on the left half has slope -cot θ, which rises with θ. So k >
            // k1 keeps only samples lying strictly between the left edge and +y.
            if (k > k1)
            {
                tList.Add(PointInCircle(x, y));
            }
        }
        for (float i = HeightStart; i < HelfHeight; i += intevalY)
        {
            float x = -HelfWidth;
            float y = i;
            float k1 = y / -HelfWidth;
            if (k > k1)
            {
                tList.Add(PointInCircle(x, y));
            }
        }
        // Stops before i reaches 0, so no sample lies on the +y axis itself.
        for (float i = HelfWidth; 0 < i; i -= interval)
        {
            float x = -i;
            float y = HelfHeight;
            float k1 = HelfHeight / x;
            if (k > k1)
            {
                tList.Add(PointInCircle(x, y));
            }
        }
        //上面是计算切换的线坐标分支
        for (int i = tList.Count - 1; 0 <= i; i--)
        {
            Vector3 temp = tList[i];
            tList2.Add(new Vector3(-temp.x, temp.y));
        }

        tList3.AddRange(tList);
        tList3.AddRange(tList2);
        return tList3;
    }

    private Vector3[] UpdateCircleVerts()
    {
        float fy = 0;
        float fx = 0;
        List<Vector3> vList = new List<Vector3>();
        vList.Add(new Vector3(0.0f, 0.0f, 0));
        vList.Add(new Vector3(0, 0, 1));
        // The same sides as the rectangle's, chosen by the corners' half angles.
        if (_hAngleRadian <= Mathf.Atan2(HelfWidth, HelfHeight))
        {
            fy = (HelfHeight);
            fx = Mathf.Tan(_hAngleRadian) * fy;
            fx = Mathf.Min(HelfWidth, fx);
            // With tangents 0 the zone keeps the rectangle outline; otherwise the outline follows
            // the ellipse. A zero angle has no width to follow, so it keeps the outline too.
            if (tangents == 0 || fx == 0)
            {
                vList.Add(new Vector3(-fx, fy));
                vList.Add(new Vector3(fx, fy));
            }
            else
            {
                vList.AddRange(TanCircleVerts(-fx, fy, 0));
            }
        }
        else if (_hAngleRadian <= Mathf.PI - Mathf.Atan2(HelfWidth, HelfHeight))
        {
            fx = (HelfWidth);
            fy = 1 / Mathf.Tan(_hAngleRadian) * fx;
            fy = Mathf.Min(HelfHeight, fy);
            if (tangents == 0)
            {
                vList.Add(new Vector3(-fx, fy));
                vList.Add(new Vector3(-HelfWidth, HelfHeight));
                vList.Add(new Vector3(HelfWidth, HelfHeight));
                vList.Add(new Vector3(fx, fy));
            }
            else
            {
                // Starting the left-side walk at -HelfHeight tests every sample on that side, from
                // the bottom corner up.
                vList.AddRange(TanCircleVerts(-fx, fy, -HelfHeight));
            }

        }
        else if (angle <= 360)
        {
            fy = -HelfHeight;
            fx = fy * Mathf.Tan(_hAngleRadian);
            fx = Mathf.Min(HelfWidth, fx);

            if (tangents == 0)
            {
                vList.Add(new Vector3(-fx, fy));
                vList.Add(new Vector3(-HelfWidth, -HelfHeight));
                vList.Add(new Vector3(-HelfWidth, HelfHeight));
                vList.Add(new Vector3(HelfWidth, HelfHeight));
                vList.Add(new Vector3(HelfWidth, -HelfHeight));
                vList.Add(new Vector3(fx, fy));
            }
            else
            {
                vList.AddRange(TanCircleVerts(-fx, fy, -HelfHeight));
            }
        }

        return vList.ToArray();
    }

    /// <summary>
    /// Uses the rectangle's fan, which fits because the ellipse outline keeps the same origin and
    /// marker layout.
    /// </summary>
    private int[] UpdateCircleTriangles()
    {
        return UpdateRectTriangles();
    }

    /// <summary>
    /// Uses the base mapping without the clamp, so with Center at 0.5 the ellipse's extreme points
    /// reach UV 0 and 1.
    /// </summary>
    private Vector2[] UpdateCircleUVs()
    {
        return base.UpdateUVs();
    }

    #endregion
}
}
