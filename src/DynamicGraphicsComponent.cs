using System;
using UnityEngine;

public class DynamicGraphicsComponent : DynamicIngameComponent
{
	[Header("Graphics")]
	public AtlasGraphicsComponent AtlasGraphics;
	public Transform RotatableGraphics;

	public MeshFilter Filter;
	public Renderer Renderer;

	/// <summary>
	/// Copies the material and builds the mesh from the atlas component. Any exception, such as an
	/// unassigned reference, is logged as an error and the object is left without graphics.
	/// </summary>
	protected virtual void Awake()
	{
		try
		{
			Renderer.material = AtlasGraphics.RenderMaterial;
			Filter.mesh = AtlasGraphics.BuildMesh();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public void SetView(float x, float y)
	{
		var view = new Vector2(x, y);
		
		var sqrMagnitude = view.sqrMagnitude;
		// Directions shorter than 0.1 keep the current rotation.
		if (sqrMagnitude > 0.01f)
		{
			var rotation = RotatableGraphics.rotation;
			QuaternionExt.Quaternion2DLookRotation(ref rotation, ref view);
			RotatableGraphics.rotation = rotation;
		}
	}
}
