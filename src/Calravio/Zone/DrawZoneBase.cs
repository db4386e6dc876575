/*
 * Base for procedurally drawn zones. On enable it makes sure the object has a MeshFilter and a
 * MeshRenderer. Show builds or reuses one Mesh, fills it through the overridable UpdateVerts,
 * UpdateTriangles, UpdateUVs, UpdateNormals and UpdateColors, and hands it to the filter. When
 * Collider is set, the same mesh also backs a convex trigger MeshCollider with a gravity-free
 * Rigidbody; otherwise Show destroys those components.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calravio.Zone
{
    public class DrawZoneBase : MonoBehaviour
    {
        public Material material;

        /// <summary>
        /// 是否有碰撞
        /// </summary>
        public bool Collider;

        private MeshRenderer _renderer;

        private MeshFilter _filter;

        private MeshCollider _meshCollider;

        private Rigidbody _rigidbody;

        private Mesh _mesh;


        protected Color[] _colors;

        protected Vector3[] _normals;

        protected Vector3[] _verts;

        protected Vector2[] _uvs;

        protected int[] _triangles;

        /// <summary>
        /// 宽
        /// </summary>
        public float HelfWidth = 1;

        /// <summary>
        /// 高
        /// </summary>
        public float HelfHeight = 1;

        /// <summary>
        /// UV given to the mesh origin; every UV build clamps it into 0..1 and writes it back.
        /// </summary>
        protected Vector2 Center = new Vector2(0.5f, 0.5f);


        private void OnEnable()
        {
            _filter = GetComponent<MeshFilter>();
            if (_filter == null)
            {
                _filter = gameObject.AddComponent<MeshFilter>();
            }

            _renderer = GetComponent<MeshRenderer>();
            if (_renderer == null)
            {
                _renderer = gameObject.AddComponent<MeshRenderer>();
            }

            // Only fills an empty slot, so a material already on the renderer is kept.
            if (_renderer.sharedMaterial == null)
            {
                _renderer.sharedMaterial = material;
            }

            _renderer.castShadows = false;
            _renderer.receiveShadows = false;

            initCollider();
        }

        /// <summary>
        /// 碰撞
        /// </summary>
        void initCollider()
        {
            // When called from OnEnable, _mesh may still be null; Show assigns the built mesh
            // afterwards.
            if (Collider)
            {
                // Each component is added once and reused on later calls.
                if (_meshCollider == null)
                {
                    _meshCollider = gameObject.AddComponent<MeshCollider>();
                }

                _meshCollider.isTrigger = true;
                _meshCollider.convex = true;
                _meshCollider.sharedMesh = _mesh;
                if (_rigidbody == null)
                {
                    // Unity sends trigger messages only when one of the two objects has a
                    // Rigidbody; gravity is turned off so the zone stays put.
                    _rigidbody = gameObject.AddComponent<Rigidbody>();
                }

                _rigidbody.useGravity = false;
            }
        }


        protected virtual void UpdateRadialMesh()
        {
            // Clearing first lets a vertex array of another length be assigned without the old
            // triangle indices pointing past it. Vertices are set before triangles, and UVs and
            // normals come after both because their builders read _verts.
            _mesh.Clear();

            _verts = UpdateVerts();
            _mesh.vertices = _verts;

            _triangles = UpdateTriangles();
            _mesh.triangles = _triangles;

            _uvs = UpdateUVs();
            _mesh.uv = _uvs;

            _normals = UpdateNormals();
            _mesh.normals = _normals;

            _colors = UpdateColors();
            _mesh.colors = _colors;
        }

        protected virtual Color[] UpdateColors()
        {
            return new Color[]
            {
            };
        }

        protected virtual Vector3[] UpdateNormals()
        {
            // One normal per vertex, all pointing along -z.
            Vector3 normal = new Vector3(0.0f, 0.0f, -1.0f);
            List<Vector3> nommalList = new List<Vector3>();
            foreach (Vector3 vert in _verts)
            {
                nommalList.Add(normal);
            }

            return nommalList.ToArray();
        }

        protected virtual Vector3[] UpdateVerts()
        {
            return new Vector3[]
            {
                new Vector3(0.0f, 0.0f, 0.0f),
                new Vector3(HelfWidth, 0.0f, 0.0f),
                new Vector3(0.0f, HelfHeight, 0.0f),
                new Vector3(HelfWidth, HelfHeight, 0.0f)
            };
        }

        /// <summary>
        /// u = x·(1 − Cx)/HelfWidth + Cx, so with Center at 0.5, x = -HelfWidth gives 0, x = 0
        /// gives 0.5 and x = HelfWidth gives 1; v is mapped the same way.
        /// </summary>
        protected virtual Vector2[] UpdateUVs()
        {
            List<Vector2> uvList = new List<Vector2>();

            Center.x = Mathf.Clamp(Center.x, 0.0f, 1.0f);
            Center.y = Mathf.Clamp(Center.y, 0.0f, 1.0f);
            for (var i = 0; i < _verts.Length; i++)
            {
                var current = new Vector2((_verts[i].x * (1.0f - Center.x) / HelfWidth + Center.x),
                    (_verts[i].y * (1.0f - Center.y) / HelfHeight + Center.y));
                uvList.Add(current);
            }

            return uvList.ToArray();
        }

        protected virtual int[] UpdateTriangles()
        {
            // Two triangles over the four corners of the 0..HelfWidth by 0..HelfHeight quad.
            return new int[]
            {
                0, 1, 2,
                1, 3, 2
            };
        }


        [ContextMenu("Show")]
        public virtual void Show()
        {
            // The mesh is made once and rebuilt in place on every later Show.
            if (_mesh == null)
            {
                _mesh = new Mesh();
            }

            UpdateRadialMesh();
            if (_filter != null)
            {
                _filter.mesh = _mesh;
            }

            if (Collider)
            {
                initCollider();
                // Clearing and then reassigning makes the collider read the rebuilt mesh.
                _meshCollider.sharedMesh = null;
                _meshCollider.sharedMesh = _mesh;
            }
            else
            {
                Destroy(_meshCollider);
                Destroy(_rigidbody);
            }
        }
    }
}
