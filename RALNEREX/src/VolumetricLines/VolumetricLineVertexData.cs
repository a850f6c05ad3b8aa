/*
 * Static tables for one line mesh: 8 texture coordinates, 8 vertex offsets and 18 indices that
 * form 6 triangles over those 8 vertices.
 */
using UnityEngine;

namespace VolumetricLines
{
	public static class VolumetricLineVertexData
	{
		/// <summary>
		/// One entry per vertex, the same length as VertexOffsets; U steps 1, 0.5, 0 across the
		/// pairs.
		/// </summary>
		public static readonly Vector2[] TexCoords = new Vector2[8]
		{
			new Vector2(1f, 1f),
			new Vector2(1f, 0f),
			new Vector2(0.5f, 1f),
			new Vector2(0.5f, 0f),
			new Vector2(0.5f, 0f),
			new Vector2(0.5f, 1f),
			new Vector2(0f, 0f),
			new Vector2(0f, 1f)
		};

		public static readonly Vector2[] VertexOffsets = new Vector2[8]
		{
			new Vector2(1f, 1f),
			new Vector2(1f, -1f),
			new Vector2(0f, 1f),
			new Vector2(0f, -1f),
			new Vector2(0f, 1f),
			new Vector2(0f, -1f),
			new Vector2(1f, 1f),
			new Vector2(1f, -1f)
		};

		/// <summary>
		/// Each triple is one triangle, e.g. 2, 1, 0 first and 6, 5, 7 last, and every index stays
		/// within 0 to 7.
		/// </summary>
		public static readonly int[] Indices = new int[18]
		{
			2, 1, 0, 3, 1, 2, 4, 3,
			2, 5, 4, 2, 4, 5, 6, 6,
			5, 7
		};
	}
}
