/*
 * Replaces a simple Image's rectangle with the sprite's own vertices and triangles. As a mesh
 * effect it runs when the Image rebuilds its mesh. It checks the image type, the sprite and the
 * incoming quad, maps each sprite vertex from sprite-bounds space into the RectTransform's local
 * rectangle, and swaps in the sprite's triangle list. The static buffers are shared by every
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Image))]
    [AddComponentMenu("UI/Effects/PolygonImage", 16)]
    public class PolygonImage :BaseMeshEffect
    {
        RectTransform rectTransform;
        Image image;

        protected PolygonImage()
        {

        }

        /// <summary>
        /// Keeps the default quad when the component is disabled, when the image is not Simple,
        /// when there is no sprite, when the sprite mesh has six indices (two triangles), or when
        /// the incoming mesh is not four vertices.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
                
            }

            if (image==null)
            {
                image = GetComponent<Image>();
            }

            if (image.type != Image.Type.Simple)
            {
                return;
            }
            
            Sprite currentSprite = image.overrideSprite;
            if (currentSprite == null ||
                currentSprite.triangles.Length == 6  ) 
            {
                return;
            }
            if (vh.currentVertCount != 4)
            {
                return;
            }

            rectTransform.GetLocalCorners(fourCorners);

            int vertexCount = currentSprite.vertices.Length;
            var vertices = new List<UIVertex>(vertexCount);
            Vector2 center = currentSprite.bounds.center;

            Vector2 inverseSize = new Vector2(1/currentSprite.bounds.size.x, 1/ currentSprite.bounds.size.y);

            for (int i = 0; i < vertexCount; i++)
			{
                // Maps each vertex to 0..1 across the sprite bounds. With centre (0,0) and size
                // (2,1), vertex (-1,0.5) gives 0 and 1, which is the left edge at the top.
                float normalizedX = ((currentSprite.vertices[i].x - center.x) * inverseSize.x) + 0.5f;
                float normalizedY = ((currentSprite.vertices[i].y - center.y) * inverseSize.y) + 0.5f;
                // GetLocalCorners fills bottom-left, top-left, top-right, bottom-right, so corners
                // 0 and 2 span the rectangle.
                vertice.position = new Vector2(Mathf.Lerp(fourCorners[0].x, fourCorners[2].x, normalizedX), Mathf.Lerp(fourCorners[0].y, fourCorners[2].y, normalizedY));
                vertice.color = image.color;
                vertice.uv0 = currentSprite.uv[i];
                // UIVertex is a struct, so Add stores a copy and the static vertice can be reused.
                vertices.Add(vertice);
            }

            vertexCount = currentSprite.triangles.Length;
            var indices = new List<int>(vertexCount);
            for (int i = 0; i < vertexCount; i++)
                indices.Add(currentSprite.triangles[i]);

            // Clearing first removes the quad so only the sprite mesh remains.
            vh.Clear();
            vh.AddUIVertexStream(vertices, indices);
        }

        private static Vector3[] fourCorners = new Vector3[4];

        private static UIVertex vertice;
    }
}
