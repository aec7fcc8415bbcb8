/*
 * Collects the GraphicsComponentBase components on the same object and finds them by
 * AnimationName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AtlasGraphicsController : MonoBehaviour
{
	private GraphicsComponentBase[] graphics;
	private readonly Dictionary<string, GraphicsComponentBase> hashedGraphics = new Dictionary<string, GraphicsComponentBase>();

	public GraphicsComponentBase[] Graphics
	{
		get
		{
			// The array is filled on first access and again whenever it is empty. A repeated
			// AnimationName makes Dictionary.Add throw.
			if (graphics == null || graphics.Length == 0)
			{
				graphics = GetComponents<GraphicsComponentBase>();
				foreach (var graph in graphics)
				{
					hashedGraphics.Add(graph.AnimationName, graph);
				}
			}

			return graphics;
		}
	}

	public GraphicsComponentBase this[string animationName]
	{
		get
		{
			// This is a linear ordinal search that returns null when no name matches.
			foreach (var graph in Graphics)
			{
				if (graph.AnimationName.Equals(animationName, StringComparison.Ordinal))
				{
					return graph;
				}
			}

			return null;
		}
	}
}
