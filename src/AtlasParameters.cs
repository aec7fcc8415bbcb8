/*
 * Serializable data object that holds the atlas animation and overlay settings in one place. It is
 * not a component, so its owner must call Update itself. Update throttles by FrameRate and writes
 * the same shader properties as the atlas component.
 */
using System;
using UnityEngine;

[Serializable]
public class AtlasParameters
{
	public Material RenderMaterial;
	public string AnimationName = string.Empty;

	public float CurrentGlobalFrame;
	public int TotalFramesCount = 1;
	public int TotalAnimationsCount = 1;
	public float FrameRate = 1f;

	public Vector2 Anchor;
	public Vector2 RectSize = Vector2.one;
	public Vector2 SpriteSize = Vector2.one;

	public bool IsOverlayUsing;
	public Color32 OverlayColor = Color.black;

	private float nextUpdateTime;

	public Vector2 SpriteUvSize
	{
		get
		{
			return new Vector2(1f / TotalFramesCount, 1f / TotalAnimationsCount);
		}
	}

	public Mesh BuildMesh()
	{
		Mesh mesh = MeshBuilder.BuildQuad(RectSize, Anchor, SpriteUvSize);
		// The quad gets per-vertex colors only when IsOverlayUsing is set.
		if (IsOverlayUsing)
		{
			var meshOverlayColors = new Color32[mesh.vertexCount];
			for (var i = 0; i < meshOverlayColors.Length; i++)
			{
				meshOverlayColors[i] = OverlayColor;
			}
			mesh.colors32 = meshOverlayColors;
		}
		
		return mesh;
	}

	public void Update()
	{
		if (RenderMaterial == null)
		{
			return;
		}
		
		var time = Time.time;
		if (time < nextUpdateTime)
		{
			return;
		}
		// Schedules the next step one frame interval ahead; at FrameRate 4 that is 0.25 seconds
		// later.
		nextUpdateTime = time + 1f / FrameRate;

		if (CurrentGlobalFrame > TotalFramesCount)
		{
			CurrentGlobalFrame = 0f;
		}

		var texelSize = new Vector4(1f / (SpriteSize.x * TotalFramesCount), 1f / SpriteSize.y);
		RenderMaterial.SetFloat("_Frame", CurrentGlobalFrame);
		RenderMaterial.SetFloat("_TotalFrames", TotalFramesCount);
		RenderMaterial.SetVector("_TexelSize", texelSize);
		RenderMaterial.SetVector("_SpriteUvSize", SpriteUvSize);

		// The increment comes after the material is set, so the shader gets the value from before
		// this step.
		CurrentGlobalFrame++;
	}
}
