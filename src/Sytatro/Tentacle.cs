/*
 * Builds a strip mesh from a list of segments and makes it trail behind the object. Start builds
 * the mesh once, with two vertices at the top of each segment plus one tip vertex, so editing the
 * list later does not change the vertex count. Each FixedUpdate walks the segments in order, each
 * starting where the previous one ended, and rewrites the vertex positions in local space.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Sytatro
{
	[RequireComponent(typeof(MeshRenderer))]
	[RequireComponent(typeof(MeshFilter))]
	[ExecuteInEditMode]
	[AddComponentMenu("Sytatro/Medusa/Tentacle")]
	public class Tentacle : MonoBehaviour 
	{
		private MeshFilter _meshFilter;
		private MeshRenderer _meshRender;
		
		[SerializeField]
		private List<TentacleSegment> _segments = new List<TentacleSegment>();
		
		private void Awake()
		{
			_meshFilter = GetComponent<MeshFilter>();
			_meshRender = GetComponent<MeshRenderer>();
			
			_meshRender.castShadows = false;
			_meshRender.receiveShadows = false;
		}
		
		private void Start()
		{
			CreateMesh();
		}
		
		private void CreateMesh()
		{
			if (_segments.Count == 0)
			{
				_meshFilter.mesh = null;
				return;
			}
			
			float length = 0;
			foreach (TentacleSegment s in _segments)
				length += s.Length;
			
			// Two segments give 5 vertices, with triangles (0,1,2) and (1,3,2) for the first and
			// (2,3,4) to the tip.
			Vector3[] vertices = new Vector3[_segments.Count * 2 + 1];
			List<int> triangles = new List<int>();
			Vector2[] uvs = new Vector2[_segments.Count * 2 + 1];
			
			float h = 0;
			for (int i = 0; i < _segments.Count; i++)
			{
				TentacleSegment s = _segments[i];
				
				int v = i * 2;
				float halfWidth = s.Width / 2;
				
				vertices[v] = new Vector3(-halfWidth, -h, 0);
				vertices[v + 1] = new Vector3(halfWidth, -h, 0);
				
				// V runs from 0 at the base to 1 at the tip by length travelled; the tip takes the
				// middle of U.
				uvs[v] = new Vector2(0, h / length);
				uvs[v + 1] = new Vector2(1, h / length);
				
				if (i < _segments.Count - 1)
				{
					triangles.AddRange(new[]{v, v + 1, v + 2});
					triangles.AddRange(new[]{v + 1, v + 3, v + 2});
				}
				else
				{
					vertices[v + 2] = new Vector3(0, -h - s.Length, 0);
					uvs[v + 2] = new Vector2(0.5f, 1);
					triangles.AddRange(new[]{v, v + 1, v + 2});
				}
				
				h += s.Length;
			}
			
			Mesh mesh = new Mesh();
			mesh.MarkDynamic();
			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.triangles = triangles.ToArray();
			
			_meshFilter.mesh = mesh;
		}
		
		private void FixedUpdate()
		{
			if (_segments.Count > 0)
			{
				TentacleSegment prevSegment = null;
				Vector3[] vertices = _meshFilter.mesh.vertices;
				
				for (int i = 0; i < _segments.Count; i++)
				{
					TentacleSegment segment = _segments[i];
					segment.Update(transform, prevSegment, vertices, i * 2, i == _segments.Count - 1);
					prevSegment = segment;
				}
				
				_meshFilter.mesh.vertices = vertices;
				_meshFilter.mesh.Optimize();
			}
		}
	}
	
	[System.Serializable]
    public class TentacleSegment
    {
		private Vector2 _beginPos;
		private Vector2 _endPos;
		
		[SerializeField]
		private float _length = 0.5f;
		[SerializeField]
		private float _width = 0.5f;
		[SerializeField]
		private float _curtailCoefficient = 0.7f;
		
		public float Length {
			get{return _length;}
		}
		public float Width {
			get{return _width;}
		}
		public float CurtailCoefficient {
			get{return _curtailCoefficient;}
		}
		
		internal void Update(Transform mainTransform, TentacleSegment prevSegment, Vector3[] verts, int index, bool isLast)
		{	
			// The first segment is anchored to the object's own position.
			if (prevSegment == null)
				_beginPos = mainTransform.position;
			else
				_beginPos = prevSegment._endPos;
			
			// The end is pulled toward the begin: the distance is clamped to _length, then scaled
			// by the coefficient; begin (0,0), old end (0,-2), length 0.5 and coefficient 0.7 give
			// end (0,-0.35).
			Vector2 vec = _beginPos - _endPos;
			float length = vec.magnitude;
			
			if (length > _length)
				length = _length;
		
			length *= _curtailCoefficient;
			
			Vector2 norm = vec.normalized;
			
			_endPos = _beginPos - norm * length;
			
			Vector2 begin = mainTransform.InverseTransformPoint(_beginPos);
			Vector2 end = mainTransform.InverseTransformPoint(_endPos);
			
			Vector2 side = (end - begin).normalized;
			// ortho is the direction turned 90 degrees and scaled to half the width, so the two
			// vertices straddle the segment's start.
			Vector2 ortho = new Vector2(-side.y, side.x);
			ortho *= _width / 2.0f;
			verts[index] = begin - ortho;
			verts[index + 1] = begin + ortho;
			
			if (isLast)
				verts[index + 2] = end;
		}
	}
}
