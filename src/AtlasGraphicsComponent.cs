/*
 * Plays a sprite-sheet animation by feeding frame data to the material instead of rebuilding the
 * mesh. BuildMesh makes one quad the size of a single atlas cell. Update is throttled to FrameRate
 * and pushes the current frame, frame count, texel size and cell size to the shader, then advances
 * the frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AtlasGraphicsComponent : GraphicsComponentBase
{
	public bool IsLooped = true;
	public bool IsFinished;
	public int LoopStartFrame = 20;

	public int CurrentGlobalFrame;
	public int TotalFramesCount = 1;

	public int CurrentAnimation;
	public int TotalAnimationsCount = 1;

	public float FrameRate = 1f;
	private float lastGlobalFrameUpdateTime = 0f;

	public Vector2 SpriteUvSize
	{
		get
		{
			// This is one atlas cell in UV space; with 4 frames and 2 animations it is (0.25,
			// 0.5).
			return new Vector2(1f / TotalFramesCount, 1f / TotalAnimationsCount);
		}
	}

	public override Mesh BuildMesh()
	{
		return MeshBuilder.BuildQuad(RectSize, Anchor, SpriteUvSize);
	}

	protected virtual void Awake()
	{
		if (RenderMaterial != null)
		{
			RenderMaterial.hideFlags = HideFlags.DontSaveInEditor;
		}
	}

	protected virtual void Update()
	{
		if (RenderMaterial == null)
		{
			return;
		}
		
		// A zero rate would make the interval below infinite.
		if (FrameRate == 0f)
		{
			return;
		}

		var time = Time.time;
		// With FrameRate 10 the frame advances at most once per 0.1 seconds, and at most once per
		// Update call.
		if (time < lastGlobalFrameUpdateTime + 1f / FrameRate)
		{
			return;
		}
		lastGlobalFrameUpdateTime = time;

		var texelSize = new Vector4(1f / (SpriteSize.x * TotalFramesCount), 1f / SpriteSize.y);

		// The shader gets the frame value from before this step's increment.
		RenderMaterial.SetFloat("_Frame", CurrentGlobalFrame);
		RenderMaterial.SetFloat("_TotalFrames", TotalFramesCount);
		RenderMaterial.SetVector("_TexelSize", texelSize);
		RenderMaterial.SetVector("_SpriteUvSize", SpriteUvSize);

		if (!IsFinished)
		{
			CurrentGlobalFrame++;
		}

		// After the last frame, playback jumps to LoopStartFrame, or to 0 when that lies beyond the
		// sheet.
		if (CurrentGlobalFrame >= TotalFramesCount)
		{
			CurrentGlobalFrame = LoopStartFrame < TotalFramesCount ? LoopStartFrame : 0;
		}
		// A non-looping animation stops once it reaches its last frame.
		if (!IsLooped && CurrentGlobalFrame == TotalFramesCount - 1)
		{
			IsFinished = true;
		}
	}
}
