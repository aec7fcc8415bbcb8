/*
 * Abstract base for components that hold a render material, an animation name and quad geometry.
 * Each subclass supplies the mesh. ApplySortingLayer copies the stored sorting values onto a
 * renderer and ignores null.
 */
using UnityEngine;

public abstract class GraphicsComponentBase : MonoBehaviour
{
	public Material RenderMaterial;
	public string AnimationName = string.Empty;

	public Vector2 Anchor;
	public Vector2 RectSize = Vector2.one;
	public Vector2 SpriteSize = Vector2.one;

	[HideInInspector] public int SortingLayerID;
	[HideInInspector] public int SelectedIndex;
	[HideInInspector] public int SortingOrder;

	public abstract Mesh BuildMesh();

	public void ApplySortingLayer(Renderer renderer)
	{
		if (renderer == null)
		{
			return;
		}

		renderer.sortingLayerID = SortingLayerID;
		renderer.sortingOrder = SortingOrder;
	}
}
