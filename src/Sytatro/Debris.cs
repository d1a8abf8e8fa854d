/*
 * Creates physics fragments from a Polygon2D and fades them out. Each factory builds a new
 * GameObject with a Polygon2DRender mesh, a PolygonCollider2D and a Rigidbody2D on the Debrises
 * layer. It places the object at the polygon's Center, at the source transform's depth, and
 * records an absolute destroy time. Update then fades the alpha linearly over the last
 * disappearTime second and destroys the object once that time passes.
 */
using UnityEngine;
using Sytatro;
using Sytatro.Render;

namespace Sytatro
{
	public class Debris : XBehaviour 
	{
		private static readonly float disappearTime = 1.0f; //время постепенного исчезновения

		/// <summary>
		/// Collider points are shifted by polygon.Center so they are local to the new object, which
		/// is then placed at Center. The mesh gets its vertices and UVs from the source transform
		/// and originalUVS through VertexInfo.
		/// </summary>
		internal static Debris CreateDebris(Polygon2D polygon, Material material, Color originalColor, Transform transform, Rect originalUVS, float lifeTime )
		{
			GameObject debrisGameObject = new GameObject();
			MeshFilter meshFilter = debrisGameObject.AddComponent<MeshFilter>();
			MeshRenderer meshRenderer = debrisGameObject.AddComponent<MeshRenderer>();
			meshRenderer.castShadows = false;
			meshRenderer.receiveShadows = false;
			meshRenderer.sharedMaterial = material; 
			
			Debris debris = debrisGameObject.AddComponent<Debris>();
			// Stored as an absolute time, so a lifeTime of 3 at Time.time 10 gives 13.
			debris._timeToDestroy = lifeTime + Time.time;
			debris._originalColor = originalColor;
					
			VertexInfo vertexInfo = new VertexInfo(polygon, transform, originalUVS, 0f, true); // all vertices are relative to origin (main polygon position), not world position
			
			debris._polyRender = debrisGameObject.AddComponent<Polygon2DRender>();
			debris._polyRender.CreateMesh(vertexInfo);
			debris._polyRender.Colorize(debris._originalColor);
			
			PolygonCollider2D polygonCollider = debrisGameObject.AddComponent<PolygonCollider2D>();
			Vector2[] vertecies = new Vector2[polygon.Count];
			for (int j = 0; j < polygon.Count; j++)
			{
				vertecies[j]=polygon[j] - polygon.Center;
			}
			polygonCollider.points = vertecies;
			
			debrisGameObject.layer = Layers.Debrises;
			debrisGameObject.AddComponent<Rigidbody2D>();
			
			Vector3 position =  polygon.Center;
			position.z = transform.position.z; 
			debrisGameObject.transform.position = position;
			
			return debris;
		}
		
		/// <summary>
		/// Same as CreateDebris, except that the new object gets a SpriteRenderer showing sprite
		/// instead of a MeshFilter and a MeshRenderer with a material. The polygon mesh, collider,
		/// layer, body and position are set up the same way.
		/// </summary>
		internal static Debris CreateSpriteDebris(Polygon2D polygon, Sprite sprite, Color originalColor, Transform transform, Rect originalUVS, float lifeTime )
		{
			GameObject debrisGameObject = new GameObject();
			var spriteRend = debrisGameObject.AddComponent<SpriteRenderer>();
			spriteRend.sprite = sprite;
			
			Debris debris = debrisGameObject.AddComponent<Debris>();
			debris._timeToDestroy = lifeTime + Time.time;
			debris._originalColor = originalColor;
					
			VertexInfo vertexInfo = new VertexInfo(polygon, transform, originalUVS, 0f, true); // all vertices are relative to origin (main polygon position), not world position
			
			debris._polyRender = debrisGameObject.AddComponent<Polygon2DRender>();
			debris._polyRender.CreateMesh(vertexInfo);
			debris._polyRender.Colorize(debris._originalColor);
			
			PolygonCollider2D polygonCollider = debrisGameObject.AddComponent<PolygonCollider2D>();
			Vector2[] vertecies = new Vector2[polygon.Count];
			for (int j = 0; j < polygon.Count; j++)
			{
				vertecies[j]=polygon[j] - polygon.Center;
			}
			polygonCollider.points = vertecies;
			
			debrisGameObject.layer = Layers.Debrises;
			debrisGameObject.AddComponent<Rigidbody2D>();
			
			Vector3 position =  polygon.Center;
			position.z = transform.position.z; 
			debrisGameObject.transform.position = position;
			
			return debris;
		}

		
		// ------ Инстанс -------
		
		private float _timeToDestroy; //время жизни осколка
		private Polygon2DRender _polyRender;
		private Color _originalColor = Color.white;
		
		/// <summary>
		/// Time.time is compared with the stored destroy time, and the fade branch runs only within
		/// disappearTime of it.
		/// </summary>
		private void Update()
		{
			float time=Time.time;
			if (time > _timeToDestroy)
				Destroy(gameObject);
			else 
				if (time > _timeToDestroy - disappearTime)
				{
					// koeff falls from 1 to 0 over the last second: with a destroy time of 13, at
					// 12.5 it is 0.5, so alpha is half the original. A lifeTime under 1 starts the
					// fade part-way, so a lifeTime of 0.5 begins at half alpha.
					float koeff=(_timeToDestroy-time)/disappearTime;
					
					var tmpColor=_originalColor;
					tmpColor.a*=koeff;
					
					_polyRender.Colorize(tmpColor);
				}
		}
	}
}
