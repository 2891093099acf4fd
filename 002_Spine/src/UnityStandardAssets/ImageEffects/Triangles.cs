/*
 * Builds and caches meshes with one triangle per cell of a totalWidth × totalHeight grid, split
 * into chunks of at most 21666 triangles. All three vertices of a triangle sit on the same cell
 * point. uv tells the corners apart and uv2 carries the cell position, so a shader must spread the
 * corners apart for the triangle to cover any area. The static cache is reused while the triangle
 * count is unchanged.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    // internal because it's uncommon that you want to be calling utility functions directly
    internal class Triangles
    {
        static Mesh[] meshes = null;
        /// <summary>
        /// Returns false if the array is missing or any entry is null, which makes GetMeshes
        /// rebuild.
        /// </summary>
        static bool HasMeshes () {
            if (null == meshes)
                return false;
            for (int i = 0; i < meshes.Length; i++) {
                if (null == meshes[i]) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Destroys every mesh immediately and drops the array, so the next GetMeshes call
        /// rebuilds.
        /// </summary>
        static void Cleanup () {
            if (null == meshes)
                return;
            for (int i = 0; i < meshes.Length; i++) {
                if (null != meshes[i]) {
                    Object.DestroyImmediate(meshes[i]);
                    meshes[i] = null;
                }
            }
            meshes = null;
        }
        static int currentTris = 0;
        static Mesh[] GetMeshes (int totalWidth, int totalHeight) {
            // The cache is keyed only on the product width * height.
            if (HasMeshes() && currentTris == (totalWidth * totalHeight)) {
                return meshes;
            }
            // A full chunk has 21666 × 3 = 64998 vertices.
            int maxTris = 21666;
            int totalTris = totalWidth * totalHeight;
            currentTris = totalTris;
            // For a 300 × 200 grid, the 60000 triangles need ceil(60000 / 21666) = 3 meshes
            // holding 21666, 21666 and 16668 triangles.
            int meshCount = Mathf.CeilToInt((1.0f * totalTris) / (1.0f * maxTris));
            meshes = new Mesh[meshCount];
            int tris = 0;
            int tri = 0;
            for (tris = 0; tris < totalTris; tris += maxTris, tri++) {
                // The clamp gives the last chunk just the remainder.
                int triCount = Mathf.FloorToInt(Mathf.Clamp(totalTris - tris, 0, maxTris));
                meshes[tri] = GetMesh(triCount, tris, totalWidth, totalHeight);
            }
            return meshes;
        }
        static Mesh GetMesh (int triCount, int triOffset, int totalWidth, int totalHeight) {
            var mesh = new Mesh();
            // DontSave keeps these meshes out of scene saving, so they live until Cleanup destroys
            // them.
            mesh.hideFlags = HideFlags.DontSave;
            var vertices = new Vector3[triCount * 3];
            var uvs = new Vector2[triCount * 3];
            var uv2s = new Vector2[triCount * 3];
            var triangles = new int[triCount * 3];
            for (int i = 0; i < triCount; i++) {
                int offset = i * 3;
                int id = triOffset + i;
                // The column is id % totalWidth and the row is integer id / totalWidth. With width
                // 4 and id 9, x = 1/4 = 0.25 and row 2 gives y = 2 / totalHeight.
                float x = (Mathf.Floor(id % totalWidth)) / totalWidth;
                float y = (Mathf.Floor(id / totalWidth)) / totalHeight;
                // Maps 0..1 to -1..1 in x and y, with z fixed at 1.
                Vector3 center = new Vector3(x * 2 - 1, y * 2 - 1, 1.0f);
                vertices[offset] = new Vector3(center.x, center.y, center.z);
                vertices[offset + 1] = new Vector3(center.x, center.y, center.z);
                vertices[offset + 2] = new Vector3(center.x, center.y, center.z);
                uvs[offset] = new Vector2(0.0f, 0.0f);
                uvs[offset + 1] = new Vector2(1.0f, 0.0f);
                uvs[offset + 2] = new Vector2(0.0f, 1.0f);
                uv2s[offset] = new Vector2(x, y);
                uv2s[offset + 1] = new Vector2(x, y);
                uv2s[offset + 2] = new Vector2(x, y);
                // Indices run in sequence, so no vertex is shared between triangles.
                triangles[offset] = offset;
                triangles[offset + 1] = offset + 1;
                triangles[offset + 2] = offset + 2;
            }
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.uv = uvs;
            mesh.uv2 = uv2s;
            return mesh;
        }
    }
}
