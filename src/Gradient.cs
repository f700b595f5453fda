/*
 * Recolours a UI graphic's mesh with a two-colour gradient along one axis. `ModifyMesh` first
 * scans the vertex stream for the lowest and highest coordinate on the chosen axis. It then
 * rewrites each vertex colour by blending from `EndColor` to `StartColor` by that vertex's
 * normalised position, minus `Offset`.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	public Type GradientType = Type.Vertical;
	[SerializeField, Range(-1.5f, 1.5f)]
	public float Offset = 0.0f;
	[SerializeField]
	Color32 StartColor = Color.white;
	[SerializeField]
	Color32 EndColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		if (!IsActive() || helper.currentVertCount == 0)
		{
			return;
		}
		List<UIVertex> vertexList = new List<UIVertex>();
		helper.GetUIVertexStream(vertexList);
		int count = vertexList.Count;
		switch (GradientType)
		{
		case Type.Vertical:
			{
				float bottomY = vertexList[0].position.y;
				float topY = vertexList[0].position.y;
				float vertexY = 0f;
				// Index 0 seeds both extremes, so this loop covers only the remaining vertices.
				// The else-if cannot miss a value, because a coordinate above the current top
				// cannot also be below the bottom.
				for (int i = count - 1; i >= 1; --i)
				{
					vertexY = vertexList[i].position.y;
					if (vertexY > topY)
					{
						topY = vertexY;
					}
					else if (vertexY < bottomY)
					{
						bottomY = vertexY;
					}
				}
				float inverseHeight = 1 / (topY - bottomY);
				var uiVertex = new UIVertex();
				// Colours are written by vertex index up to `currentVertCount`, not over the
				// stream list, which repeats vertices shared between triangles.
				for (int i = 0; i < helper.currentVertCount; ++i)
				{
					helper.PopulateUIVertex(ref uiVertex, i);
					// Example: with `bottomY` 0, `topY` 100 and `Offset` 0.25, a vertex at y 25
					// gives t = 0 and gets `EndColor`. A vertex at y 100 gives t = 0.75.
					// `Color32.Lerp` clamps t to 0..1, so positive offsets push more of the mesh
					// toward `EndColor`.
					uiVertex.color = Color32.Lerp(EndColor, StartColor, ((uiVertex.position.y - bottomY) * inverseHeight) - Offset);
					helper.SetUIVertex(uiVertex, i);
				}
			}
			break;
		case Type.Horizontal:
			{
				float bottomX = vertexList[0].position.x;
				float topX = vertexList[0].position.x;
				float vertexX = 0f;
				for (int i = count - 1; i >= 1; --i)
				{
					vertexX = vertexList[i].position.x;
					if (vertexX > topX)
					{
						topX = vertexX;
					}
					else if (vertexX < bottomX)
					{
						bottomX = vertexX;
					}
				}
				float inverseWidth = 1 / (topX - bottomX);
				var uiVertex = new UIVertex();
				for (int i = 0; i < helper.currentVertCount; ++i)
				{
					helper.PopulateUIVertex(ref uiVertex, i);
					// Same mapping as the vertical case, measured along X from the leftmost
					// vertex.
					uiVertex.color = Color32.Lerp(EndColor, StartColor, ((uiVertex.position.x - bottomX) * inverseWidth) - Offset);
					helper.SetUIVertex(uiVertex, i);
				}
			}
			break;
		}
	}

	public enum Type
	{
		Vertical,
		Horizontal
	}
}
