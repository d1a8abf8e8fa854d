/*
 * Draws a dotted aim line for a thrown body as a mesh of small squares. UpdatePoints simulates the
 * flight step by step from the body's velocity plus one fixed step of the given force, under
 * gravity and drag. The simulation runs until the path reaches MaxLength or hits a collider, and a
 * bounce path may be appended. Dots are then placed every _distance along that path, shifted by a
 * displacement that grows with each call so the dots crawl along the line. Each dot becomes a quad
 * with interpolated size and colour, written into one of two meshes used in turn. Leaving the
 * Targeting state resets the displacement and can hide the line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
	/// <summary>
	/// Отрисовывает каждый кадр траекторию персонажа.
	/// </summary>
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class TrajectoryRender : MonoBehaviour
	{

		/// <summary>
		/// End of the simulated flight before any ricochet points, in world space.
		/// </summary>
		public Vector3 raycastPoint { get; private set; }

		private MeshFilter _meshFilter;
		private MeshRenderer _renderer;
		//точки траектории
		private OptimizedList<Vector3> _points = new OptimizedList<Vector3>();
		//индексы вершин для отрисовки
		private OptimizedList<int> _indexes = new OptimizedList<int>();
		//вершины для отрисовки
		private OptimizedList<Vector3> _verts = new OptimizedList<Vector3>();
		//цвета вершин
		private OptimizedList<Color> _colors = new OptimizedList<Color>();
		/// <summary>
		/// UVs per quad, in the same corner order as the vertices built by GetVert.
		/// </summary>
		private OptimizedList<Vector2> _uvs = new OptimizedList<Vector2>();

		//настраиваемые параметры: точки должны менять размер и цвет по линии.
		[SerializeField]
		private float _startSize = 0.25f;
		[SerializeField]
		private float _endSize = 0.25f;
		[SerializeField]
		private Color _startColor = Color.white;
		[SerializeField]
		private Color _endColor = Color.white;

		//дистанция в метрах между каждой точкой на линии
		[SerializeField]
		private float _distance = 0.5f;
		/// <summary>
		/// Units per second the dots travel along the line; with 0.05 and a spacing of 0.5 they
		/// shift by one spacing every 10 seconds.
		/// </summary>
		[SerializeField]
		private float _speed = 0.05f;


		//Разный меш для решения проблемы "одинаковые кадры"
		private Mesh[] _meshes = new Mesh[2];
		/// <summary>
		/// Index of the mesh last handed out by GetCurrentMesh.
		/// </summary>
		private int _meshIndex;
		/// <summary>
		/// Offset of the first dot from the start of the path, kept at most _distance.
		/// </summary>
		private float _lastDisplace;
		/// <summary>
		/// Read through SettingInfo.i on every access.
		/// </summary>
		private static float MaxLength
		{
			get { return SettingInfo.i.maxTargetLineLength; }
		}
		private static bool HideTargetLine
		{
			get { return SettingInfo.i.hideTargetLine; }
		}

		private void Awake()
		{
			_meshFilter = GetComponent<MeshFilter>();
			_renderer = GetComponent<MeshRenderer>();
		}

		private void OnEnable()
		{
			Player.StateAction += StateUpdate;
		}

		private void OnDisable()
		{
			Player.StateAction -= StateUpdate;
		}

		private void StateUpdate(States prev, States curr)
		{
			if (prev == States.Targeting)
			{
				if (HideTargetLine)
				{
					Hide();
				}
				// The next aim starts its dots from the start of the path again.
				_lastDisplace = 0f;
			}
		}

		internal void Hide()
		{
			_renderer.enabled = false;
		}

		internal void UpdatePoints(Rigidbody2D ball, Vector2 force)
		{
			//получаем основные точки
			RaycastHit2D ray = new RaycastHit2D();
			Vector2 velocity = Vector2.zero;
			if (SettingInfo.i.useCircleShapeForRaycast)
			{
				_points = GetRaycastPoints(MaxLength, ball, force, SettingInfo.i.characterRadius, out ray, out velocity);
			}
			else
			{
				_points = GetRaycastPoints(MaxLength, ball, force);
			}
			// Taken before ricochet points are appended. Only the circle-cast variant fills ray,
			// so with the linecast variant GetRicoshetPoints gets an empty hit and adds nothing.
			raycastPoint = _points[_points.Count - 1];

			//добавляем точки рикошета, если есть
			if (SettingInfo.i.usingRicoshet)
			{
				_points.AddRange(GetRicoshetPoints(5f, ball, ray, velocity, raycastPoint));
			}
			//берем количество, это оптимиззация
			int count = _points.Count;
			//делаем смещение
			_lastDisplace += _speed * Time.deltaTime;
			//на случай если в кадре смещение больше дистанции.
			while (_lastDisplace > _distance)
			{
				_lastDisplace -= _distance;
			}
			//получаем финальные точки для отрисовки
			OptimizedList<Vector2> finalPoints = GetFinalPoints(count, ball.transform.position, _lastDisplace, _points);
			// Fewer than two path points, or a path shorter than the first offset, gives no dots,
			// so the line is cleared and hidden.
			if (finalPoints.Count == 0)
			{

				_meshFilter.mesh = null;
				Hide();
				return;
			}

			//тут задаем значения для индексов и UV, если требуется.
			int newCount = finalPoints.Count * 6;
			int vertCount = finalPoints.Count * 4;
			// Indices and UVs depend only on the dot count, so they are rebuilt only when it
			// changes, starting from the first quad not yet filled (existing UV count / 4).
			// Earlier quads already hold the same pattern. Each quad gets triangles (0,2,1) and
			// (1,2,3) over corners bottom-left, bottom-right, top-left, top-right.
			if (newCount != _indexes.Count)
			{
				int startCount = _uvs.Count >> 2;
				_indexes.Resize(newCount);
				_uvs.Resize(vertCount);
				for (int i = startCount; i < finalPoints.Count; i++)
				{
					int id = i * 6;
					int id2 = i * 4;
					_indexes[id++] = id2;
					_indexes[id++] = id2 + 2;
					_indexes[id++] = id2 + 1;
					_indexes[id++] = id2 + 1;
					_indexes[id++] = id2 + 2;
					_indexes[id++] = id2 + 3;

					_uvs[id2++] = new Vector2(0, 0);
					_uvs[id2++] = new Vector2(1, 0);
					_uvs[id2++] = new Vector2(0, 1);
					_uvs[id2++] = new Vector2(1, 1);
				}
			}
			//цвет и вершины. 
			_colors = GetColor(finalPoints.Count, _startColor, _endColor);

			_verts = GetVert(finalPoints.Count, _startSize, _endSize, finalPoints);

			//Делаем мэш
			var mesh = GetCurrentMesh();
			{
				// Each of the two meshes has its own vertex count, so each is set up separately
				// the first time a new dot count reaches it.
				bool doSetup = mesh.vertexCount != vertCount;

				if (doSetup)
				{
					// Clearing drops the old triangles first, so assigning a vertex array of
					// another length does not leave indices pointing past it.
					mesh.Clear();
				}
				mesh.vertices = _verts.ToArray();
				mesh.colors = _colors.ToArray();
				if (doSetup)
				{
					mesh.uv = _uvs.ToArray();
					mesh.triangles = _indexes.ToArray();
				}
				// Bounds follow the moving vertices, so culling uses the current extent.
				mesh.RecalculateBounds();
			}
			_meshFilter.mesh = mesh;
			_renderer.enabled = true;
			
		}

		//тут мы задаем цвет.
		private OptimizedList<Color> GetColor(int count, Color startColor, Color endColor)
		{
			// The lerp factor is i / count, so the last dot stops short of endColor: with 4 dots
			// it runs 0, 0.25, 0.5, 0.75. The chained assignment writes the same colour to all
			// four corners of quad i.
			OptimizedList<Color> colorList = new OptimizedList<Color>();
			colorList.SetSizeDirty(count * 4);
			for (int i = 0; i < count; i++)
			{
				float lerpValue = (float)i / count;
				Color lerpColor = startColor;
				if (lerpColor != endColor)
				{
					lerpColor.r = Mathf.Lerp(lerpColor.r, endColor.r, lerpValue);
					lerpColor.g = Mathf.Lerp(lerpColor.g, endColor.g, lerpValue);
					lerpColor.b = Mathf.Lerp(lerpColor.b, endColor.b, lerpValue);
					lerpColor.a = Mathf.Lerp(lerpColor.a, endColor.a, lerpValue);
				}
				int i2 = i * 4;
				colorList[i2++] = colorList[i2++] = colorList[i2++] = colorList[i2++] = lerpColor;
			}
			return colorList;
		}

		private OptimizedList<Vector3> GetVert(int count, float startSize, float endSize,
			OptimizedList<Vector2> finalPoints)
		{
			// Sizes use the same i / count factor as the colours. Each corner sits half the size
			// from the centre, giving a square of full size. Points are world positions converted
			// to this object's local space, since mesh vertices are local, and z is fixed at 0.1.
			OptimizedList<Vector3> vertsList = new OptimizedList<Vector3>();
			vertsList.SetSizeDirty(count * 4);
			for (int i = 0; i < count; i++)
			{
				float lerp = (float)i / count;
				int id = i * 4;

				float size = Mathf.Lerp(startSize, endSize, lerp) * 0.5f;
				Vector3 finalRayPoint = this.transform.InverseTransformPoint(finalPoints[i]);
				vertsList[id++] = new Vector3(finalRayPoint.x - size, finalRayPoint.y - size, .1f);
				vertsList[id++] = new Vector3(finalRayPoint.x + size, finalRayPoint.y - size, .1f);
				vertsList[id++] = new Vector3(finalRayPoint.x - size, finalRayPoint.y + size, .1f);
				vertsList[id++] = new Vector3(finalRayPoint.x + size, finalRayPoint.y + size, .1f);
			}
			return vertsList;
		}

		private OptimizedList<Vector3> GetRaycastPoints(float maxLength, Rigidbody2D ball, Vector2 force)
		{
			// The force acts as acceleration for a single fixed step, a one-time kick added to the
			// body's current velocity before the loop.
			Vector2 localAcceleration = force / ball.mass;

			Vector2 localVelocity = ball.velocity;
			Vector2 localPosition = ball.transform.position;

			OptimizedList<Vector3> newPoints = new OptimizedList<Vector3>();
			// Index 0 is the origin; the steps follow from index 1.
			newPoints[0] = localPosition;

			float delta = Time.fixedDeltaTime;
			// Drag becomes a per-step fraction removed from the velocity: drag 1 with a fixed step
			// of 0.02 removes 2% each step, and the clamp keeps it from reversing the velocity.
			float drag = Mathf.Clamp(ball.drag * delta, 0f, 1f);

			float length = 0f;
			localVelocity += localAcceleration * delta;

			int id = 1;

			bool ho = false;
			while (length < maxLength && !ho)
			{
				localVelocity += Physics2D.gravity * delta;

				localVelocity -= drag * localVelocity;
				Vector2 moveVector = localVelocity * delta;

				Vector2 toPoint = localPosition + moveVector;
				float moveLength = moveVector.magnitude;
				// Layer bit 1 is always tested; bit 1024 is added only while moving down.
				int mask = 1;
				if (moveVector.y < 0f)
				{
					//если в данный момент скорость на спад - включаем одностороние платформы.
					mask |= 1024;
				}
				RaycastHit2D raycast = Physics2D.Linecast(localPosition, toPoint, mask);
				// A hit counts only if it is not the player's own body, not the collider the
				// player is stuck to, and not a trigger.
				ho = raycast.collider != null && raycast.rigidbody != Player.Instance.Body;
				if (ho)
				{
					if (Player.Instance.IsSticked && Player.Instance.CurrentSticker != null)
					{
						ho = Player.Instance.CurrentSticker.Collider != raycast.collider;
					}
				}
				//если ли кольнули в тригер -> то этого не сработало.
				if (raycast.collider != null && raycast.collider.isTrigger)
				{
					ho = false;
				}
				if (ho)
				{
					// On a hit the step is cut at the contact point and the loop ends after adding
					// it; length still grows by the full step.
					toPoint = raycast.point;
				}

				localPosition = toPoint;
				length += moveLength;
				newPoints[id++] = localPosition;
			}

			return newPoints;
		}


		private OptimizedList<Vector3> GetRaycastPoints(float maxLength, Rigidbody2D ball, Vector2 force,
			float radius, out RaycastHit2D ray /*это выходной параметр*/, out Vector2 velocity /*то же*/)
		{
			Vector2 localAcceleration = force / ball.mass;

			// Also an output: the velocity after the last step, which the ricochet starts from.
			velocity = ball.velocity;
			Vector2 localPosition = ball.transform.position;

			OptimizedList<Vector3> newPoints = new OptimizedList<Vector3>();
			newPoints[0] = localPosition;

			float delta = Time.fixedDeltaTime;
			float drag = Mathf.Clamp(ball.drag * delta, 0f, 1f);

			float length = 0f;
			velocity += localAcceleration * delta;

			int id = 1;

			ray = new RaycastHit2D();
			bool ho = false;
			while (length < maxLength && !ho)
			{
				velocity += Physics2D.gravity * delta;

				velocity -= drag * velocity;
				Vector2 moveVector = velocity * delta;

				Vector2 toPoint = localPosition + moveVector;
				float moveLength = moveVector.magnitude;
				int mask = 1;

				// The circle is tested at the step's starting position, and the appended point is
				// the full step, not cut at a contact.
				ray = Physics2D.CircleCast(localPosition, radius, Vector2.zero, 100, mask);
				ho = ray.collider != null && ray.rigidbody != Player.Instance.Body;
				if (ho)
				{
					if (Player.Instance.IsSticked && Player.Instance.CurrentSticker != null)
					{
						ho = Player.Instance.CurrentSticker.Collider != ray.collider;
					}
				}
				//если ли кольнули в тригер -> то этого не сработало.
				if (ray.collider != null && ray.collider.isTrigger)
				{
					ho = false;
				}
				localPosition = toPoint;
				length += moveLength;
				newPoints[id++] = localPosition;

			}
			// A path that ends at its length hit nothing to rebound from.
			if (!ho)
			{
				ray = new RaycastHit2D();
			}

			return newPoints;
		}


		private OptimizedList<Vector3> GetRicoshetPoints(float maxLength, Rigidbody2D ball,
			RaycastHit2D ray /*ray -луч, точнее результат Raycast*/, Vector2 velocity, Vector2 position)
		{
			// There is no ricochet without a hit, nor off a collider that has neither a Trampoline
			// nor a physics material with bounciness above 0.
			if (ray.collider == null)
			{
				return new OptimizedList<Vector3>();
			}
			//проверка на батут
			Trampoline trampoline;
			trampoline = ray.collider.GetComponent<Trampoline>();
			if (trampoline != null)
			{
				velocity = trampoline.GetVelocityForRigidbody(ball, velocity, ray.normal, Time.fixedDeltaTime);
			}
			else if (ray.collider.sharedMaterial != null && ray.collider.sharedMaterial.bounciness > 0)
			{
				// Reflects about the contact normal, scaled by bounciness: 0.5 keeps half the
				// speed.
				velocity = Vector3.Reflect(velocity, ray.normal) * ray.collider.sharedMaterial.bounciness;
			}
			else
			{
				return new OptimizedList<Vector3>();
			}
			OptimizedList<Vector3> newPoints = new OptimizedList<Vector3>();
			//установка начальной точки
			newPoints[0] = position;

			float delta = Time.fixedDeltaTime;
			float drag = Mathf.Clamp(ball.drag * delta, 0f, 1f);

			float length = 0;
			int id = 0;
			// The bounce path ignores colliders and runs for maxLength of travel, which
			// UpdatePoints passes as 5.
			while (length < maxLength)
			{
				//все точно так же, как с raycast, нет смысла это комментить будет.
				velocity += Physics2D.gravity * delta;

				velocity -= drag * velocity;
				Vector2 moveVector = velocity * delta;

				Vector2 toPoint = position + moveVector;
				float moveLength = moveVector.magnitude;

				position = toPoint;
				length += moveLength;
				newPoints[id++] = position;
			}
			return newPoints;

		}

		//Возвращаем границы отрисовываемого куска траектории.
		private OptimizedList<Vector2> GetFinalPoints(int count, Vector2 startPosition, float lasdtDisplace,
			OptimizedList<Vector3> basePoints)
		{
			
			// Walks the path from startPosition through basePoints[1..count-1], dropping a dot
			// lasdtDisplace along it and then every _distance, measured along the polyline. With
			// points at x = 0, 1, 2, displacement 0.2 and _distance 0.5, dots land at 0.2, 0.7,
			// 1.2 and 1.7.
			OptimizedList<Vector2> points = new OptimizedList<Vector2>();
			int i = 1;
			float offsetStep = lasdtDisplace;
			float length = 0f;

			while (i < count)
			{
				Vector2 finishPoint = basePoints[i];
				Vector2 direction = finishPoint - startPosition;
				float distance = direction.magnitude;
				// Skips whole segments shorter than the remaining offset and carries the remainder
				// into the next one; the last segment is never skipped here.
				while (offsetStep > distance && i < count - 1)
				{
					offsetStep -= distance;
					startPosition = finishPoint;
					i++;

					finishPoint = basePoints[i];
					direction = finishPoint - startPosition;
					distance = direction.magnitude;
				}
				if (i == count - 1)
				{
					// On the last segment, an offset past its end means no more dots.
					if (offsetStep > distance)
					{
						break;
					}
					// Ends the outer loop after the last point that fits on the final segment.
					if (distance - offsetStep < _distance)
					{
						i = count;
					}
				}
				direction = direction.normalized;
				finishPoint = startPosition + direction * offsetStep;
				points.Add(finishPoint);

				length += (offsetStep);
				startPosition = finishPoint;
                offsetStep = _distance;
			}

			return points;
		}

		//обработка батута.
		private void GetVelocityForTrampline(Trampoline trampoline)
		{
		}

		//тут я просто меняю и потом возвращаю мэш. 
		private Mesh GetCurrentMesh()
		{
			// Alternates between two meshes, creating each lazily as a dynamic mesh that is not
			// saved in the editor.
			_meshIndex = 1 - _meshIndex;
			Mesh mesh = _meshes[_meshIndex];
			if (mesh == null)
			{
				mesh = new Mesh();
				mesh.MarkDynamic();
				mesh.hideFlags = HideFlags.DontSaveInEditor;
				_meshes[_meshIndex] = mesh;
			}
			return mesh;
		}

	}
}
