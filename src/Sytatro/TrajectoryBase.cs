/*
 * Predicts a 2D ball's flight by stepping a velocity at the fixed timestep with force over mass,
 * gravity and drag, until the summed step lengths reach a budget or a collider is hit. With
 * ricochet enabled, a hit on a trampoline or on a bouncy collider continues the path with the
 * bounced velocity. The path is resampled into points spaced _distance apart, shifted by a
 * displacement that builds up each frame so the dots crawl along it. Each point becomes a square
 * quad sized from _dotSizes, which a coroutine animates, and the quads go into one of two
 * alternating dynamic meshes. Subclasses call StateUpdate when targeting starts or ends and
 * UpdatePoints every frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
	[RequireComponent(typeof(MeshRenderer))]
	[RequireComponent(typeof(MeshFilter))]
	public class TrajectoryBase : MonoBehaviour
	{
		[SerializeField, Header("Trajectory parameters")] private GameObject dotObject = null;

		[SerializeField] private LayerMask _layerMask = 0;
		/// <summary>
		/// Compared for equality with the single bit of the hit collider's layer, so a hit counts
		/// as bouncy only when this mask holds exactly that one layer.
		/// </summary>
		[SerializeField] private LayerMask _bouncyLayerMask = 0;

		[SerializeField] private LineRenderer dotLine = null;
		[SerializeField] private float _dotZ = 0;
		/// <summary>
		/// Budget for the main path, summed from the lengths of the simulation steps.
		/// </summary>
		[SerializeField] private float MaxLength = 5;
		[SerializeField] private float MaxRicoshetLength = 2;
		[SerializeField] private float _startSize = 0.25f;
		[SerializeField] private float _endSize = 0.25f;
		[SerializeField] private bool _useRandomSize = false;
		[SerializeField] private Color _startColor = Color.white;
		[SerializeField] private Color _endColor = Color.white;
		[SerializeField] private float _distance = 0.5f;
		/// <summary>
		/// Scales how fast the dots crawl: each frame adds _speed * force.sqrMagnitude * deltaTime,
		/// e.g. 0.05 * 100 * 0.02 = 0.1 for a force of (10, 0).
		/// </summary>
		[SerializeField] private float _speed = 0.05f;
		[SerializeField] private float _radius = 1;
		/// <summary>
		/// With the line-cast variant the hit stays default, so the ricochet part adds nothing and
		/// the dot line gets a zero direction.
		/// </summary>
		[SerializeField] private bool _useCircleShape = true;
		[SerializeField] private bool _usingRicoshet = true;
		[SerializeField] private bool HideTargetLine = true;
		[SerializeField] private bool _useDot = true;
		[SerializeField] private bool _useStartRigidbodyVelocity = true;

		/// <summary>
		/// Current half-size per dot slot; quads take these in turn, starting at an offset given by
		/// DotNumberDelta.
		/// </summary>
		[SerializeField] private float[] _dotSizes = new float[0];
		/// <summary>
		/// Per slot, x is the minimum, y the maximum and z the step that DotSizeCoroutine adds on
		/// each tick.
		/// </summary>
		[SerializeField] private Vector3[] _DotSizes = new Vector3[0];
		/// <summary>
		/// _indexes and _uvs persist across frames and are rewritten only when the quad count
		/// changes.
		/// </summary>
		private OptimizedList<Vector3> _points = new OptimizedList<Vector3>();
		private OptimizedList<int> _indexes = new OptimizedList<int>();
		private OptimizedList<Vector3> _verts = new OptimizedList<Vector3>();
		private OptimizedList<Color> _colors = new OptimizedList<Color>();
		private OptimizedList<Vector2> _uvs = new OptimizedList<Vector2>();
		private Mesh[] _meshes = new Mesh[2];
		private MeshFilter _meshFilter;
		private MeshRenderer _renderer;
		private int _meshIndex;
		/// <summary>
		/// Offset of the first dot from the path start, kept below _distance by UpdatePoints and
		/// reset when targeting ends.
		/// </summary>
		private float _lastDisplace;

		public int ___dotNumberDelta;
		/// <summary>
		/// Wraps to 0 on reaching _dotSizes.Length, so each time the dots advance one spacing the
		/// size pattern shifts by one slot.
		/// </summary>
		private int DotNumberDelta
		{
			get { return ___dotNumberDelta; }
			set
			{
				if (value >= _dotSizes.Length)
				{
					value = 0;
				}
				___dotNumberDelta = value;
			}
		}
		public Vector3 raycastPoint { get; private set; }

		[SerializeField] private Vector2 currForce = Vector2.zero;
		private void Awake()
		{
			_meshFilter = GetComponent<MeshFilter>();
			_renderer = GetComponent<MeshRenderer>();
		}

		/// <summary>
		/// Handles the previous state before the new one, so PowerTargeting to Targeting hides the
		/// line and then shows it again at once.
		/// </summary>
		protected void StateUpdate(PlayerState prev, PlayerState curr)
		{
			if (prev == PlayerState.Targeting || prev == PlayerState.PowerTargeting)
			{
				if (HideTargetLine)
				{
					Hide();
				}
				_lastDisplace = 0;
			}
			if (curr == PlayerState.Targeting || curr == PlayerState.PowerTargeting)
			{
				_renderer.enabled = true;
				if (_useDot)
				{
					dotObject.SetActive(true);
				}
				// Stopping by name first keeps only one size coroutine running.
				StopCoroutine("DotSizeCoroutine");
				StartCoroutine("DotSizeCoroutine");
			}
		}

		private void Hide()
		{
			_renderer.enabled = false;
			if (_useDot)
			{
				dotObject.SetActive(false);
			}
			StopCoroutine("DotSizeCoroutine");
		}

		protected void UpdatePoints(Rigidbody2D ball, Vector2 force, float percent)
		{
			currForce = force;
			RaycastHit2D ray = new RaycastHit2D();
			Vector2 velocity = Vector2.zero;
			if (_useCircleShape)
			{
				_points = GetRaycastPoints(MaxLength, ball, force, _radius, ref ray, ref velocity);
			}
			else
			{
				_points = GetRaycastPoints(MaxLength, ball, force);
			}
			// Taken before ricochet points are appended, so it marks where the main path ends.
			raycastPoint = _points[_points.Count - 1];
			if (_usingRicoshet)
			{
				_points.AddRange(GetRicoshetPoints(MaxRicoshetLength, ball, ray, ref velocity, raycastPoint));
			}

			SetDot(_points[_points.Count - 1], velocity, 0.4f);
			int count = _points.Count;
			// E.g. with _distance 0.5, a total of 1.2 runs the loop twice, leaving 0.2 and
			// advancing DotNumberDelta by 2.
			_lastDisplace += _speed * force.sqrMagnitude * Time.deltaTime;

			while (_lastDisplace > _distance)
			{
				_lastDisplace -= _distance;
				DotNumberDelta++;
			}
			// When the path has fewer than two points no dots come back and the mesh is left as it
			// was.
			var finalPoints = GetFinalPoints(count, transform.position, _lastDisplace, _points);
			if (finalPoints.Count == 0)
			{
				return;
			}
			// Each quad needs two triangles (6 indices) and 4 vertices.
			int totalVerts = finalPoints.Count * 6;
			int totalVertices = finalPoints.Count * 4;
			if (totalVerts != _indexes.Count)
			{
				// Number of quads already written, so only quads beyond it get new indices and
				// UVs.
				int offset = _uvs.Count >> 2;
				_indexes.Resize(totalVerts);
				_uvs.Resize(totalVertices);
				for (int i = offset; i < finalPoints.Count; i++)
				{
					int uvi3 = i * 6;
					int uvi4 = i * 4;

					// Vertices are bottom-left, bottom-right, top-left, top-right as GetVert
					// writes them, giving triangles 0-2-1 and 1-2-3.
					_indexes[uvi3++] = uvi4;
					_indexes[uvi3++] = uvi4 + 2;
					_indexes[uvi3++] = uvi4 + 1;
					_indexes[uvi3++] = uvi4 + 1;
					_indexes[uvi3++] = uvi4 + 2;
					_indexes[uvi3++] = uvi4 + 3;

					_uvs[uvi4++] = new Vector2(0f, 0f);
					_uvs[uvi4++] = new Vector2(1, 0f);
					_uvs[uvi4++] = new Vector2(0f, 1);
					_uvs[uvi4++] = new Vector2(1, 1);
				}
			}
			_colors = GetColor(finalPoints.Count, _startColor, _endColor);
			_verts = GetVert(finalPoints.Count, _startSize, _endSize, finalPoints);

			Mesh mesh = GetCurrentMesh();
			// Clearing before writing a different vertex count avoids leaving triangles that point
			// past the new vertex array.
			bool create = mesh.vertexCount != totalVertices;
			if (create)
			{
				mesh.Clear();
			}

			mesh.vertices = _verts.ToArray();
			mesh.colors = _colors.ToArray();
			// A mesh whose vertex count is unchanged keeps the UVs and triangles it was given on
			// an earlier frame.
			if (create)
			{
				mesh.uv = _uvs.ToArray();
				mesh.triangles = _indexes.ToArray();
			}

			mesh.RecalculateBounds();
			_meshFilter.mesh = mesh;
		}

		/// <summary>
		/// The fraction is i / count, so with 4 quads the blend goes 0, 0.25, 0.5, 0.75 and the
		/// last quad never reaches endColor.
		/// </summary>
		private OptimizedList<Color> GetColor(int count, Color startColor, Color endColor)
		{
			OptimizedList<Color> colors = new OptimizedList<Color>();
			colors.SetSizeDirty(count * 4);
			for (int i = 0; i < count; i++)
			{
				float percent = (float)i / count;
				var color = startColor;
				if (color != endColor)
				{
					color.r = Mathf.Lerp(color.r, endColor.r, percent);
					color.g = Mathf.Lerp(color.g, endColor.g, percent);
					color.b = Mathf.Lerp(color.b, endColor.b, percent);
					color.a = Mathf.Lerp(color.a, endColor.a, percent);
				}
				int ci = i * 4;
				colors[ci + 3] = colors[ci + 2] = colors[ci + 1] = colors[ci] = color;
			}
			return colors;
		}

		private OptimizedList<Vector3> GetVert(int count, float startSize, float endSize, OptimizedList<Vector2> finalPoints)
		{
			OptimizedList<Vector3> verts = new OptimizedList<Vector3>();
			verts.SetSizeDirty(count * 4);
			// E.g. 4 sizes with DotNumberDelta 1 starts at slot 2 and then runs 3, 0, 1, 2.
			int size = _dotSizes.Length - DotNumberDelta - 1;
			for (int i = 0; i < count; i++)
			{
				float percent = (float)i / count;
				int vi = i * 4;
				float self_Size = _dotSizes[size];
				size += 1;
				if (size >= _dotSizes.Length)
				{
					size = 0;
				}
				// Points are in world space while the mesh is drawn in this object's space.
				Vector3 point = transform.InverseTransformPoint(finalPoints[i]);
				verts[vi++] = new Vector3(point.x - self_Size, point.y - self_Size, 0.1f);
				verts[vi++] = new Vector3(point.x + self_Size, point.y - self_Size, 0.1f);
				verts[vi++] = new Vector3(point.x - self_Size, point.y + self_Size, 0.1f);
				verts[vi++] = new Vector3(point.x + self_Size, point.y + self_Size, 0.1f);
			}
			return verts;
		}
		/// <summary>
		/// Each step adds gravity, keeps (1 - drag * dt) of the velocity and linecasts to the next
		/// position; a non-trigger collider not tagged Player ends the path at the hit point.
		/// </summary>
		private OptimizedList<Vector3> GetRaycastPoints(float maxLength, Rigidbody2D ball, Vector2 force)
		{
			Vector2 accelleration = force / ball.mass;
			Vector2 velocity = (_useStartRigidbodyVelocity) ? ball.velocity : Vector2.zero;
			Vector2 position = transform.position;

			OptimizedList<Vector3> points = new OptimizedList<Vector3>();
			points[0] = position;
			float
				delta = Time.fixedDeltaTime,
				progress = 0,
				drag = Mathf.Clamp(ball.drag * delta, 0, 1);

			// The force is applied for a single step: force (10, 0), mass 1 and dt 0.02 add (0.2,
			// 0).
			velocity += accelleration * delta;
			int li = 1;
			bool touch = false;
			while (progress < maxLength && !touch)
			{
				velocity += Physics2D.gravity * delta;
				velocity -= drag * velocity;

				Vector2 tempVelocity = velocity * delta,
						nextPosition = position + tempVelocity;
				float length = (tempVelocity).magnitude;

				RaycastHit2D ray = Physics2D.Linecast(position, nextPosition, _layerMask);
				touch = ray.collider != null && !ray.collider.gameObject.tag.Equals("Player");
				if (ray.collider != null && ray.collider.isTrigger)
				{
					touch = false;
				}
				if (touch)
				{
					nextPosition = ray.point;
				}

				position = nextPosition;
				progress += length;
				points[li] = position;
				li += 1;
			}
			return points;
		}

		/// <summary>
		/// Unlike the line-cast variant, no drag is applied; ray and velocity return the last hit
		/// and the velocity when the loop stopped.
		/// </summary>
		private OptimizedList<Vector3> GetRaycastPoints(float maxLength, Rigidbody2D ball, Vector2 force, float radius, ref RaycastHit2D ray, ref Vector2 velocity)
		{
			Vector2 accelleration = force / ball.mass;
			velocity = (_useStartRigidbodyVelocity) ? ball.velocity : Vector2.zero;
			Vector2 position = transform.position;

			OptimizedList<Vector3> points = new OptimizedList<Vector3>();
			points[0] = position;
			float
				delta = Time.fixedDeltaTime,
				progress = 0,
				drag = Mathf.Clamp(ball.drag * delta, 0, 1);

			velocity += accelleration * delta;
			int li = 1;
			bool touch = false;

			RaycastHit2D[] rays = new RaycastHit2D[0];
			while (progress < maxLength && !touch)
			{
				velocity += Physics2D.gravity * delta;
				Vector2 tempVelocity = velocity * delta,
						nextPosition = position + tempVelocity;
				float length = (tempVelocity).magnitude;

				Debug.DrawLine(position, nextPosition);
				// A zero direction makes this an overlap test around the current position, not the
				// next one.
				rays = Physics2D.CircleCastAll(position, radius, Vector2.zero, 100, _layerMask);
				ray = GetRay(rays);

				touch = ray.collider != null;
				if (touch)
				{ 
					// The end point is pushed out along the normal so the circle just touches the
					// surface.
					nextPosition = ray.point + ray.normal * _radius;
				}

				position = nextPosition;
				progress += length;
				points[li] = position;
				li += 1;
			}
			return points;
		}

		int i = 0;
		/// <summary>
		/// Draws the data saved by the last GetRicoshetPoints call as debug rays.
		/// </summary>
		private void OnGUI()
		{
			i += 1;
			Debug.DrawRay(pos, normal * _radius);
			Debug.DrawRay(pos, -normal * _radius, Color.yellow);
			Debug.DrawRay(pos, vel, Color.red);
			Debug.DrawRay(pos, reflectVel, Color.blue);
		}
		public Vector3 pos = Vector3.zero;
		public Vector3 normal = Vector3.zero;
		public Vector3 vel = Vector3.zero;
		public Vector3 reflectVel = Vector3.zero;
		/// <summary>
		/// Continues only after a hit on a Trampoline or on a bouncy-layer collider whose material
		/// has positive bounciness; otherwise returns an empty list and leaves velocity unchanged.
		/// </summary>
		private OptimizedList<Vector3> GetRicoshetPoints(float maxLength, Rigidbody2D ball, RaycastHit2D ray, ref Vector2 velocity, Vector2 position)
		{
			pos = position;
			normal = ray.normal;
			vel = velocity;

			if (ray.collider == null)
			{
				return new OptimizedList<Vector3>();
			}

			var trampoline = ray.collider.gameObject.GetComponent<Trampoline>();
			Debug.DrawLine(position, position + velocity);
			if (trampoline != null)
			{
				velocity = trampoline.GetVelocityForRigidbody(ball, velocity, ray.normal, Time.fixedDeltaTime);
			}
			else if (_bouncyLayerMask.value == (1 << ray.collider.gameObject.layer)
				&& ray.collider.sharedMaterial != null && ray.collider.sharedMaterial.bounciness > 0)
			{
				velocity = VelocityAfterBouncy(velocity, ray.normal, ray.collider.sharedMaterial.bounciness);
				Debug.DrawLine(position, position + ray.normal * _radius, Color.red);
				Debug.DrawLine(position, position - ray.normal * _radius, Color.blue);
				Debug.DrawLine(position, position + velocity, Color.yellow);
			}
			else
			{
				return new OptimizedList<Vector3>();
			}
			reflectVel = velocity;

			OptimizedList<Vector3> points = new OptimizedList<Vector3>();
			float
				delta = Time.fixedDeltaTime,
				progress = 0,
				drag = Mathf.Clamp(ball.drag * delta, 0, 1);

			// Starts at 0 because the bounce point is already the last point of the main path.
			int li = 0;
			while (progress < maxLength)
			{
				velocity += Physics2D.gravity * delta;
				velocity -= drag * velocity;

				Vector2 tempVelocity = velocity * delta;
				Vector2 nextPosition = position + tempVelocity;
				float length = (tempVelocity).magnitude;

				position = nextPosition;
				progress += length;
				// Stored before the touch check, so the step that touches is kept as the final
				// point.
				points[li] = position;
				Debug.DrawLine(position, position + tempVelocity, Color.cyan);

				int layer = 1 << 12;
				ray = Physics2D.CircleCast(position, _radius, Vector2.zero, 100, layer);
				bool touch = ray.collider != null && !ray.collider.gameObject.tag.Equals("Player");
				if (ray.collider != null && ray.collider.isTrigger)
				{
					touch = false;
				}
				if (touch)
				{
					break;
				}

				li += 1;
			}
			return points;
		}

		/// <summary>
		/// Walks the polyline from startPosition: the first dot sits lasdtDisplace along it and
		/// later dots follow every _distance, with whole segments skipped while the remaining
		/// displacement exceeds them. basePoints[0] is skipped because startPosition stands for it.
		/// </summary>
		private OptimizedList<Vector2> GetFinalPoints(int count, Vector2 startPosition, float lasdtDisplace, OptimizedList<Vector3> basePoints)
		{
			OptimizedList<Vector2> finalPoints = new OptimizedList<Vector2>();
			int index = 1;
			float displace = lasdtDisplace;
			float progress = 0;

			while (index < count)
			{
				Vector2 nextPoint = basePoints[index];
				Vector2 direction = nextPoint - startPosition;
				float length = direction.magnitude;
				while (displace > length && index < count - 1)
				{
					displace -= length;
					startPosition = nextPoint;
					index += 1;
					nextPoint = basePoints[index];
					direction = nextPoint - startPosition;
					length = direction.magnitude;
				}
				// On the last segment, a dot past its end stops the walk, and a dot less than
				// _distance from the end becomes the final one.
				if (index == count - 1)
				{
					if (displace > length)
					{
						break;
					}
					if (length - displace < _distance)
					{
						index = count;
					}
				}
				direction = direction.normalized;
				nextPoint = startPosition + direction * displace;
				finalPoints.Add(nextPoint);
				progress += displace;
				startPosition = nextPoint;
				displace = _distance;
			}
			return finalPoints;
		}

		private Mesh GetCurrentMesh()
		{
			// Flips between the two meshes, creating each once as dynamic and excluded from
			// saving.
			_meshIndex = 1 - _meshIndex;
			Mesh mesh = _meshes[_meshIndex];
			if (mesh == null)
			{
				mesh = new Mesh();
				mesh.MarkDynamic();
				mesh.hideFlags = HideFlags.DontSave;
				_meshes[_meshIndex] = mesh;
			}
			return mesh;
		}

		/// <summary>
		/// Scales the normal part by bounciness, then reflects: v (2, -4), normal (0, 1),
		/// bounciness 0.5 give (2, -2), reflected to (2, 2).
		/// </summary>
		private Vector2 VelocityAfterBouncy(Vector2 velocity, Vector2 normal, float bouncy)
		{
			Vector2 velocityReflectNormal = Vector3.Project(velocity, normal);
			Vector2 velocityNotReflectNormal = velocity - velocityReflectNormal;
			return Vector3.Reflect(velocityNotReflectNormal + velocityReflectNormal * bouncy, normal);
		}

		private System.Collections.IEnumerator DotSizeCoroutine()
		{
			int count = _DotSizes.Length;
			while (true)
			{
				for (int i = 0; i < count; i++)
				{
					_dotSizes[i] = Mathf.Clamp(_dotSizes[i] + _DotSizes[i].z, _DotSizes[i].x, _DotSizes[i].y);
					// Clamp returns the bound exactly, so the equality check catches it and flips
					// the step, e.g. 0.28 + 0.05 clamps to 0.3 and z becomes -0.05.
					if (_dotSizes[i] == _DotSizes[i].y || _dotSizes[i] == _DotSizes[i].x)
					{
						_DotSizes[i].z *= -1;
					}
				}
				yield return new WaitForSeconds(sizeChangeTime);
			}
		}
		[SerializeField] private float sizeChangeTime = 0.5f;
		/// <summary>
		/// Draws a segment of length radius from the path end along the velocity; a zero velocity
		/// gives two equal endpoints.
		/// </summary>
		private void SetDot(Vector3 position, Vector3 direction, float radius)
		{
			position.z = _dotZ;
			if (_useDot == false)
			{
				return;
			}
			dotLine.SetPosition(0, position);
			dotLine.SetPosition(1, position + direction.normalized * radius);
		}

		/// <summary>
		/// Returns the first non-trigger hit not tagged Player, or a default hit with no collider,
		/// which callers treat as no touch.
		/// </summary>
		private RaycastHit2D GetRay(RaycastHit2D[] rays)
		{
			for (int i = 0; i < rays.Length; i++)
			{
				if (rays[i].collider != null && !rays[i].collider.isTrigger && !rays[i].collider.gameObject.tag.Equals("Player"))
				{
					return rays[i];
				}
			}
			return new RaycastHit2D();
		}
	}
}
