/*
 * Builds the base quad, then gives every vertex OverlayColor as its vertex color for the
 * material's shader to use.
 */
using UnityEngine;

public class AtlasGraphicsWithOverlay : AtlasGraphicsComponent
{
	public Color32 OverlayColor = Color.black;

	public override Mesh BuildMesh()
	{
		var mesh = base.BuildMesh();

		var meshOverlayColors = new Color32[mesh.vertexCount];
		for (var i = 0; i < meshOverlayColors.Length; i++)
		{
			meshOverlayColors[i] = OverlayColor;
		}

		mesh.colors32 = meshOverlayColors;
		return mesh;
	}
}
