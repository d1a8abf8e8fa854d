using UnityEngine;
using System.Collections.Generic;
 
/// <summary>
/// Evaluates a 2D Catmull-Rom spline on the XY plane. The curve passes through every control point
/// and uses the neighbours on each side only to shape the tangent.
/// </summary>
public class CatmullRom
{
	/// <summary>
	/// Converts an arbitrary list element to the 2D point used for the spline. Any Z value is
	/// dropped.
	/// </summary>
	public delegate Vector2 ToVector2<T>(T v); // need to convert to Vector2 when dealing with Vector3 since we are doing 2D spline on XY plane.
	
	// <summary>
	// Subdivide the specified through Catmull-Rom spline. We always need at least 4 control points to make a Catmull-Rom spline.
	// PreviousStep is the point that is right behind start. NextStep is the point that is right after the end.
	// PreviousStep may actuall be the same as start with two control points and nextStep may be same as end.
	// </summary>
	public static Vector3 Subdivide(Vector3 previousStep, Vector3 start, Vector3 end, Vector3 nextStep, float percentComplete)
	{
		// Cubic Hermite weights in t, t² and t³. The four weights always add up to 1. At t=0 they
		// are (0,1,0,0), which gives start; at t=1 they are (0,0,1,0), which gives end.
		float t2 = percentComplete * percentComplete;
		float t3 = t2 * percentComplete;
		
		
		// Worked value at t=0.5: weights are -0.0625, 0.5625, 0.5625, -0.0625. The midpoint leans
		// toward start and end, and previous and next pull it slightly outward.
		Vector3 value = (-.5f * t3 + t2 + -.5f * percentComplete) * previousStep
			+ (1.5f * t3 + -2.5f * t2 + 1.0f) * start
			+ (-1.5f * t3 + 2.0f * t2 + .5f * percentComplete) * end
			+ (.5f * t3 - .5f * t2) * nextStep;

		return value;
	}
	
	// <summary>
	// Same as the above function, but operate on Vector2
	// </summary>	
	public static Vector2 Subdivide(Vector2 previousStep, Vector2 start, Vector2 end, Vector2 nextStep, float percentComplete)
	{
		// Same weights as the Vector3 overload, so 2D and 3D results agree on X and Y.
		float t2 = percentComplete * percentComplete;
		float t3 = t2 * percentComplete;
		
		
		Vector2 value = (-.5f * t3 + t2 + -.5f * percentComplete) * previousStep
			+ (1.5f * t3 + -2.5f * t2 + 1.0f) * start
			+ (-1.5f * t3 + 2.0f * t2 + .5f * percentComplete) * end
			+ (.5f * t3 - .5f * t2) * nextStep;

		return value;
	}
	
	// <summary>
	// Create an array of Vector2 that will "draw" the Catmull-Rom spline from the point at index.
	// A slice is the increamental progress from the point at index to point at index + 1. A slice is the amount of subdivision to create.
	// For example, if sliceCount is 20 (default), then this function will return a List of 20 Vector2 that will "draw" the point from the
	// point at index to the next point index + 1 (if loop == false) or 0 (if loop == true).
	// Loop means whether you content the end of the list with the start of the list for the spline. Set loop to false if the list 
	// represents a set of straight lines, or loop to true if it is a set of closed loop.
	// </summary>
	public static List<Vector2> Subdivide<T>(IList<T> points, ToVector2<T> convertor, int index, int sliceCount, bool loop)
	{
		List<Vector2> returnValue = new List<Vector2>();
		// An empty list returns an empty result instead of indexing into nothing.
		if (points.Count > 0)
		{
			// sliceCount 20 gives a step of 0.05. sliceCount 0 gives an infinite step, so only the
			// t=0 point is produced.
			float subdivideSize = 1.0f / sliceCount;
			Vector2[] interpolatePoints = DetermineInterpolatePoints(points, convertor, index, loop);
			float percentComplete = 0;
			// The step is accumulated in float, so whether the t=1 end point is included depends
			// on rounding. The point count can be sliceCount or sliceCount + 1.
			while (percentComplete <= 1.0f)
			{
				returnValue.Add(Subdivide(interpolatePoints[0], interpolatePoints[1], interpolatePoints[2], interpolatePoints[3], percentComplete));
				percentComplete += subdivideSize;
			}
		}
		return returnValue;
	}
	
	// <summary>
	// Return the Catmull-Rom value on the range of index - index + 1, given the above interpolation interval. Stay at the point at
	// index position. PercentComplete is from 0 (point at index) to 1 (point at index + 1) appropriately interploated thourgh
	// Catmull-Rom spline.
	// </summary>
	public static Vector3 Subdivide<T>(Vector3 stayPoint, IList<T> points, ToVector2<T> convertor, int index, float percent, bool loop)
	{
		if (points.Count > 0)
		{
			Vector2[] interpolatePoints = DetermineInterpolatePoints(points, convertor, index, loop);
			Vector3 value = Subdivide(interpolatePoints[0], interpolatePoints[1], interpolatePoints[2], interpolatePoints[3], percent);
			stayPoint += value;
		}

		return stayPoint;
	}
	
	
	// <summary>
	// Determine the point before the point at index, the point at index, the point after the point at index, and the point after that for the control points.
	// It will return the control points in the above order. "loop" specifies whether it should get the point at the end of the enumerator if it reaches the beggining of the enumerator,
	// and vice versa.
	// </summary> 
	private static Vector2[] DetermineInterpolatePoints<T>(IList<T> points, ToVector2<T> convertor, int index, bool loop)
	{
		// Wraps an index past the end back into range, so index == Count means the first point.
		index %= points.Count;
		int upperBound = points.Count - 1; // Reduce calculation in the subsequent lines
		Vector2 mainPoint = convertor(points[index]);
		// With no previous point and no loop, the start point is duplicated. This makes the first
		// segment's tangent depend only on the points ahead.
		Vector2 point0 = mainPoint; // set to item at index, so if it tries to get one before it, it will end up the same.
		if (index > 0) point0 = convertor(points[index - 1]);
		else if (loop) point0 = convertor(points[upperBound]);
		
		index++;
		// At the last point without loop, point1 stays at index. The segment then has zero length
		// and all returned samples equal that point.
		if (index > upperBound)
		{
			if (loop) 
				index = 0;
			else
				index--; // item at index is the end of the list, and there are no index + 1 and index + 2, so it has to stay at index 
		}
		
		Vector2 point1 = convertor(points[index]);
		Vector2 point2 = point1; // if first branch succeeds, index = 0, point2 = 0. else, point2 = point at index after.
		index++;
		// Past the end without loop, point2 keeps point1's value, duplicating the final control
		// point.
		if (index > upperBound) // saturate, same as above
		{
			if (loop)
				point2 = convertor(points[0]);
		}
		else
			point2 = convertor(points[index]);
			
		// The order previous, current, next, next-after matches the parameters of Subdivide.
		return new Vector2[4] { point0, mainPoint, point1, point2 };
	}
}
